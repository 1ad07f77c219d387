/*
 * Shows a client license's customer name, install key, trial expiry and license type, with one
 * button that closes the hosting form and another that copies the install key. InitializeComponent
 * builds the labels with placeholder text, and OnLoad then fills them from the ClientLicense given
 * to the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LomaCons.InstallKey.ClientSide;

namespace DorvoLor.Lib {
	/// <summary>
	/// Carries a single flag saying whether a license check succeeded.
	/// </summary>
	public class LicenseCheckCompleteEventArgs : EventArgs
	{
		private bool mlicensed;

		public bool Licensed
		{
			get
			{
				return mlicensed;
			}
			set
			{
				mlicensed = value;
			}
		}
	}

	public class LicensedControl : UserControl
	{
		private readonly ClientLicense mClientLicense;
		private readonly License license;
		private IContainer components;
		private Label lbAuthorized;
		private Label lbInstallKeyCaption;
		private Label lbInstallKey;
		private Label lbCustomerNameCaption;
		private Label lbCustomerName;
		private Label lbTrialExpiresCaption;
		private Label lbTrialExpires;
		private Button button1;
		private Label lbLicenseType;
		private Label lbLicenseTypeCaption;
		private Button button2;

		public LicensedControl()
		{
			InitializeComponent();
			mClientLicense = null;
			license = new License();
		}

		public LicensedControl(ClientLicense cl)
		{
			InitializeComponent();
			mClientLicense = cl;
			license = new License();
		}

		/// <summary>
		/// Unlike button2_Click, this trims surrounding whitespace before copying the key.
		/// </summary>
		public void Copy()
		{
			Clipboard.SetText(lbInstallKey.Text.Trim());
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Returning here in the designer keeps the placeholder texts set by
			// InitializeComponent.
			if (DesignMode)
			{
				return;
			}

			lbCustomerName.Text = mClientLicense.CustomerName;
			lbInstallKey.Text = mClientLicense.InstallKey;
			lbTrialExpires.Text = mClientLicense.TrialExpires.ToString();
			// The label shows one of two resolved strings, depending on whether IsProfessional
			// accepts this license.
			lbLicenseType.Text = license.IsProfessional(mClientLicense)
				? StringResolver.ResolveString(-1267778950)
				: StringResolver.ResolveString(-1267787940);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Closes the whole form hosting this control, not just the control.
			ParentForm.Close();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			Clipboard.SetText(lbInstallKey.Text);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ((disposing) && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			lbAuthorized = new Label();
			lbInstallKeyCaption = new Label();
			lbInstallKey = new Label();
			lbCustomerNameCaption = new Label();
			lbCustomerName = new Label();
			lbTrialExpiresCaption = new Label();
			lbTrialExpires = new Label();
			button1 = new Button();
			lbLicenseType = new Label();
			lbLicenseTypeCaption = new Label();
			button2 = new Button();
			SuspendLayout();

			// lbAuthorized
			lbAuthorized.AutoSize = true;
			lbAuthorized.Font = new Font(StringResolver.ResolveString(-1267786611), 16f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lbAuthorized.Location = new Point(3, 9);
			lbAuthorized.Name = StringResolver.ResolveString(-1267788430);
			lbAuthorized.Size = new Size(183, 26);
			lbAuthorized.TabIndex = 1;
			lbAuthorized.Text = StringResolver.ResolveString(-1267779001);

			// lbInstallKeyCaption
			lbInstallKeyCaption.AutoSize = true;
			lbInstallKeyCaption.Font = new Font(StringResolver.ResolveString(-1267786611), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lbInstallKeyCaption.Location = new Point(5, 93);
			lbInstallKeyCaption.Name = StringResolver.ResolveString(-1267788747);
			lbInstallKeyCaption.Size = new Size(89, 17);
			lbInstallKeyCaption.TabIndex = 2;
			lbInstallKeyCaption.Text = StringResolver.ResolveString(-1267788301);

			// lbInstallKey
			lbInstallKey.AutoSize = true;
			lbInstallKey.Font = new Font(StringResolver.ResolveString(-1267786611), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lbInstallKey.Location = new Point(115, 93);
			lbInstallKey.Name = StringResolver.ResolveString(-1267778897);
			lbInstallKey.Size = new Size(101, 17);
			lbInstallKey.TabIndex = 3;
			lbInstallKey.Text = StringResolver.ResolveString(-1267778881);

			// lbCustomerNameCaption
			lbCustomerNameCaption.AutoSize = true;
			lbCustomerNameCaption.Font = new Font(StringResolver.ResolveString(-1267786611), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lbCustomerNameCaption.Location = new Point(5, 43);
			lbCustomerNameCaption.Name = StringResolver.ResolveString(-1267788292);
			lbCustomerNameCaption.Size = new Size(90, 17);
			lbCustomerNameCaption.TabIndex = 4;
			lbCustomerNameCaption.Text = StringResolver.ResolveString(-1267778939);

			// lbCustomerName
			lbCustomerName.AutoSize = true;
			lbCustomerName.Font = new Font(StringResolver.ResolveString(-1267786611), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lbCustomerName.Location = new Point(115, 43);
			lbCustomerName.Name = StringResolver.ResolveString(-1267778922);
			lbCustomerName.Size = new Size(142, 17);
			lbCustomerName.TabIndex = 5;
			lbCustomerName.Text = StringResolver.ResolveString(-1267778823);

			// lbTrialExpiresCaption
			lbTrialExpiresCaption.AutoSize = true;
			lbTrialExpiresCaption.Font = new Font(StringResolver.ResolveString(-1267786611), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lbTrialExpiresCaption.Location = new Point(5, 118);
			lbTrialExpiresCaption.Name = StringResolver.ResolveString(-1267788680);
			lbTrialExpiresCaption.Size = new Size(103, 17);
			lbTrialExpiresCaption.TabIndex = 6;
			lbTrialExpiresCaption.Text = StringResolver.ResolveString(-1267778880);

			// lbTrialExpires
			lbTrialExpires.AutoSize = true;
			lbTrialExpires.Font = new Font(StringResolver.ResolveString(-1267786611), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lbTrialExpires.Location = new Point(115, 118);
			lbTrialExpires.Name = StringResolver.ResolveString(-1267779282);
			lbTrialExpires.Size = new Size(79, 17);
			lbTrialExpires.TabIndex = 7;
			lbTrialExpires.Text = StringResolver.ResolveString(-1267779269);

			// Button1
			button1.Location = new Point(443, 127);
			button1.Name = StringResolver.ResolveString(-1267789039);
			button1.Size = new Size(53, 23);
			button1.TabIndex = 18;
			button1.Text = StringResolver.ResolveString(-1267788957);
			button1.UseVisualStyleBackColor = true;
			button1.Click += button1_Click;

			// lbLicenseType
			lbLicenseType.AutoSize = true;
			lbLicenseType.Font = new Font(StringResolver.ResolveString(-1267786611), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lbLicenseType.Location = new Point(115, 68);
			lbLicenseType.Name = StringResolver.ResolveString(-1267779323);
			lbLicenseType.Size = new Size(89, 17);
			lbLicenseType.TabIndex = 20;
			lbLicenseType.Text = StringResolver.ResolveString(-1267788358);

			// lbLicenseTypeCaption
			lbLicenseTypeCaption.AutoSize = true;
			lbLicenseTypeCaption.Font = new Font(StringResolver.ResolveString(-1267786611), 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			lbLicenseTypeCaption.Location = new Point(5, 68);
			lbLicenseTypeCaption.Name = StringResolver.ResolveString(-1267788563);
			lbLicenseTypeCaption.Size = new Size(97, 17);
			lbLicenseTypeCaption.TabIndex = 19;
			lbLicenseTypeCaption.Text = StringResolver.ResolveString(-1267788479);

			// Button2
			button2.AutoEllipsis = true;
			button2.Location = new Point(443, 90);
			button2.Name = StringResolver.ResolveString(-1267788937);
			button2.Size = new Size(53, 23);
			button2.TabIndex = 22;
			button2.Text = StringResolver.ResolveString(-1267788986);
			button2.UseVisualStyleBackColor = true;
			button2.Click += button2_Click;

            //
            // LicensedControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.lbLicenseType);

			Controls.Add(lbLicenseTypeCaption);
			Controls.Add(button1);
			Controls.Add(lbTrialExpires);
			Controls.Add(lbTrialExpiresCaption);
			Controls.Add(lbCustomerName);
			Controls.Add(lbCustomerNameCaption);
			Controls.Add(lbInstallKey);
			Controls.Add(lbInstallKeyCaption);
			Controls.Add(lbAuthorized);

			this.Name = StringResolver.ResolveString(-1267779219);
			this.Size = new System.Drawing.Size(536, 312);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
