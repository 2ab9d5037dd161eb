/*
 * Builds in code a fixed-layout dialog that shows a report read-only, with an about label, a
 * privacy-policy link and a Close button. ShowDialog(Report) formats the report with
 * XmlReportFormatter, decodes the bytes as UTF-8 into the text box and only then opens the form
 * modally. The link opens PrivacyPolicyUri through the shell, so it relies on that property having
 * been set first.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Intuit.Jalrato.Map.Features.Reporter.UI.Winforms
{
	/// <summary>
	/// Shows a report read-only, as the text that the XmlReportFormatter makes of it.
	/// </summary>
	public class ReportContentsForm : Form
	{
		private Label mAbout = new Label();
		private TextBox mContents = new TextBox();
		private LinkLabel mPrivacy = new LinkLabel();
		private Button mClose = new Button();
		private Uri mPrivacyPolicyUri;

		public ReportContentsForm(string title)
		{
			Text = title;
			ClientSize = new Size(520, 420);
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;

			mAbout.Text = Resource.AboutThisReportText;
			mAbout.Location = new Point(12, 9);
			mAbout.Size = new Size(496, 40);
			mContents.Multiline = true;
			mContents.ReadOnly = true;
			mContents.ScrollBars = ScrollBars.Both;
			mContents.WordWrap = false;
			mContents.Location = new Point(12, 52);
			mContents.Size = new Size(496, 325);
			// Anchoring to all four sides lets the text box grow with the form, while the link and
			// the button stay on the bottom edge.
			mContents.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			mPrivacy.Text = "Privacy policy";
			mPrivacy.Location = new Point(12, 390);
			mPrivacy.AutoSize = true;
			mPrivacy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			mPrivacy.LinkClicked += new LinkLabelLinkClickedEventHandler(mPrivacy_LinkClicked);
			mClose.Text = Resource.Close;
			mClose.DialogResult = DialogResult.Cancel;
			mClose.Location = new Point(433, 385);
			mClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			CancelButton = mClose;
			// Close is both the Cancel and the Accept button, so Escape and Enter both close the
			// form with DialogResult.Cancel.
			AcceptButton = mClose;
			Controls.AddRange(new Control[] { mAbout, mContents, mPrivacy, mClose });
			ActiveControl = mClose;
		}

		public Uri PrivacyPolicyUri
		{
			get { return mPrivacyPolicyUri; }
			set { mPrivacyPolicyUri = value; }
		}

		public DialogResult ShowDialog(Report report)
		{
			mContents.Text = Encoding.UTF8.GetString(new XmlReportFormatter().GetPackagedContent(report));
			return ShowDialog();
		}

		private void mPrivacy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(mPrivacyPolicyUri.ToString());
		}
	}
}
