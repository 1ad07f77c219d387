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
            this.statusLabel = new System.Windows.Forms.Label();
            this.validateButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // licensedControl (only with a loaded client licence: it shows its details)
            // 
            if (clientLicense != null)
            {
                this.licensedControl = new LicensedControl(clientLicense);
                this.licensedControl.Location = new System.Drawing.Point(0, 0);
                this.licensedControl.Name = "licensedControl";
                this.licensedControl.Size = new System.Drawing.Size(536, 160);
                this.licensedControl.TabIndex = 0;
                this.Controls.Add(this.licensedControl);
            }
            // 
            // statusLabel
            // 
            this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusLabel.ForeColor = System.Drawing.Color.DarkRed;
            this.statusLabel.Location = new System.Drawing.Point(5, 170);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(420, 20);
            this.statusLabel.TabIndex = 1;
            // 
            // validateButton
            // 
            this.validateButton.Location = new System.Drawing.Point(431, 168);
            this.validateButton.Name = "validateButton";
            this.validateButton.Size = new System.Drawing.Size(65, 23);
            this.validateButton.TabIndex = 2;
            this.validateButton.Text = "Validate";
            this.validateButton.UseVisualStyleBackColor = true;
            this.validateButton.Click += new System.EventHandler(this.ValidateButtonClick);
            // 
            // closeButton (the LicensedControl has its own OK button)
            // 
            this.closeButton.Location = new System.Drawing.Point(431, 127);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(65, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Visible = clientLicense == null;
            this.closeButton.Click += new System.EventHandler(this.CloseButtonClick);
            // 
            // LicenseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(510, 200);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.validateButton);
            this.Controls.Add(this.closeButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseForm";
            this.ShowInTaskbar = false;
            this.Text = "PriceSquawk License";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
