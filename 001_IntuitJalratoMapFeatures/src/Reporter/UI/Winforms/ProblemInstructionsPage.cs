using System;
using System.Drawing;
using System.Windows.Forms;

namespace Intuit.Jalrato.Map.Features.Reporter.UI.Winforms
{
	/// <summary>
	/// The page of ProblemReportView that tells the user what happened and lets them choose how
	/// the report is sent: a banner with the icon and the short name, the introduction and detail
	/// texts, and a radio button for each choice.
	/// </summary>
	public class ProblemInstructionsPage : UserControl
	{
		/// <summary>
		/// Raised when the choice of how to send changes.
		/// </summary>
		public delegate void RadioChangeEventHandler(object sender, EventArgs e);
		public event RadioChangeEventHandler RadioChange;

		private Panel mBanner = new Panel();
		private PictureBox mIcon = new PictureBox();
		private Label mAppShortName = new Label();
		private Label mIntroduction = new Label();
		private Label mDetail = new Label();
		private RadioButton mSendAnonymous = new RadioButton();
		private Panel mIdPanel = new Panel();
		private RadioButton mSendWithUserInfo = new RadioButton();
		private RadioButton mDoNotSend = new RadioButton();
		private ToolTip mToolTip = new ToolTip();
		private bool mShowDoNotSend = true;
		private bool mCanCollectUserInfo = true;

		public ProblemInstructionsPage()
		{
			Size = new Size(460, 300);
			Padding = new Padding(12, 0, 12, 0);

			mBanner.Dock = DockStyle.Top;
			mBanner.Height = 60;
			mIcon.Dock = DockStyle.Right;
			mIcon.Width = 60;
			mIcon.SizeMode = PictureBoxSizeMode.CenterImage;
			mAppShortName.Dock = DockStyle.Fill;
			mAppShortName.TextAlign = ContentAlignment.MiddleLeft;
			mAppShortName.Font = new Font("Tahoma", 14F, FontStyle.Bold);
			mBanner.Controls.Add(mAppShortName);
			mBanner.Controls.Add(mIcon);

			SetUp(mIntroduction, 80);
			SetUp(mDetail, 60);
			SetUp(mSendAnonymous, 26);
			SetUp(mIdPanel, 26);
			SetUp(mDoNotSend, 26);
			mSendWithUserInfo.Dock = DockStyle.Fill;
			mIdPanel.Controls.Add(mSendWithUserInfo);
			mSendAnonymous.Text = "Send the report anonymously";
			mSendWithUserInfo.Text = "Send the report with my user information";
			mDoNotSend.Text = "Do not send a report";
			mToolTip.SetToolTip(mSendAnonymous, "Sends the report without your user name or roles.");
			mToolTip.SetToolTip(mSendWithUserInfo, "Sends the report with your user name and roles.");
			mToolTip.SetToolTip(mDoNotSend, "Sends nothing.");
			mSendAnonymous.CheckedChanged += new EventHandler(Radio_CheckedChanged);
			mSendWithUserInfo.CheckedChanged += new EventHandler(Radio_CheckedChanged);
			mDoNotSend.CheckedChanged += new EventHandler(Radio_CheckedChanged);

			// Docked controls stack from the last added, so they are added bottom first; a
			// hidden one takes no room.
			Controls.AddRange(new Control[] { mDoNotSend, mIdPanel, mSendAnonymous, mDetail, mIntroduction, mBanner });
			mSendAnonymous.Checked = true;
		}

		private static void SetUp(Control control, int height)
		{
			control.Dock = DockStyle.Top;
			control.Height = height;
		}

		private void Radio_CheckedChanged(object sender, EventArgs e)
		{
			if (RadioChange != null)
				RadioChange(this, e);
		}

		public void SetConfiguration(IWinformProblemReportViewConfig config)
		{
			Introduction = config.Introduction;
			Detail = config.DetailLine;
			BannerBackgroundColor = config.BannerBackgroundColor;
			Icon = config.ProductIcon;
			AppShortName = config.AppShortName;
			ShowDoNotSend = config.ShowDoNotSend;
			CanCollectUserInfo = config.CanCollectUserInfo;
			DefaultSelection = config.DefaultSelection;
		}

		public string Introduction
		{
			get { return mIntroduction.Text; }
			set { mIntroduction.Text = value; }
		}

		public string Detail
		{
			get { return mDetail.Text; }
			set { mDetail.Text = value; }
		}

		public Color BannerBackgroundColor
		{
			get { return mBanner.BackColor; }
			set { mBanner.BackColor = value; }
		}

		public Image Icon
		{
			get { return mIcon.Image; }
			set { mIcon.Image = value; }
		}

		public string AppShortName
		{
			get { return mAppShortName.Text; }
			set { mAppShortName.Text = value; }
		}

		public bool ShowDoNotSend
		{
			get { return mShowDoNotSend; }
			set
			{
				mShowDoNotSend = value;
				mDoNotSend.Visible = value;
			}
		}

		/// <summary>
		/// The choice of sending user information shows only when this is true.
		/// </summary>
		public bool CanCollectUserInfo
		{
			get { return mCanCollectUserInfo; }
			set
			{
				mCanCollectUserInfo = value;
				mIdPanel.Visible = value;
			}
		}

		public DefaultReportingBehavior DefaultSelection
		{
			get
			{
				if (mDoNotSend.Checked)
					return DefaultReportingBehavior.DoNotSend;
				if (mSendWithUserInfo.Checked)
					return DefaultReportingBehavior.SendWithUserInfo;
				return DefaultReportingBehavior.SendAnonymous;
			}
			set
			{
				mDoNotSend.Checked = value == DefaultReportingBehavior.DoNotSend;
				mSendWithUserInfo.Checked = value == DefaultReportingBehavior.SendWithUserInfo;
				mSendAnonymous.Checked = value == DefaultReportingBehavior.SendAnonymous;
			}
		}

		public bool IsNone
		{
			get { return mDoNotSend.Checked; }
		}

		public Panel IdPanel
		{
			get { return mIdPanel; }
		}

		/// <summary>
		/// A new UserInfo when the user chose to send it, else null.
		/// </summary>
		public UserInfo UserInfo
		{
			get { return mSendWithUserInfo.Checked ? new UserInfo() : null; }
		}

		public void HideToolTips()
		{
			mToolTip.Hide(mSendAnonymous);
			mToolTip.Hide(mSendWithUserInfo);
			mToolTip.Hide(mDoNotSend);
		}
	}
}
