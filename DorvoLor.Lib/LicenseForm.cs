using System;
using System.Reflection;
using System.Windows.Forms;
using LomaCons.InstallKey.ClientSide;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    /// <summary>
    /// Licence dialog: shows the client licence in a LicensedControl and its state; Validate checks it against the licence server
    /// (a trial is requested when unlicensed). On closing, LicenseFormClosed reports the licence status to the window.
    /// </summary>
    public class LicenseForm : Form
    {
        public class LicenseFormClosedEventArgs : EventArgs
        {
            /// <summary> 1 licensed, 12 trial ended, 15 subscription error, other values unlicensed (as MainForm.ApplyLicenseStatus reads it). </summary>
            public int LicenseStatus { get; set; }
        }

        private readonly SimpleLogger logger = new SimpleLogger();

        private readonly License license = new License();
        private readonly ClientLicense clientLicense;
        private readonly int platform;
        private int licenseStatus;

        private System.ComponentModel.IContainer components = null;
        private LicensedControl licensedControl;
        private Panel buttonPanel;
        private Label statusLabel;
        private Button validateButton;
        private Button closeButton;

        public event EventHandler<LicenseFormClosedEventArgs> LicenseFormClosed;

        public LicenseForm(int platform)
        {
            this.platform = platform;
            try
            {
                clientLicense = license.LoadClientLicense();
                licenseStatus = clientLicense != null && license.IsLicenseValid(clientLicense) ? 1 : 0;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }

            InitializeComponent();
            ShowStatus();
        }

        public int LicenseStatus
        {
            get { return licenseStatus; }
        }

        private void ShowStatus()
        {
            if (clientLicense == null)
                statusLabel.Text = "No licence could be loaded - please contact support.";
            else if (licenseStatus == 1)
                statusLabel.Text = "Licensed.";
            else if (licenseStatus == 12)
                statusLabel.Text = "Trial ended - not licensed.";
            else
                statusLabel.Text = "Not licensed - trial expired.";
        }

        private void ValidateButtonClick(object sender, EventArgs e)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                licenseStatus = license.CheckLicenseStatus(clientLicense, this, platform);
                Cursor = Cursors.Default;
                ShowStatus();
                license.ShowValidationResult(licenseStatus, this);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
            }
        }

        private void CloseButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            var handler = LicenseFormClosed;
            if (handler != null)
                handler(this, new LicenseFormClosedEventArgs { LicenseStatus = licenseStatus });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.statusLabel = new System.Windows.Forms.Label();
            this.validateButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // licensedControl (only with a loaded client licence: it shows its details and has the OK button)
            // 
            if (clientLicense != null)
            {
                this.licensedControl = new LicensedControl(clientLicense);
                this.licensedControl.Dock = System.Windows.Forms.DockStyle.Fill;
                this.licensedControl.Name = "licensedControl";
                this.licensedControl.TabIndex = 0;
                this.Controls.Add(this.licensedControl);
            }
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.statusLabel);
            this.buttonPanel.Controls.Add(this.validateButton);
            this.buttonPanel.Controls.Add(this.closeButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Padding = new System.Windows.Forms.Padding(0, 4, 40, 4);
            this.buttonPanel.Size = new System.Drawing.Size(536, 36);
            this.buttonPanel.TabIndex = 1;
            // 
            // statusLabel
            // 
            this.statusLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // validateButton
            // 
            this.validateButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.validateButton.Name = "validateButton";
            this.validateButton.Size = new System.Drawing.Size(75, 36);
            this.validateButton.TabIndex = 1;
            this.validateButton.Text = "Validate";
            this.validateButton.UseVisualStyleBackColor = true;
            this.validateButton.Click += new System.EventHandler(this.ValidateButtonClick);
            // 
            // closeButton (without a LicensedControl there is no OK button)
            // 
            this.closeButton.Dock = System.Windows.Forms.DockStyle.Right;
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 36);
            this.closeButton.TabIndex = 2;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Visible = clientLicense == null;
            this.closeButton.Click += new System.EventHandler(this.CloseButtonClick);
            // 
            // LicenseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(536, 196);
            this.Controls.Add(this.buttonPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseForm";
            this.ShowInTaskbar = false;
            this.Text = "PriceSquawk License";
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
