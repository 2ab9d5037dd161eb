/*
 * Modal progress dialog that moves through three icons, for preparing, connecting and sending, as
 * a background send reports its status. Update stores the new status under a lock and runs
 * ShowSendState on the UI thread. mCurrentStatus keeps the previous status, so an Error update can
 * tell which step failed. Cancel raises CancelClicked only while the send is in progress. The
 * customer support link in mNoReplyDetails is added, replaced or removed through
 * SetCustomerSupportUri.
 */
using System;
using System.Windows.Forms;

namespace Intuit.Jalrato.Map.Features.Reporter.UI.Winforms
{
    partial class ProgressDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mThanksDetails = new System.Windows.Forms.LinkLabel();
            this.mCancel = new System.Windows.Forms.Button();
            this.mDone = new System.Windows.Forms.Button();
            this.mThanksPanel = new System.Windows.Forms.Panel();
            this.mNoReplyLabel = new System.Windows.Forms.Label();
            this.mNoReplyDetails = new System.Windows.Forms.LinkLabel();
            this.mThanksLabel = new System.Windows.Forms.Label();
            this.pbUpload = new System.Windows.Forms.PictureBox();
            this.mPrepLabel = new System.Windows.Forms.Label();
            this.mConnectingLabel = new System.Windows.Forms.Label();
            this.mSendingLabel = new System.Windows.Forms.Label();
            this.mPbConnecting = new System.Windows.Forms.PictureBox();
            this.mPbPreparing = new System.Windows.Forms.PictureBox();
            this.mpbSending = new System.Windows.Forms.PictureBox();
            this.mErrorEncounteredPanel = new System.Windows.Forms.Panel();
            this.mErrorEncounteredDetailLabel = new System.Windows.Forms.LinkLabel();
            this.mErrorEncounteredLabel = new System.Windows.Forms.Label();
            this.mThanksPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUpload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPbConnecting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPbPreparing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mpbSending)).BeginInit();
            this.mErrorEncounteredPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mThanksDetails
            // 
            this.mThanksDetails.LinkArea = new System.Windows.Forms.LinkArea(116, 25);
            this.mThanksDetails.Location = new System.Drawing.Point(5, 29);
            this.mThanksDetails.Name = "mThanksDetails";
            this.mThanksDetails.Size = new System.Drawing.Size(303, 26);
            this.mThanksDetails.TabIndex = 0;
            this.mThanksDetails.Text = "This information will help us investigate this problem for all users.";
            this.mThanksDetails.UseCompatibleTextRendering = true;
            // 
            // mCancel
            // 
            this.mCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.mCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mCancel.Location = new System.Drawing.Point(251, 225);
            this.mCancel.Name = "mCancel";
            this.mCancel.Size = new System.Drawing.Size(75, 23);
            this.mCancel.TabIndex = 1;
            this.mCancel.Text = "Cancel";
            this.mCancel.UseVisualStyleBackColor = true;
            this.mCancel.Click += new System.EventHandler(this.mCancel_Click);
            // 
            // mDone
            // 
            this.mDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.mDone.Enabled = false;
            this.mDone.Location = new System.Drawing.Point(170, 225);
            this.mDone.Name = "mDone";
            this.mDone.Size = new System.Drawing.Size(75, 23);
            this.mDone.TabIndex = 2;
            this.mDone.Text = "Done";
            this.mDone.UseVisualStyleBackColor = true;
            this.mDone.Click += new System.EventHandler(this.mDone_Click);
            // 
            // mThanksPanel
            // 
            this.mThanksPanel.Controls.Add(this.mNoReplyLabel);
            this.mThanksPanel.Controls.Add(this.mNoReplyDetails);
            this.mThanksPanel.Controls.Add(this.mThanksLabel);
            this.mThanksPanel.Controls.Add(this.mThanksDetails);
            this.mThanksPanel.Location = new System.Drawing.Point(12, 95);
            this.mThanksPanel.Name = "mThanksPanel";
            this.mThanksPanel.Size = new System.Drawing.Size(313, 124);
            this.mThanksPanel.TabIndex = 21;
            this.mThanksPanel.Visible = false;
            // 
            // mNoReplyLabel
            // 
            this.mNoReplyLabel.AutoSize = true;
            this.mNoReplyLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.mNoReplyLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.mNoReplyLabel.Location = new System.Drawing.Point(5, 65);
            this.mNoReplyLabel.Name = "mNoReplyLabel";
            this.mNoReplyLabel.Size = new System.Drawing.Size(217, 13);
            this.mNoReplyLabel.TabIndex = 8;
            this.mNoReplyLabel.Text = "Normally you will NOT receive a reply.";
            // 
            // mNoReplyDetails
            // 
            this.mNoReplyDetails.LinkArea = new System.Windows.Forms.LinkArea(36, 24);
            this.mNoReplyDetails.Location = new System.Drawing.Point(5, 84);
            this.mNoReplyDetails.Name = "mNoReplyDetails";
            this.mNoReplyDetails.Size = new System.Drawing.Size(303, 30);
            this.mNoReplyDetails.TabIndex = 7;
            this.mNoReplyDetails.TabStop = true;
            this.mNoReplyDetails.Text = "If you need individual help, please contact customer support.";
            this.mNoReplyDetails.UseCompatibleTextRendering = true;
            this.mNoReplyDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mNoReplyDetails_LinkClicked);
            // 
            // mThanksLabel
            // 
            this.mThanksLabel.AutoSize = true;
            this.mThanksLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.mThanksLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.mThanksLabel.Location = new System.Drawing.Point(5, 11);
            this.mThanksLabel.Name = "mThanksLabel";
            this.mThanksLabel.Size = new System.Drawing.Size(256, 13);
            this.mThanksLabel.TabIndex = 6;
            this.mThanksLabel.Text = "Done!  Thank you for reporting this problem.";
            // 
            // pbUpload
            // 
            this.pbUpload.Image = ((System.Drawing.Image)(Intuit.Jalrato.Map.Features.Reporter.Resource.Animation1));
            this.pbUpload.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pbUpload.Location = new System.Drawing.Point(45, 34);
            this.pbUpload.Name = "pbUpload";
            this.pbUpload.Size = new System.Drawing.Size(32, 32);
            this.pbUpload.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbUpload.TabIndex = 22;
            this.pbUpload.TabStop = false;
            // 
            // mPrepLabel
            // 
            this.mPrepLabel.AutoSize = true;
            this.mPrepLabel.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mPrepLabel.Location = new System.Drawing.Point(167, 17);
            this.mPrepLabel.Name = "mPrepLabel";
            this.mPrepLabel.Size = new System.Drawing.Size(147, 14);
            this.mPrepLabel.TabIndex = 23;
            this.mPrepLabel.Text = "Preparing error report ";
            // 
            // mConnectingLabel
            // 
            this.mConnectingLabel.AutoSize = true;
            this.mConnectingLabel.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mConnectingLabel.Location = new System.Drawing.Point(167, 44);
            this.mConnectingLabel.Name = "mConnectingLabel";
            this.mConnectingLabel.Size = new System.Drawing.Size(136, 14);
            this.mConnectingLabel.TabIndex = 24;
            this.mConnectingLabel.Text = "Connecting to server";
            // 
            // mSendingLabel
            // 
            this.mSendingLabel.AutoSize = true;
            this.mSendingLabel.Font = new System.Drawing.Font("Tahoma", 8.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mSendingLabel.Location = new System.Drawing.Point(167, 71);
            this.mSendingLabel.Name = "mSendingLabel";
            this.mSendingLabel.Size = new System.Drawing.Size(100, 14);
            this.mSendingLabel.TabIndex = 25;
            this.mSendingLabel.Text = "Sending report";
            // 
            // mPbConnecting
            // 
            this.mPbConnecting.Location = new System.Drawing.Point(131, 39);
            this.mPbConnecting.Name = "mPbConnecting";
            this.mPbConnecting.Size = new System.Drawing.Size(24, 24);
            this.mPbConnecting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.mPbConnecting.TabIndex = 26;
            this.mPbConnecting.TabStop = false;
            // 
            // mPbPreparing
            // 
            this.mPbPreparing.Location = new System.Drawing.Point(131, 13);
            this.mPbPreparing.Name = "mPbPreparing";
            this.mPbPreparing.Size = new System.Drawing.Size(24, 24);
            this.mPbPreparing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.mPbPreparing.TabIndex = 27;
            this.mPbPreparing.TabStop = false;
            // 
            // mpbSending
            // 
            this.mpbSending.Location = new System.Drawing.Point(131, 66);
            this.mpbSending.Name = "mpbSending";
            this.mpbSending.Size = new System.Drawing.Size(24, 24);
            this.mpbSending.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.mpbSending.TabIndex = 28;
            this.mpbSending.TabStop = false;
            // 
            // mErrorEncounteredPanel
            // 
            this.mErrorEncounteredPanel.Controls.Add(this.mErrorEncounteredDetailLabel);
            this.mErrorEncounteredPanel.Controls.Add(this.mErrorEncounteredLabel);
            this.mErrorEncounteredPanel.Location = new System.Drawing.Point(12, 110);
            this.mErrorEncounteredPanel.Name = "mErrorEncounteredPanel";
            this.mErrorEncounteredPanel.Size = new System.Drawing.Size(313, 96);
            this.mErrorEncounteredPanel.TabIndex = 7;
            this.mErrorEncounteredPanel.Visible = false;
            // 
            // mErrorEncounteredDetailLabel
            // 
            this.mErrorEncounteredDetailLabel.LinkArea = new System.Windows.Forms.LinkArea(40, 13);
            this.mErrorEncounteredDetailLabel.Location = new System.Drawing.Point(7, 46);
            this.mErrorEncounteredDetailLabel.Name = "mErrorEncounteredDetailLabel";
            this.mErrorEncounteredDetailLabel.Size = new System.Drawing.Size(299, 31);
            this.mErrorEncounteredDetailLabel.TabIndex = 1;
            this.mErrorEncounteredDetailLabel.TabStop = true;
            this.mErrorEncounteredDetailLabel.Text = "We were unable to transmit the report.  More details.";
            this.mErrorEncounteredDetailLabel.UseCompatibleTextRendering = true;
            this.mErrorEncounteredDetailLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mErrorEncounteredDetailLabel_LinkClicked);
            // 
            // mErrorEncounteredLabel
            // 
            this.mErrorEncounteredLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mErrorEncounteredLabel.Location = new System.Drawing.Point(6, 9);
            this.mErrorEncounteredLabel.Name = "mErrorEncounteredLabel";
            this.mErrorEncounteredLabel.Size = new System.Drawing.Size(300, 32);
            this.mErrorEncounteredLabel.TabIndex = 0;
            this.mErrorEncounteredLabel.Text = "An unexpected error occurred";
            // 
            // ProgressDialog
            // 
            this.AcceptButton = this.mDone;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mCancel;
            this.ClientSize = new System.Drawing.Size(332, 255);
            this.ControlBox = false;
            this.Controls.Add(this.mThanksPanel);
            this.Controls.Add(this.mErrorEncounteredPanel);
            this.Controls.Add(this.mpbSending);
            this.Controls.Add(this.mPbPreparing);
            this.Controls.Add(this.mPbConnecting);
            this.Controls.Add(this.mSendingLabel);
            this.Controls.Add(this.mConnectingLabel);
            this.Controls.Add(this.mPrepLabel);
            this.Controls.Add(this.pbUpload);
            this.Controls.Add(this.mDone);
            this.Controls.Add(this.mCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressDialog";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProgressDialog";
            this.mThanksPanel.ResumeLayout(false);
            this.mThanksPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbUpload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPbConnecting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mPbPreparing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mpbSending)).EndInit();
            this.mErrorEncounteredPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private LinkLabel mThanksDetails;
        private Button mCancel;
        private Button mDone;
        private Panel mThanksPanel;
        private Label mThanksLabel;
        private PictureBox pbUpload;
        private Label mPrepLabel;
        private Label mConnectingLabel;
        private Label mSendingLabel;
        private PictureBox mPbConnecting;
        private PictureBox mPbPreparing;
        private PictureBox mpbSending;
        private Panel mErrorEncounteredPanel;
        private Label mErrorEncounteredLabel;
        private LinkLabel mErrorEncounteredDetailLabel;
        private Label mNoReplyLabel;
        private LinkLabel mNoReplyDetails;
    }

    internal partial class ProgressDialog : Form
    {            
        /// <summary>
        /// Raised by mCancel_Click only while the status is Initializing, Connecting or Sending.
        /// </summary>
        public event ReportController.CancelEventHandler CancelClicked;

        public ProgressDialog()
        {
            InitializeComponent();

            // mCurrentStatus starts equal to mStatus, so an Error that arrives before any other
            // update is reported as happening while preparing.
            mStatus = SendStatus.Initializing;
            mCurrentStatus = mStatus;
            
            // These match the designer's LinkArea(36, 24), which covers "contact customer support"
            // in the mNoReplyDetails text, so the link can be re-added in the same place after it
            // has been cleared.
            LINK_START = 36;
            LINK_LENGTH = 24;

            // The handle is created on the constructing UI thread, so Update always sees
            // InvokeRequired on the send thread, even before ShowDialog.
            CreateHandle();
        }

        /// <summary>
        /// A null URI removes every link and leaves plain text. Otherwise the first link gets the
        /// URI's AbsoluteUri, or a link is added at LINK_START when none is left.
        /// </summary>
        internal void SetCustomerSupportUri( Uri inUri )
        {
            if ( inUri == null )
            {
                RemoveCustomerSupportLink();
                return;
            }
            lock ( this )
            {
                if( mNoReplyDetails.Links.Count == 0 )
                {
                    mNoReplyDetails.Links.Add( LINK_START, LINK_LENGTH, inUri.AbsoluteUri );
                }
                else
                {
                    mNoReplyDetails.Links[0].LinkData = inUri.AbsoluteUri;
                }
            }
        }

        private void RemoveCustomerSupportLink()
        {
            lock ( this )
            {
                if ( mNoReplyDetails.Links.Count > 0 )
                {
                    mNoReplyDetails.Links.Clear();
                }
            }
        }
    
        public Uri GetCustomerSupportUri()
        {
            lock ( this )
            {
                Uri retval = null;
                // Both checks are needed: the links may have been cleared, or the designer's link
                // may have no data yet.
                if ( mNoReplyDetails.Links.Count > 0 && mNoReplyDetails.Links[0].LinkData != null )
                {
                    // LinkData holds the AbsoluteUri string stored by SetCustomerSupportUri; the
                    // designer's link has none before that.
                    retval = new Uri( mNoReplyDetails.Links[0].LinkData.ToString() );
                }
                return retval;
            }
        }

        private void mNoReplyDetails_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            lock ( this )
            {
                // The link is marked visited on every click, but a process starts only for string
                // data that begins with "http" (case-sensitive).
                mNoReplyDetails.Links[mNoReplyDetails.Links.IndexOf( e.Link )].Visited = true;
                string target = e.Link.LinkData as string;
                if ( target != null && target.StartsWith( "http" ) )
                {
                    System.Diagnostics.Process.Start( target );
                }
            }
        }

        private void mCancel_Click( object sender, EventArgs e )
        {
            lock ( this )
            {
                // Once Finished or Error has been shown, the button is disabled, so the event is
                // not raised after completion.
                switch ( mStatus )
                {
                case SendStatus.Initializing:
                case SendStatus.Connecting:
                case SendStatus.Sending:
                    if ( CancelClicked != null )
                    {
                        CancelClicked( this, e );
                    }
                    break;
                }

                // Setting DialogResult closes the modal dialog in every status, including
                // Cancelled and states where no event was raised.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        private void mDone_Click( object sender, EventArgs e )
        {
            lock ( this )
            {
                // Done is enabled only by ShowSendState in the Finished or Error cases.
                this.DialogResult = DialogResult.OK;
            }
        }
        
        internal void Update( SendStatusEventArgs sendStatusEventArgs )
        {
            // The lock covers only the field writes. ShowSendState takes the same lock on the UI
            // thread, and Invoke waits for it, so holding the lock across Invoke would block both
            // threads.
            lock( this )
            {
                mStatus = sendStatusEventArgs.Status;
                mStatusMessage = sendStatusEventArgs.Message;
            }

            if ( this.InvokeRequired )
            {
                this.Invoke( new MethodInvoker( ShowSendState ) );
            }
            else
            {
                ShowSendState();
            }

            // Assigned only after ShowSendState has run; Invoke is synchronous, so the Error
            // branch still sees the previous status. Example: Connecting, then Error, appends "
            // while connecting to the server."
            mCurrentStatus = mStatus;
        }

        private void ShowSendState()
        {
            lock ( this )
            {
                // Each in-progress status shows a checkmark on the steps before it, the progress
                // icon on the current step, and no image on the steps after it.
                switch ( mStatus )
                {
                case SendStatus.Initializing:
                    mPbPreparing.Image = Resource.progress_icon;
                    mPbConnecting.Image = null;
                    mpbSending.Image = null;
                    break;
                case SendStatus.Connecting:
                    mPbPreparing.Image = Resource._16x16transparent_checkmark;
                    mPbConnecting.Image = Resource.progress_icon;
                    mpbSending.Image = null;
                    break;
                case SendStatus.Sending:
                    mPbPreparing.Image = Resource._16x16transparent_checkmark;
                    mPbConnecting.Image = Resource._16x16transparent_checkmark;
                    mpbSending.Image = Resource.progress_icon;
                    break;
                case SendStatus.Finished:
                    mPbPreparing.Image = Resource._16x16transparent_checkmark;
                    mPbConnecting.Image = Resource._16x16transparent_checkmark;
                    mpbSending.Image = Resource._16x16transparent_checkmark;
                    // After Finished, only Done stays enabled, and the thanks panel replaces the
                    // progress area.
                    mDone.Enabled = true;
                    mThanksPanel.Show();
                    mCancel.Enabled = false;
                    pbUpload.Image = Resource.connected;
                    break;
                case SendStatus.Error:
                    // The previous status selects the step that gets the error icon and the suffix
                    // appended to the designer's label text. Each Error update appends another
                    // suffix.
                    switch ( mCurrentStatus )
                    {
                    case SendStatus.Initializing:
                        mErrorEncounteredLabel.Text += " while preparing the error report.";
                        mPbPreparing.Image = Resource.Error;
                        break;
                    case SendStatus.Connecting:
                        mErrorEncounteredLabel.Text += " while connecting to the server.";
                        mPbConnecting.Image = Resource.Error;
                        break;
                    case SendStatus.Sending:
                        mErrorEncounteredLabel.Text += " while sending the error report.";
                        mpbSending.Image = Resource.Error;
                        break;
                    case SendStatus.Finished:
                        mErrorEncounteredLabel.Text += ".";
                        mpbSending.Image = Resource.Error;
                        break;
                    default:
                        mErrorEncounteredLabel.Text += ".";
                        break;
                    }
                    pbUpload.Image = Resource.connected;
                    mDone.Enabled = true;
                    mThanksPanel.Hide();
                    mErrorEncounteredPanel.Show();
                    mCancel.Enabled = false;
                    break;
                // Cancelled changes no controls; the dialog is closed by the Cancel button's
                // DialogResult.
                case SendStatus.Cancelled:
                    break;
                }
            }
        }

        private void mErrorEncounteredDetailLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            // Shows the message from the most recent Update, which for an error is the detail text
            // that came with the Error status.
            MessageBox.Show( this, mStatusMessage, "Detailed error message", MessageBoxButtons.OK, MessageBoxIcon.Error );
        }

        private SendStatus mStatus;
        private SendStatus mCurrentStatus;
        private string mStatusMessage;
        private readonly int LINK_START;
        private readonly int LINK_LENGTH;
    }
}
