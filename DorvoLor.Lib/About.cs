/*
 * Shows product, patch, license and remaining-day details passed in as a string dictionary. It
 * also offers links that open web pages and a button that copies the patch text to the clipboard.
 * The constructor builds the controls first, then overwrites a label's text for each key it finds.
 * Link handlers go through OpenUrl, which starts the URL and shows a message box instead of
 * throwing when that fails. The version header is filled from MainForm.PsVersion only when the
 * form's Load event fires.
 */
using DorvoLor.Logger.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace DorvoLor.Lib
{
    public class About : Form
    {
        private IContainer components;
        private Label labelLicenseTypeCaption;
        private Label labelLicenseType;
        private Label labelInstallDate;
        private Label labelPatchCaption;
        private Label labelPatch;
        private Label labelRemainingCaption;
        private Label labelRemaining;
        private Label labelSoftwareCaption;
        private Label labelSoftware;
        private LinkLabel linkLabelHomepage;
        private Label labelHomepageCaption;
        private Label labelImeCaption;
        private LinkLabel linkLabelIme;
        private Button buttonOk;
        private Button buttonCopy;
        private LinkLabel linkLabelRemainingInfo;
        private Label labelRemainingInfoCaption;
        private Label labelVersionHeader;
        /// <summary>
        /// Used only to record unexpected errors from the homepage link handler.
        /// </summary>
        private readonly SimpleLogger logger = new SimpleLogger();

        /// <summary>
        /// InitializeComponent must run before the lookups because it creates the labels written
        /// here; a key that is absent leaves that label's designer text in place.
        /// </summary>
        public About(Dictionary<string, string> info)
        {
            this.InitializeComponent();
            string release = string.Empty;
            string patch = string.Empty;
            string remainingDays = string.Empty;
            string installDate = string.Empty;
            string licenseType = string.Empty;
            if (info.TryGetValue("Release_", out release))
            {
                this.labelSoftware.Text = release;
            }
            if (info.TryGetValue("Major", out patch))
            {
                this.labelPatch.Text = patch;
            }
            if (info.TryGetValue("RemainingDays_", out remainingDays))
            {
                this.labelRemaining.Text = remainingDays;
            }
            if (info.TryGetValue("InstallDate_", out installDate))
            {
                // Wraps the value in parentheses, so "X" shows as "(X)"; the label stays hidden
                // because InitializeComponent sets Visible false and nothing here changes it.
                this.labelInstallDate.Text = "(" + installDate + ")";
            }
            if (info.TryGetValue("LicenseType_", out licenseType))
            {
                this.labelLicenseType.Text = licenseType;
            }
            // Only an exact ordinal match against this fixed license string shows and enables the
            // remaining-info link and its caption; any other value hides and disables both.
            if (licenseType.Equals("30日評価版"))
            {
                this.linkLabelRemainingInfo.Visible = true;
                this.linkLabelRemainingInfo.Enabled = true;
                this.labelRemainingInfoCaption.Visible = true;
            }
            else
            {
                this.linkLabelRemainingInfo.Visible = false;
                this.linkLabelRemainingInfo.Enabled = false;
                this.labelRemainingInfoCaption.Visible = false;
            }
            this.linkLabelHomepage.Enabled = true;
            this.linkLabelIme.Enabled = true;
        }

        private void LinkLabelHomepage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.linkLabelHomepage.LinkVisited = true;
                // Start may return null, hence the null-conditional Dispose, which frees the
                // handle without closing the started program. A Win32Exception retries through
                // OpenUrl, which reports a second failure in a message box; any other exception is
                // only logged.
                Process.Start("http://www.zalvavo.com")?.Dispose();
            }
            catch (Win32Exception)
            {
                this.OpenUrl("http://www.zalvavo.com");
            }
            catch (Exception exception)
            {
                this.logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        /// <summary>
        /// Catches every exception from the launch and shows the URL to the user instead, so
        /// nothing propagates to the caller.
        /// </summary>
        private void OpenUrl(string url)
        {
            try
            {
                Process process = Process.Start(url);
                process?.Dispose();
            }
            catch (Exception)
            {
                MessageBox.Show("お使いのブラウザが見つかりませんでした。\nブラウザで以下のURLへアクセスし、権限の取得をお願いします。\n" + url + "\n\n（権限を取得できなかった場合、プログラムは約10秒後に\n終了いたしますので、予めご了承ください。）", "情報", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void LinkLabelRemainingInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.linkLabelRemainingInfo.LinkVisited = true;
                this.OpenUrl("http://www.google.co.jp/ime/psime/hwwukfegusbueceafxlu/homepage/install_format1.html");
            }
            catch
            {
                MessageBox.Show("お使いのブラウザが見つかりませんでした。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void ButtonCopy_Click(object sender, EventArgs e)
        {
            // Copies whatever labelPatch shows: the "Major" value when it was supplied, otherwise
            // the designer text.
            Clipboard.SetText(this.labelPatch.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates each control, places it at a fixed pixel position while layout is suspended,
        /// hooks the click handlers and registers the Load handler that sets the version header.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelLicenseTypeCaption = new Label();
            this.labelLicenseType = new Label();
            this.labelInstallDate = new Label();
            this.labelPatchCaption = new Label();
            this.labelPatch = new Label();
            this.labelRemainingCaption = new Label();
            this.labelRemaining = new Label();
            this.labelSoftwareCaption = new Label();
            this.labelSoftware = new Label();
            this.linkLabelHomepage = new LinkLabel();
            this.labelHomepageCaption = new Label();
            this.labelImeCaption = new Label();
            this.linkLabelIme = new LinkLabel();
            this.buttonOk = new Button();
            this.buttonCopy = new Button();
            this.linkLabelRemainingInfo = new LinkLabel();
            this.labelRemainingInfoCaption = new Label();
            this.labelVersionHeader = new Label();
            base.SuspendLayout();
            this.labelLicenseTypeCaption.AutoSize = true;
            this.labelLicenseTypeCaption.Location = new System.Drawing.Point(0x11, 0x2e);
            this.labelLicenseTypeCaption.Margin = new Padding(4, 0, 4, 0);
            this.labelLicenseTypeCaption.Name = "DESC";
            this.labelLicenseTypeCaption.Size = new System.Drawing.Size(0x61, 0x11);
            this.labelLicenseTypeCaption.TabIndex = 0;
            this.labelLicenseTypeCaption.Text = "ライセンス種類：";
            this.labelLicenseType.AutoSize = true;
            this.labelLicenseType.Location = new System.Drawing.Point(0x9d, 0x2e);
            this.labelLicenseType.Margin = new Padding(4, 0, 4, 0);
            this.labelLicenseType.Name = "LABEL_LICENSE_TYPE";
            this.labelLicenseType.Size = new System.Drawing.Size(0x59, 0x11);
            this.labelLicenseType.TabIndex = 1;
            this.labelLicenseType.Text = "学習/評価用";
            this.labelInstallDate.AutoSize = true;
            this.labelInstallDate.Location = new System.Drawing.Point(0x10f, 0x2e);
            this.labelInstallDate.Margin = new Padding(4, 0, 4, 0);
            this.labelInstallDate.Name = "LABEL_INSTALL_DATE";
            this.labelInstallDate.Size = new System.Drawing.Size(0x2e, 0x11);
            this.labelInstallDate.TabIndex = 2;
            this.labelInstallDate.Text = "日時";
            this.labelInstallDate.Visible = false;
            this.labelPatchCaption.AutoSize = true;
            this.labelPatchCaption.Location = new System.Drawing.Point(0x11, 0x4c);
            this.labelPatchCaption.Margin = new Padding(4, 0, 4, 0);
            this.labelPatchCaption.Name = "PATCH";
            this.labelPatchCaption.Size = new System.Drawing.Size(0x59, 0x11);
            this.labelPatchCaption.TabIndex = 3;
            this.labelPatchCaption.Text = "パッチ名 :";
            this.labelPatch.AutoSize = true;
            this.labelPatch.Location = new System.Drawing.Point(0x9d, 0x4c);
            this.labelPatch.Margin = new Padding(4, 0, 4, 0);
            this.labelPatch.Name = "LABEL_PATCH";
            this.labelPatch.Size = new System.Drawing.Size(0x51, 0x11);
            this.labelPatch.TabIndex = 4;
            this.labelPatch.Text = "アンコール";
            this.labelRemainingCaption.AutoSize = true;
            this.labelRemainingCaption.Location = new System.Drawing.Point(0x11, 0x6b);
            this.labelRemainingCaption.Margin = new Padding(4, 0, 4, 0);
            this.labelRemainingCaption.Name = "REMAINING";
            this.labelRemainingCaption.Size = new System.Drawing.Size(0x6f, 0x11);
            this.labelRemainingCaption.TabIndex = 5;
            this.labelRemainingCaption.Text = "残り期間 (日):";
            this.labelRemaining.AutoSize = true;
            this.labelRemaining.Location = new System.Drawing.Point(0x9d, 0x6b);
            this.labelRemaining.Margin = new Padding(4, 0, 4, 0);
            this.labelRemaining.Name = "LABEL_REMAINING";
            this.labelRemaining.Size = new System.Drawing.Size(0x51, 0x11);
            this.labelRemaining.TabIndex = 6;
            this.labelRemaining.Text = "アンコール";
            this.labelSoftwareCaption.AutoSize = true;
            this.labelSoftwareCaption.Location = new System.Drawing.Point(0x11, 0xf);
            this.labelSoftwareCaption.Margin = new Padding(4, 0, 4, 0);
            this.labelSoftwareCaption.Name = "SOFTWARE";
            this.labelSoftwareCaption.Size = new System.Drawing.Size(0x66, 0x11);
            this.labelSoftwareCaption.TabIndex = 7;
            this.labelSoftwareCaption.Text = "製品バージョン :";
            this.labelSoftware.AutoSize = true;
            this.labelSoftware.Location = new System.Drawing.Point(0x9d, 0xf);
            this.labelSoftware.Margin = new Padding(4, 0, 4, 0);
            this.labelSoftware.Name = "LABEL_SOFTWARE";
            this.labelSoftware.Size = new System.Drawing.Size(0x59, 0x11);
            this.labelSoftware.TabIndex = 8;
            this.labelSoftware.Text = "学習/評価用";
            this.linkLabelHomepage.AutoSize = true;
            this.linkLabelHomepage.Location = new System.Drawing.Point(0x9d, 0xb0);
            this.linkLabelHomepage.Margin = new Padding(4, 0, 4, 0);
            this.linkLabelHomepage.Name = "LINKLABEL_ZALVAVO";
            this.linkLabelHomepage.Size = new System.Drawing.Size(0xb2, 0x11);
            this.linkLabelHomepage.TabIndex = 9;
            this.linkLabelHomepage.TabStop = true;
            this.linkLabelHomepage.Text = "http://www.zalvavo.com/";
            this.linkLabelHomepage.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabelHomepage_LinkClicked);
            this.labelHomepageCaption.AutoSize = true;
            this.labelHomepageCaption.Location = new System.Drawing.Point(0x11, 0xb0);
            this.labelHomepageCaption.Margin = new Padding(4, 0, 4, 0);
            this.labelHomepageCaption.Name = "ZALVAVO";
            this.labelHomepageCaption.Size = new System.Drawing.Size(0x72, 0x11);
            this.labelHomepageCaption.TabIndex = 10;
            this.labelHomepageCaption.Text = "selvirex ：";
            this.labelImeCaption.AutoSize = true;
            this.labelImeCaption.Location = new System.Drawing.Point(0x11, 0xcc);
            this.labelImeCaption.Margin = new Padding(4, 0, 4, 0);
            this.labelImeCaption.Name = "IME";
            this.labelImeCaption.Size = new System.Drawing.Size(0x5d, 0x11);
            this.labelImeCaption.TabIndex = 11;
            this.labelImeCaption.Text = "GoogleIME :";
            this.linkLabelIme.AutoSize = true;
            this.linkLabelIme.Location = new System.Drawing.Point(0x9d, 0xcc);
            this.linkLabelIme.Margin = new Padding(4, 0, 4, 0);
            this.linkLabelIme.Name = "LINKLABEL_IME";
            this.linkLabelIme.Size = new System.Drawing.Size(0x93, 0x11);
            this.linkLabelIme.TabIndex = 12;
            this.linkLabelIme.TabStop = true;
            this.linkLabelIme.Text = "http://www.google.co.jp/ime/";
            this.linkLabelIme.LinkClicked += (sender, e) =>
            {
                try
                {
                    this.linkLabelIme.LinkVisited = true;
                    this.OpenUrl("http://www.google.co.jp/ime/");
                }
                catch
                {
                    MessageBox.Show("お使いのブラウザが見つかりませんでした。", "情報", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            };
            this.buttonOk.Location = new System.Drawing.Point(0x1d9, 0xc0);
            this.buttonOk.Margin = new Padding(4);
            this.buttonOk.Name = "BUTTON_OK";
            this.buttonOk.Size = new System.Drawing.Size(100, 0x1c);
            this.buttonOk.TabIndex = 13;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.ButtonOk_Click);
            this.buttonCopy.AutoEllipsis = true;
            this.buttonCopy.Location = new System.Drawing.Point(0x204, 70);
            this.buttonCopy.Margin = new Padding(4);
            this.buttonCopy.Name = "BUTTON_COPY";
            this.buttonCopy.Size = new System.Drawing.Size(0x39, 0x1c);
            this.buttonCopy.TabIndex = 14;
            this.buttonCopy.Text = "コピー";
            this.buttonCopy.UseVisualStyleBackColor = true;
            this.buttonCopy.Click += new EventHandler(this.ButtonCopy_Click);
            this.linkLabelRemainingInfo.AutoSize = true;
            this.linkLabelRemainingInfo.Location = new System.Drawing.Point(0x9d, 0x94);
            this.linkLabelRemainingInfo.Margin = new Padding(4, 0, 4, 0);
            this.linkLabelRemainingInfo.Name = "LINKLABEL_REMAINING_INFO";
            this.linkLabelRemainingInfo.Size = new System.Drawing.Size(0x100, 0x11);
            this.linkLabelRemainingInfo.TabIndex = 0x10;
            this.linkLabelRemainingInfo.TabStop = true;
            this.linkLabelRemainingInfo.Text = "評価版の用途の制限に関する補足情報（リンク参照）";
            this.linkLabelRemainingInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.LinkLabelRemainingInfo_LinkClicked);
            this.labelRemainingInfoCaption.AutoSize = true;
            this.labelRemainingInfoCaption.Location = new System.Drawing.Point(0x11, 0x94);
            this.labelRemainingInfoCaption.Margin = new Padding(4, 0, 4, 0);
            this.labelRemainingInfoCaption.Name = "REMAINING_INFO";
            this.labelRemainingInfoCaption.Size = new System.Drawing.Size(0x76, 0x11);
            this.labelRemainingInfoCaption.TabIndex = 15;
            this.labelRemainingInfoCaption.Text = "評価版の補足情報：";
            this.labelVersionHeader.AutoSize = true;
            this.labelVersionHeader.Location = new System.Drawing.Point(0x20c, 11);
            this.labelVersionHeader.Margin = new Padding(4, 0, 4, 0);
            this.labelVersionHeader.Name = "LabelVersionHeader";
            this.labelVersionHeader.Size = new System.Drawing.Size(40, 0x11);
            this.labelVersionHeader.TabIndex = 0x11;
            this.labelVersionHeader.Text = "Ver._";
            base.AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(0x24d, 0xee);
            base.Controls.Add(this.labelVersionHeader);
            base.Controls.Add(this.linkLabelRemainingInfo);
            base.Controls.Add(this.labelRemainingInfoCaption);
            base.Controls.Add(this.buttonCopy);
            base.Controls.Add(this.buttonOk);
            base.Controls.Add(this.linkLabelIme);
            base.Controls.Add(this.labelImeCaption);
            base.Controls.Add(this.labelHomepageCaption);
            base.Controls.Add(this.linkLabelHomepage);
            base.Controls.Add(this.labelSoftware);
            base.Controls.Add(this.labelSoftwareCaption);
            base.Controls.Add(this.labelRemaining);
            base.Controls.Add(this.labelRemainingCaption);
            base.Controls.Add(this.labelPatch);
            base.Controls.Add(this.labelPatchCaption);
            base.Controls.Add(this.labelInstallDate);
            base.Controls.Add(this.labelLicenseType);
            base.Controls.Add(this.labelLicenseTypeCaption);
            base.Margin = new Padding(4);
            this.Name = "About";
            this.Text = "About";
            base.Load += (sender, e) =>
            {
                this.labelVersionHeader.Text = MainForm.PsVersion;
            };
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
