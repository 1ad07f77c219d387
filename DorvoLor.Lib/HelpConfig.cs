#region Using Directives

using System.Windows.Forms;
using System.Drawing;

#endregion

namespace DorvoLor.Lib
{
    public class HelpConfig : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label descriptionLabel20;
        private System.Windows.Forms.Label descriptionLabel19;
        private System.Windows.Forms.Label sectionLabel6;
        private System.Windows.Forms.Label descriptionLabel16;
        private System.Windows.Forms.Label sectionLabel4;
        private System.Windows.Forms.Label descriptionLabel14;
        private System.Windows.Forms.Label keyLabel6;
        private System.Windows.Forms.Label descriptionLabel13;
        private System.Windows.Forms.Label keyLabel5;
        private System.Windows.Forms.Label descriptionLabel22;
        private System.Windows.Forms.Label descriptionLabel21;
        private System.Windows.Forms.Label descriptionLabel18;
        private System.Windows.Forms.Label descriptionLabel17;
        private System.Windows.Forms.Label sectionLabel7;
        private System.Windows.Forms.Label spacerLabel;
        private System.Windows.Forms.Label sectionLabel5;
        private System.Windows.Forms.Label descriptionLabel12;
        private System.Windows.Forms.Label descriptionLabel15;
        private System.Windows.Forms.Label keyLabel7;
        private System.Windows.Forms.Label descriptionLabel11;
        private System.Windows.Forms.Label keyLabel4;
        private System.Windows.Forms.Label descriptionLabel10;
        private System.Windows.Forms.Label keyLabel3;
        private System.Windows.Forms.Label descriptionLabel7;
        private System.Windows.Forms.Label descriptionLabel8;
        private System.Windows.Forms.Label keyLabel1;
        private System.Windows.Forms.Label descriptionLabel4;
        private System.Windows.Forms.Label descriptionLabel2;
        private System.Windows.Forms.Label descriptionLabel3;
        private System.Windows.Forms.Label descriptionLabel1;
        private System.Windows.Forms.Label sectionLabel2;
        private System.Windows.Forms.Label sectionLabel1;
        private System.Windows.Forms.Label descriptionLabel9;
        private System.Windows.Forms.Label keyLabel2;
        private System.Windows.Forms.Label sectionLabel3;
        private System.Windows.Forms.Label descriptionLabel5;
        private System.Windows.Forms.Label descriptionLabel6;

        public HelpConfig()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
		
		this.descriptionLabel20 = new System.Windows.Forms.Label();
		this.descriptionLabel19 = new System.Windows.Forms.Label();
		this.sectionLabel6 = new System.Windows.Forms.Label();
		this.descriptionLabel16 = new System.Windows.Forms.Label();
		this.sectionLabel4 = new System.Windows.Forms.Label();
		this.descriptionLabel14 = new System.Windows.Forms.Label();
		this.keyLabel6 = new System.Windows.Forms.Label();
		this.descriptionLabel13 = new System.Windows.Forms.Label();
		this.keyLabel5 = new System.Windows.Forms.Label();
		this.descriptionLabel22 = new System.Windows.Forms.Label();
		this.descriptionLabel21 = new System.Windows.Forms.Label();
		this.descriptionLabel18 = new System.Windows.Forms.Label();
		this.descriptionLabel17 = new System.Windows.Forms.Label();
		this.sectionLabel7 = new System.Windows.Forms.Label();
		this.spacerLabel = new System.Windows.Forms.Label();
		this.sectionLabel5 = new System.Windows.Forms.Label();
		this.descriptionLabel12 = new System.Windows.Forms.Label();
		this.descriptionLabel15 = new System.Windows.Forms.Label();
		this.keyLabel7 = new System.Windows.Forms.Label();
		this.descriptionLabel11 = new System.Windows.Forms.Label();
		this.keyLabel4 = new System.Windows.Forms.Label();
		this.descriptionLabel10 = new System.Windows.Forms.Label();
		this.keyLabel3 = new System.Windows.Forms.Label();
		this.descriptionLabel7 = new System.Windows.Forms.Label();
		this.descriptionLabel8 = new System.Windows.Forms.Label();
		this.keyLabel1 = new System.Windows.Forms.Label();
		this.descriptionLabel4 = new System.Windows.Forms.Label();
		this.descriptionLabel2 = new System.Windows.Forms.Label();
		this.descriptionLabel3 = new System.Windows.Forms.Label();
		this.descriptionLabel1 = new System.Windows.Forms.Label();
		this.sectionLabel2 = new System.Windows.Forms.Label();
		this.sectionLabel1 = new System.Windows.Forms.Label();
		this.descriptionLabel9 = new System.Windows.Forms.Label();
		this.keyLabel2 = new System.Windows.Forms.Label();
		this.sectionLabel3 = new System.Windows.Forms.Label();
		this.descriptionLabel5 = new System.Windows.Forms.Label();
		this.descriptionLabel6 = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// descriptionLabel20
		// 
		this.descriptionLabel20.ForeColor = System.Drawing.Color.DarkRed;
		this.descriptionLabel20.Location = new System.Drawing.Point(162, 354);
		this.descriptionLabel20.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel20.Name = StringResolver.ResolveString(-1267786275);
		this.descriptionLabel20.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel20.TabIndex = 75;
		this.descriptionLabel20.Text = StringResolver.ResolveString(-1267786285);
		// 
		// descriptionLabel19
		// 
		this.descriptionLabel19.ForeColor = System.Drawing.Color.DarkRed;
		this.descriptionLabel19.Location = new System.Drawing.Point(162, 336);
		this.descriptionLabel19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel19.Name = StringResolver.ResolveString(-1267786646);
		this.descriptionLabel19.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel19.TabIndex = 74;
		this.descriptionLabel19.Text = StringResolver.ResolveString(-1267786632);
		// 
		// sectionLabel6
		// 
		this.sectionLabel6.Font = new System.Drawing.Font(StringResolver.ResolveString(-1267786611), 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.sectionLabel6.ForeColor = System.Drawing.Color.DarkRed;
		this.sectionLabel6.Location = new System.Drawing.Point(4, 336);
		this.sectionLabel6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.sectionLabel6.Name = StringResolver.ResolveString(-1267786602);
		this.sectionLabel6.Size = new System.Drawing.Size(150, 17);
		this.sectionLabel6.TabIndex = 72;
		this.sectionLabel6.Text = StringResolver.ResolveString(-1267786524);
		// 
		// descriptionLabel16
		// 
		this.descriptionLabel16.ForeColor = System.Drawing.Color.DarkRed;
		this.descriptionLabel16.Location = new System.Drawing.Point(162, 282);
		this.descriptionLabel16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel16.Name = StringResolver.ResolveString(-1267786547);
		this.descriptionLabel16.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel16.TabIndex = 73;
		this.descriptionLabel16.Text = StringResolver.ResolveString(-1267786557);
		// 
		// sectionLabel4
		// 
		this.sectionLabel4.Font = new System.Drawing.Font(StringResolver.ResolveString(-1267786611), 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.sectionLabel4.ForeColor = System.Drawing.Color.DarkRed;
		this.sectionLabel4.Location = new System.Drawing.Point(4, 282);
		this.sectionLabel4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.sectionLabel4.Name = StringResolver.ResolveString(-1267787002);
		this.sectionLabel4.Size = new System.Drawing.Size(150, 17);
		this.sectionLabel4.TabIndex = 71;
		this.sectionLabel4.Text = StringResolver.ResolveString(-1267786988);
		// 
		// descriptionLabel14
		// 
		this.descriptionLabel14.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel14.Location = new System.Drawing.Point(162, 246);
		this.descriptionLabel14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel14.Name = StringResolver.ResolveString(-1267786882);
		this.descriptionLabel14.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel14.TabIndex = 70;
		this.descriptionLabel14.Text = StringResolver.ResolveString(-1267786931);
		// 
		// keyLabel6
		// 
		this.keyLabel6.ForeColor = System.Drawing.Color.DarkBlue;
		this.keyLabel6.Location = new System.Drawing.Point(4, 245);
		this.keyLabel6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.keyLabel6.Name = StringResolver.ResolveString(-1267786880);
		this.keyLabel6.Size = new System.Drawing.Size(150, 17);
		this.keyLabel6.TabIndex = 69;
		this.keyLabel6.Text = StringResolver.ResolveString(-1267786858);
		// 
		// descriptionLabel13
		// 
		this.descriptionLabel13.ForeColor = System.Drawing.Color.DarkRed;
		this.descriptionLabel13.Location = new System.Drawing.Point(162, 228);
		this.descriptionLabel13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel13.Name = StringResolver.ResolveString(-1267788680);
		this.descriptionLabel13.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel13.TabIndex = 68;
		this.descriptionLabel13.Text = StringResolver.ResolveString(-1267786761);
		// 
		// keyLabel5
		// 
		this.keyLabel5.ForeColor = System.Drawing.Color.DarkRed;
		this.keyLabel5.Location = new System.Drawing.Point(4, 228);
		this.keyLabel5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.keyLabel5.Name = StringResolver.ResolveString(-1267788292);
		this.keyLabel5.Size = new System.Drawing.Size(150, 17);
		this.keyLabel5.TabIndex = 67;
		this.keyLabel5.Text = StringResolver.ResolveString(-1267787259);
		// 
		// descriptionLabel22
		// 
		this.descriptionLabel22.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel22.Location = new System.Drawing.Point(162, 390);
		this.descriptionLabel22.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel22.Name = StringResolver.ResolveString(-1267787159);
		this.descriptionLabel22.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel22.TabIndex = 66;
		this.descriptionLabel22.Text = StringResolver.ResolveString(-1267787137);
		// 
		// descriptionLabel21
		// 
		this.descriptionLabel21.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel21.Location = new System.Drawing.Point(162, 372);
		this.descriptionLabel21.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel21.Name = StringResolver.ResolveString(-1267787088);
		this.descriptionLabel21.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel21.TabIndex = 64;
		this.descriptionLabel21.Text = StringResolver.ResolveString(-1267787130);
		// 
		// descriptionLabel18
		// 
		this.descriptionLabel18.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel18.Location = new System.Drawing.Point(162, 318);
		this.descriptionLabel18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel18.Name = StringResolver.ResolveString(-1267787052);
		this.descriptionLabel18.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel18.TabIndex = 65;
		this.descriptionLabel18.Text = StringResolver.ResolveString(-1267787478);
		// 
		// descriptionLabel17
		// 
		this.descriptionLabel17.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel17.Location = new System.Drawing.Point(162, 300);
		this.descriptionLabel17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel17.Name = StringResolver.ResolveString(-1267787497);
		this.descriptionLabel17.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel17.TabIndex = 63;
		this.descriptionLabel17.Text = StringResolver.ResolveString(-1267787419);
		// 
		// sectionLabel7
		// 
		this.sectionLabel7.Font = new System.Drawing.Font(StringResolver.ResolveString(-1267786611), 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.sectionLabel7.ForeColor = System.Drawing.Color.DarkBlue;
		this.sectionLabel7.Location = new System.Drawing.Point(4, 372);
		this.sectionLabel7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.sectionLabel7.Name = StringResolver.ResolveString(-1267787330);
		this.sectionLabel7.Size = new System.Drawing.Size(150, 17);
		this.sectionLabel7.TabIndex = 61;
		this.sectionLabel7.Text = StringResolver.ResolveString(-1267787380);
		// 
		// spacerLabel
		// 
		this.spacerLabel.Location = new System.Drawing.Point(144, 379);
		this.spacerLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.spacerLabel.Name = StringResolver.ResolveString(-1267787368);
		this.spacerLabel.Size = new System.Drawing.Size(0, 17);
		this.spacerLabel.TabIndex = 62;
		// 
		// sectionLabel5
		// 
		this.sectionLabel5.Font = new System.Drawing.Font(StringResolver.ResolveString(-1267786611), 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.sectionLabel5.ForeColor = System.Drawing.Color.DarkBlue;
		this.sectionLabel5.Location = new System.Drawing.Point(4, 300);
		this.sectionLabel5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.sectionLabel5.Name = StringResolver.ResolveString(-1267787282);
		this.sectionLabel5.Size = new System.Drawing.Size(150, 17);
		this.sectionLabel5.TabIndex = 60;
		this.sectionLabel5.Text = StringResolver.ResolveString(-1267787268);
		// 
		// descriptionLabel12
		// 
		this.descriptionLabel12.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel12.Location = new System.Drawing.Point(162, 210);
		this.descriptionLabel12.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel12.Name = StringResolver.ResolveString(-1267787324);
		this.descriptionLabel12.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel12.TabIndex = 59;
		this.descriptionLabel12.Text = StringResolver.ResolveString(-1267787302);
		// 
		// descriptionLabel15
		// 
		this.descriptionLabel15.ForeColor = System.Drawing.Color.DarkRed;
		this.descriptionLabel15.Location = new System.Drawing.Point(162, 264);
		this.descriptionLabel15.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel15.Name = StringResolver.ResolveString(-1267787744);
		this.descriptionLabel15.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel15.TabIndex = 58;
		this.descriptionLabel15.Text = StringResolver.ResolveString(-1267787722);
		// 
		// keyLabel7
		// 
		this.keyLabel7.ForeColor = System.Drawing.Color.DarkRed;
		this.keyLabel7.Location = new System.Drawing.Point(4, 264);
		this.keyLabel7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.keyLabel7.Name = StringResolver.ResolveString(-1267787652);
		this.keyLabel7.Size = new System.Drawing.Size(150, 17);
		this.keyLabel7.TabIndex = 57;
		this.keyLabel7.Text = StringResolver.ResolveString(-1267787662);
		// 
		// descriptionLabel11
		// 
		this.descriptionLabel11.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel11.Location = new System.Drawing.Point(162, 192);
		this.descriptionLabel11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel11.Name = StringResolver.ResolveString(-1267787686);
		this.descriptionLabel11.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel11.TabIndex = 56;
		this.descriptionLabel11.Text = StringResolver.ResolveString(-1267787607);
		// 
		// keyLabel4
		// 
		this.keyLabel4.ForeColor = System.Drawing.Color.DarkBlue;
		this.keyLabel4.Location = new System.Drawing.Point(4, 192);
		this.keyLabel4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.keyLabel4.Name = StringResolver.ResolveString(-1267787522);
		this.keyLabel4.Size = new System.Drawing.Size(150, 17);
		this.keyLabel4.TabIndex = 55;
		this.keyLabel4.Text = StringResolver.ResolveString(-1267787572);
		// 
		// descriptionLabel10
		// 
		this.descriptionLabel10.ForeColor = System.Drawing.Color.DarkRed;
		this.descriptionLabel10.Location = new System.Drawing.Point(162, 174);
		this.descriptionLabel10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel10.Name = StringResolver.ResolveString(-1267788599);
		this.descriptionLabel10.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel10.TabIndex = 54;
		this.descriptionLabel10.Text = StringResolver.ResolveString(-1267787562);
		// 
		// keyLabel3
		// 
		this.keyLabel3.ForeColor = System.Drawing.Color.DarkRed;
		this.keyLabel3.Location = new System.Drawing.Point(4, 174);
		this.keyLabel3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.keyLabel3.Name = StringResolver.ResolveString(-1267792105);
		this.keyLabel3.Size = new System.Drawing.Size(150, 17);
		this.keyLabel3.TabIndex = 53;
		this.keyLabel3.Text = StringResolver.ResolveString(-1267792022);
		// 
		// descriptionLabel7
		// 
		this.descriptionLabel7.ForeColor = System.Drawing.Color.ForestGreen;
		this.descriptionLabel7.Location = new System.Drawing.Point(162, 120);
		this.descriptionLabel7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel7.Name = StringResolver.ResolveString(-1267792016);
		this.descriptionLabel7.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel7.TabIndex = 44;
		this.descriptionLabel7.Text = StringResolver.ResolveString(-1267792058);
		// 
		// descriptionLabel8
		// 
		this.descriptionLabel8.ForeColor = System.Drawing.Color.ForestGreen;
		this.descriptionLabel8.Location = new System.Drawing.Point(162, 138);
		this.descriptionLabel8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel8.Name = StringResolver.ResolveString(-1267791979);
		this.descriptionLabel8.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel8.TabIndex = 45;
		this.descriptionLabel8.Text = StringResolver.ResolveString(-1267791893);
		// 
		// keyLabel1
		// 
		this.keyLabel1.ForeColor = System.Drawing.Color.ForestGreen;
		this.keyLabel1.Location = new System.Drawing.Point(4, 120);
		this.keyLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.keyLabel1.Name = StringResolver.ResolveString(-1267792346);
		this.keyLabel1.Size = new System.Drawing.Size(150, 17);
		this.keyLabel1.TabIndex = 43;
		this.keyLabel1.Text = StringResolver.ResolveString(-1267792332);
		// 
		// descriptionLabel4
		// 
		this.descriptionLabel4.ForeColor = System.Drawing.Color.DarkRed;
		this.descriptionLabel4.Location = new System.Drawing.Point(162, 66);
		this.descriptionLabel4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel4.Name = StringResolver.ResolveString(-1267792376);
		this.descriptionLabel4.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel4.TabIndex = 46;
		this.descriptionLabel4.Text = StringResolver.ResolveString(-1267792354);
		// 
		// descriptionLabel2
		// 
		this.descriptionLabel2.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel2.Location = new System.Drawing.Point(162, 30);
		this.descriptionLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel2.Name = StringResolver.ResolveString(-1267792212);
		this.descriptionLabel2.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel2.TabIndex = 47;
		this.descriptionLabel2.Text = StringResolver.ResolveString(-1267792222);
		// 
		// descriptionLabel3
		// 
		this.descriptionLabel3.ForeColor = System.Drawing.Color.DarkRed;
		this.descriptionLabel3.Location = new System.Drawing.Point(162, 48);
		this.descriptionLabel3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel3.Name = StringResolver.ResolveString(-1267792240);
		this.descriptionLabel3.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel3.TabIndex = 48;
		this.descriptionLabel3.Text = StringResolver.ResolveString(-1267792154);
		// 
		// descriptionLabel1
		// 
		this.descriptionLabel1.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel1.Location = new System.Drawing.Point(162, 12);
		this.descriptionLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel1.Name = StringResolver.ResolveString(-1267792582);
		this.descriptionLabel1.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel1.TabIndex = 51;
		this.descriptionLabel1.Text = StringResolver.ResolveString(-1267792632);
		// 
		// sectionLabel2
		// 
		this.sectionLabel2.Font = new System.Drawing.Font(StringResolver.ResolveString(-1267786611), 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.sectionLabel2.ForeColor = System.Drawing.Color.DarkRed;
		this.sectionLabel2.Location = new System.Drawing.Point(4, 48);
		this.sectionLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.sectionLabel2.Name = StringResolver.ResolveString(-1267792573);
		this.sectionLabel2.Size = new System.Drawing.Size(150, 17);
		this.sectionLabel2.TabIndex = 42;
		this.sectionLabel2.Text = StringResolver.ResolveString(-1267792559);
		// 
		// sectionLabel1
		// 
		this.sectionLabel1.Font = new System.Drawing.Font(StringResolver.ResolveString(-1267786611), 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.sectionLabel1.ForeColor = System.Drawing.Color.DarkBlue;
		this.sectionLabel1.Location = new System.Drawing.Point(4, 12);
		this.sectionLabel1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.sectionLabel1.Name = StringResolver.ResolveString(-1267792451);
		this.sectionLabel1.Size = new System.Drawing.Size(150, 17);
		this.sectionLabel1.TabIndex = 40;
		this.sectionLabel1.Text = StringResolver.ResolveString(-1267792461);
		// 
		// descriptionLabel9
		// 
		this.descriptionLabel9.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel9.Location = new System.Drawing.Point(162, 156);
		this.descriptionLabel9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel9.Name = StringResolver.ResolveString(-1267788747);
		this.descriptionLabel9.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel9.TabIndex = 52;
		this.descriptionLabel9.Text = StringResolver.ResolveString(-1267792509);
		// 
		// keyLabel2
		// 
		this.keyLabel2.ForeColor = System.Drawing.Color.DarkBlue;
		this.keyLabel2.Location = new System.Drawing.Point(4, 156);
		this.keyLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.keyLabel2.Name = StringResolver.ResolveString(-1267788430);
		this.keyLabel2.Size = new System.Drawing.Size(150, 17);
		this.keyLabel2.TabIndex = 39;
		this.keyLabel2.Text = StringResolver.ResolveString(-1267792428);
		// 
		// sectionLabel3
		// 
		this.sectionLabel3.Font = new System.Drawing.Font(StringResolver.ResolveString(-1267786611), 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.sectionLabel3.ForeColor = System.Drawing.Color.DarkBlue;
		this.sectionLabel3.Location = new System.Drawing.Point(4, 85);
		this.sectionLabel3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.sectionLabel3.Name = StringResolver.ResolveString(-1267788563);
		this.sectionLabel3.Size = new System.Drawing.Size(150, 17);
		this.sectionLabel3.TabIndex = 40;
		this.sectionLabel3.Text = StringResolver.ResolveString(-1267792835);
		// 
		// descriptionLabel5
		// 
		this.descriptionLabel5.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel5.Location = new System.Drawing.Point(162, 85);
		this.descriptionLabel5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel5.Name = StringResolver.ResolveString(-1267792885);
		this.descriptionLabel5.Size = new System.Drawing.Size(514, 17);
		this.descriptionLabel5.TabIndex = 51;
		this.descriptionLabel5.Text = StringResolver.ResolveString(-1267792871);
		// 
		// descriptionLabel6
		// 
		this.descriptionLabel6.ForeColor = System.Drawing.Color.DarkBlue;
		this.descriptionLabel6.Location = new System.Drawing.Point(162, 103);
		this.descriptionLabel6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.descriptionLabel6.Name = StringResolver.ResolveString(-1267792723);
		this.descriptionLabel6.Size = new System.Drawing.Size(492, 17);
		this.descriptionLabel6.TabIndex = 47;
		this.descriptionLabel6.Text = StringResolver.ResolveString(-1267792733);
		// 
		// HelpConfig
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.descriptionLabel20);
		this.Controls.Add(this.descriptionLabel19);
		this.Controls.Add(this.sectionLabel6);
		this.Controls.Add(this.descriptionLabel16);
		this.Controls.Add(this.sectionLabel4);
		this.Controls.Add(this.descriptionLabel14);
		this.Controls.Add(this.keyLabel6);
		this.Controls.Add(this.descriptionLabel13);
		this.Controls.Add(this.keyLabel5);
		this.Controls.Add(this.descriptionLabel22);
		this.Controls.Add(this.descriptionLabel21);
		this.Controls.Add(this.descriptionLabel18);
		this.Controls.Add(this.descriptionLabel17);
		this.Controls.Add(this.sectionLabel7);
		this.Controls.Add(this.spacerLabel);
		this.Controls.Add(this.sectionLabel5);
		this.Controls.Add(this.descriptionLabel12);
		this.Controls.Add(this.descriptionLabel15);
		this.Controls.Add(this.keyLabel7);
		this.Controls.Add(this.descriptionLabel11);
		this.Controls.Add(this.keyLabel4);
		this.Controls.Add(this.descriptionLabel10);
		this.Controls.Add(this.keyLabel3);
		this.Controls.Add(this.descriptionLabel7);
		this.Controls.Add(this.descriptionLabel8);
		this.Controls.Add(this.keyLabel1);
		this.Controls.Add(this.descriptionLabel4);
		this.Controls.Add(this.descriptionLabel6);
		this.Controls.Add(this.descriptionLabel2);
		this.Controls.Add(this.descriptionLabel3);
		this.Controls.Add(this.descriptionLabel5);
		this.Controls.Add(this.descriptionLabel1);
		this.Controls.Add(this.sectionLabel2);
		this.Controls.Add(this.sectionLabel3);
		this.Controls.Add(this.sectionLabel1);
		this.Controls.Add(this.descriptionLabel9);
		this.Controls.Add(this.keyLabel2);
		this.Name = StringResolver.ResolveString(-1267792670);
		this.Size = new System.Drawing.Size(791, 520);
		this.ResumeLayout(false);
        }
    }
}
