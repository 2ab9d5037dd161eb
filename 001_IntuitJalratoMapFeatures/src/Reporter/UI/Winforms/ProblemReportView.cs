/*
 * Shows a fixed-size modal dialog that asks whether to send a problem report, and passes the
 * user's choice to whoever subscribed to SendClicked and CancelClicked. The constructor builds the
 * designer controls, then the instructions page and a progress dialog, and copies every setting
 * from a config object. Most public properties just read or write through to that page. ShowModal
 * stores the report and shows the dialog. Send adds user info to the report, raises SendClicked
 * with UpdateStatus as the progress callback, then swaps this form for the progress dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Intuit.Jalrato.Map.Core.ExceptionHandling;
using System.Diagnostics;


namespace Intuit.Jalrato.Map.Features.Reporter.UI.Winforms
{
	/// <summary>
	/// Dialog that asks the user whether to send a problem report.
	/// </summary>
	public class ProblemReportView : System.Windows.Forms.Form, IReportView, IWinformProblemReportViewConfig
	{
		//UI elements for this view...
		private System.Windows.Forms.Button mSendButton;
		private System.Windows.Forms.Button mCancelButton;
		private ProblemInstructionsPage mInstructionsPage;
		private ProgressDialog mProgressDialog;
		private LinkLabel mViewContents;
		private const string PRIVACY_POLICY_URI="http://www.vendor.example/privacy/";
		private Uri mPrivacyPolicy;
		
		//Required designer variable.
		private System.ComponentModel.Container components = null;

		//This report is being sent to the user...
		private Report mReport;
		private LinkLabel mPrivacy;

		private IWin32Window mOwner;

		/// <summary>
		/// Backing delegates for the two events; the controller subscribes here, and the progress
		/// dialog is later given the cancel handlers too.
		/// </summary>
		private ReportController.SendEventHandler mSendClicked;
		private ReportController.CancelEventHandler mCancelClicked;

		public ProblemReportView() : this(null)
		{
		}

		private object lockObject = new Object();

		public ProblemReportView(IWinformProblemReportViewConfig inConfig)
		{
			// A null config falls back to a default WinformProblemReportViewConfig, so the setup
			// below never reads from null.
			IWinformProblemReportViewConfig config = inConfig ?? new WinformProblemReportViewConfig();
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitializePages(config);

			Owner = config.Owner;
			// The PrivacyPolicyUri setter writes into mPrivacy's first link, so it can run only
			// after InitializeComponent has created that label; a null config value uses the
			// built-in default.
			PrivacyPolicyUri = config.PrivacyPolicyUri ?? new Uri(PRIVACY_POLICY_URI);	//Load default...
			System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The progress dialog is not held in components, so it is disposed separately
				// here.
				mProgressDialog.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializePages(IWinformProblemReportViewConfig inConfig)
		{
			//setup the first page...
			mInstructionsPage = new ProblemInstructionsPage();
			mInstructionsPage.RadioChange += new ProblemInstructionsPage.RadioChangeEventHandler(mInstructionsPage_RadioChange);
			mInstructionsPage.SetConfiguration(inConfig);
			this.Add(mInstructionsPage);
			
			//Initialize Dialog info...
			Introduction = inConfig.Introduction;
			DetailLine = inConfig.DetailLine;
			BannerBackgroundColor = inConfig.BannerBackgroundColor;
			ProductIcon = inConfig.ProductIcon;
			CanCollectUserInfo = inConfig.CanCollectUserInfo;
			AppShortName = inConfig.AppShortName;
			DefaultSelection = inConfig.DefaultSelection;
			ShowDoNotSend = inConfig.ShowDoNotSend;

			// This is created before Title is set below, because the Title setter also writes
			// mProgressDialog.Text and would fail on null.
			mProgressDialog = new ProgressDialog();
			this.Icon = System.Drawing.Icon.ExtractAssociatedIcon(Application.ExecutablePath);
			Title = inConfig.Title;
			mProgressDialog.SetCustomerSupportUri(inConfig.CustomerSupportUri);

			//show the first page..
			mInstructionsPage.Visible = true;
			mInstructionsPage.Select();
		}

		/// <summary>
		/// Adds a page hidden at the top-left corner and anchored on all four sides, so it
		/// stretches with the form; the caller makes it visible.
		/// </summary>
		private void Add(UserControl page)
		{
			this.Controls.Add(page);
			page.Visible = false;
			page.Location = new System.Drawing.Point(0, 0);
			page.Anchor = (System.Windows.Forms.AnchorStyles.Top
				| System.Windows.Forms.AnchorStyles.Bottom
				| System.Windows.Forms.AnchorStyles.Left
				| System.Windows.Forms.AnchorStyles.Right);
		}

		public event ReportController.SendEventHandler SendClicked
		{
			add
			{
				lock (this)
				{
					this.mSendClicked += value;
				}
			}
			remove
			{
				lock (this)
				{
					this.mSendClicked -= value;
				}
			}
		}

		public event ReportController.CancelEventHandler CancelClicked
		{
			add
			{
				lock (this)
				{
					this.mCancelClicked += value;
				}
			}
			remove
			{
				lock (this)
				{
					this.mCancelClicked -= value;
				}
			}
		}

		public DialogResult ShowModal(Report report)
		{
			// The report is kept for the send step, which adds user info to it, and for the
			// contents popup.
			mReport = report;

			ValidateConfigurations();

			if (!mInstructionsPage.CanCollectUserInfo) 
			{
				// When user info is not collected, the form is shortened by the height of the
				// page's IdPanel; for example, a 400-pixel-high form with a 120-pixel panel
				// becomes 280 high.
				Size = new System.Drawing.Size(Size.Width, Size.Height - mInstructionsPage.IdPanel.Size.Height);
			}
			return ShowDialog(mOwner);
		}

		/// <summary>
		/// When user info cannot be collected, a default of SendWithUserInfo becomes DoNotSend; any
		/// other choice is left unchanged.
		/// </summary>
		private void ValidateConfigurations()
		{
			//If user info gathering is not enabled, can only send DoNotSend or DoSend...
			if ((!CanCollectUserInfo)
				&& (DefaultSelection == DefaultReportingBehavior.SendWithUserInfo))			
				DefaultSelection = DefaultReportingBehavior.DoNotSend;
		}

		public string Title 
		{
			get 
			{
				return Text;
			}
			set
			{
				//this.Text corresponds to the form's title...
				this.Text = value;
				// The same title appears on the progress dialog that replaces this form during
				// sending.
				mProgressDialog.Text = value;
			}
		}

		public string Introduction
		{
			get 
			{
				return mInstructionsPage.Introduction;
			}
			set 
			{
				mInstructionsPage.Introduction = value;
			}
		}

		public Uri CustomerSupportUri
		{
			get 
			{
				return mProgressDialog.GetCustomerSupportUri();
			}
			set 
			{
				mProgressDialog.SetCustomerSupportUri(value);
			}
		}

		public IWin32Window Owner 
		{
			get 
			{
				return mOwner;
			}
			set 
			{
				mOwner = value;
			}
		}

		public string DetailLine 
		{
			get 
			{
				return mInstructionsPage.Detail;
			}
			set 
			{
				mInstructionsPage.Detail = value;
			}
		}

		public Color BannerBackgroundColor 
		{
			get 
			{
				return mInstructionsPage.BannerBackgroundColor;
			}
			set
			{
				mInstructionsPage.BannerBackgroundColor = value;
			}
		}

		public System.Drawing.Image ProductIcon 
		{
			get 
			{
				return mInstructionsPage.Icon;
			}
			set 
			{
				mInstructionsPage.Icon = value;
			}
		}

		public Uri PrivacyPolicyUri 
		{
			get 
			{
				return mPrivacyPolicy;
			}
			set 
			{
				mPrivacyPolicy = value;
				// Stores the address as the link's data; mPrivacy_LinkClicked later opens it.
				mPrivacy.Links[0].LinkData = mPrivacyPolicy;
			}
		}

		public bool CanCollectUserInfo 
		{
			get 
			{
				return mInstructionsPage.CanCollectUserInfo;
			}
			set 
			{
				mInstructionsPage.CanCollectUserInfo = value;
			}
		}

		public bool ShowDoNotSend 
		{
			get 
			{
				return mInstructionsPage.ShowDoNotSend;
			}
			set 
			{
				mInstructionsPage.ShowDoNotSend = value;
			}
		}

		public string AppShortName 
		{
			get 
			{
				return mInstructionsPage.AppShortName;
			}
			set 
			{
				mInstructionsPage.AppShortName = value;
			}
		}

		public DefaultReportingBehavior DefaultSelection 
		{
			get 
			{
				return mInstructionsPage.DefaultSelection;
			}
			set 
			{
				mInstructionsPage.DefaultSelection = value;
			}
		}

		private void mInstructionsPage_RadioChange(object sender, EventArgs e)
		{
			// In the IsNone state, Enter triggers Cancel, which matches mSendButton_Click treating
			// that same state as a cancel.
			if (mInstructionsPage.IsNone)
			{
				AcceptButton = mCancelButton;
			}
			else
			{
				AcceptButton = mSendButton;
			}
		}

		private void mSendButton_Click(object sender, EventArgs e)
		{
			if (mInstructionsPage.IsNone)
			{
				mCancelButton_Click(sender, e);
			}
			else 
			{
				// The order matters: hide this form, let the progress dialog raise the same cancel
				// handlers, and add user info before SendClicked starts the send on another
				// thread. Then block in the progress dialog, whose result closes this form.
				Visible = false;

				//This allows the Progress dialog to cancel the request.
				mProgressDialog.CancelClicked += mCancelClicked;
			
				if (CanCollectUserInfo) 
				{
					mReport.AddInfo(mInstructionsPage.UserInfo);
				}
				if (mSendClicked != null)
				{
					mSendClicked(this, new SendEventArgs(new SendProgressUpdatedEventHandler(UpdateStatus)));
				}
				DialogResult = mProgressDialog.ShowDialog(this);
			}
		}

		private void mCancelButton_Click(object sender, EventArgs e)
		{
			// Subscribers are told first; setting DialogResult then closes the modal form.
			if (mCancelClicked != null)
				mCancelClicked(this, e);
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Subscribers to SendClicked receive this as their progress callback, and each status
		/// update is forwarded to the progress dialog.
		/// </summary>
		internal void UpdateStatus(object sender, SendStatusEventArgs e)
		{
			mProgressDialog.Update(e);
		}

		private void mViewContents_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ReportContentsForm popup;
			lock (lockObject)
			{
				// This form stays disabled while the contents popup is shown modally, and is
				// re-enabled once the popup has been disposed.
				Enabled = false;

				popup = new ReportContentsForm(Title);
				
				popup.Icon = this.Icon;
				popup.PrivacyPolicyUri = PrivacyPolicyUri;
				popup.ShowDialog(mReport);
				popup.Dispose();

				Enabled = true;
			}
		}

		private void mPrivacy_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the stored privacy address through the shell.
			System.Diagnostics.Process.Start(e.Link.LinkData.ToString());		
		}

		private void ProblemReportView_LocationChanged(object sender, System.EventArgs e)
		{
			// We don't want the tooltips to cover any other window, since they
			// are topmost.
			if (this.mInstructionsPage != null)
				this.mInstructionsPage.HideToolTips();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProblemReportView));
			this.mSendButton = new System.Windows.Forms.Button();
			this.mCancelButton = new System.Windows.Forms.Button();
			this.mViewContents = new System.Windows.Forms.LinkLabel();
			this.mPrivacy = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// mSendButton
			// 
			resources.ApplyResources(this.mSendButton, "mSendButton");
			this.mSendButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mSendButton.Name = "mSendButton";
			this.mSendButton.Click += new System.EventHandler(this.mSendButton_Click);
			// 
			// mCancelButton
			// 
			resources.ApplyResources(this.mCancelButton, "mCancelButton");
			this.mCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.mCancelButton.Name = "mCancelButton";
			this.mCancelButton.Click += new System.EventHandler(this.mCancelButton_Click);
			// 
			// mViewContents
			// 
			resources.ApplyResources(this.mViewContents, "mViewContents");
			this.mViewContents.Cursor = System.Windows.Forms.Cursors.Hand;
			this.mViewContents.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.mViewContents.Name = "mViewContents";
			this.mViewContents.TabStop = true;
			this.mViewContents.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mViewContents_LinkClicked);
			// 
			// mPrivacy
			// 
			resources.ApplyResources(this.mPrivacy, "mPrivacy");
			this.mPrivacy.Cursor = System.Windows.Forms.Cursors.Hand;
			this.mPrivacy.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.mPrivacy.Name = "mPrivacy";
			this.mPrivacy.TabStop = true;
			this.mPrivacy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.mPrivacy_LinkClicked);
			// 
			// ProblemReportView
			// 
			this.AcceptButton = this.mSendButton;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.mCancelButton;
			this.Controls.Add(this.mViewContents);
			this.Controls.Add(this.mPrivacy);
			this.Controls.Add(this.mCancelButton);
			this.Controls.Add(this.mSendButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ProblemReportView";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.LocationChanged += new System.EventHandler(this.ProblemReportView_LocationChanged);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
