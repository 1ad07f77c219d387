/*
 * Shows a help form with two link labels and a panel that swaps between a ladder-menu help view
 * and a configuration help view. The constructor takes a product code from the supplied dictionary
 * and a starting view index. When the form is first shown, updatePanel builds and docks the view
 * for that index. The config button flips the index between 0 and 1 and rebuilds the panel. The
 * link handlers start a process for a web target, and errors inside handlers are logged rather
 * than passed to the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using Logging = DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    public class HelpWindow : Form
    {
        /// <summary>
        /// Shared by every handler so that failures are recorded instead of escaping the UI event.
        /// </summary>
        readonly Logging.SimpleLogger logger = new Logging.SimpleLogger();

        /// <summary>
        /// The keyed constructor always overwrites this value; the parameterless constructor leaves
        /// it empty, so the video link then appends nothing.
        /// </summary>
        readonly string productName = String.Empty;

        public HelpWindow( Dictionary<string, string> info, int index )
        {
            InitializeComponent();
            this.info = info;
            this.index = index;

            // A missing "ProdCode" key falls back to a default name, so productName is never null
            // after this constructor.
            if( !info.TryGetValue( "ProdCode", out this.productName ) )
                this.productName = "Sample Product";


            this.lblHelp.Enabled = true;
            this.lblHow.Enabled = true;
        }

        /// <summary>
        /// Leaves info null and index 0, so the ladder view is shown first.
        /// </summary>
        public HelpWindow()
        {
            InitializeComponent();
            this.lblHelp.Enabled = true;
            this.lblHow.Enabled = true;
        }

        /// <summary>
        /// Hands the target to the shell; any failure becomes an error message box telling the user
        /// to open it manually, so callers see no exception.
        /// </summary>
        void launchUrl( string url )
        {
            try
            {
                System.Diagnostics.Process.Start( url );
            }
            catch( Exception )
            {
                System.Windows.Forms.MessageBox.Show( "Unable to launch " + url + ". Please try launching this from your browser.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        private void lblWebAddress_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            try
            {
                this.lblHelp.LinkVisited = true;
                // A Win32Exception here, meaning the shell could not start the target, is retried
                // through launchUrl with a second resolved string. Any other exception is only
                // logged.
                System.Diagnostics.Process.Start( StringResolver.ResolveString( -1267787951 ) );
            }
            catch( System.ComponentModel.Win32Exception )
            {
                launchUrl( StringResolver.ResolveString( -1267787892 ) );
            }
            catch( Exception exception )
            {
                logger.AddLog( Logging.LogEntryType.Error, System.Reflection.MethodBase.GetCurrentMethod(), exception );
            }
        }

        private void LinklabelHelpVideo_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
        {
            try
            {
                this.lblHow.LinkVisited = true;
                // Appends the lowercased first space-separated word of the product name; for
                // example, "Sample Product" adds "sample".
                launchUrl( ( "https://support.example/hc/en-gb/articles/360025103934-Installing-the-PriceX-Excel-Add-in" + this.productName.Split( ' ' )[ 0 ].ToLower() ) );
            }
            catch( Exception exception )
            {
                logger.AddLog( Logging.LogEntryType.Error, System.Reflection.MethodBase.GetCurrentMethod(), exception );
            }
        }

        private void button2_Click( object sender, EventArgs e )
        {
            this.Close();
        }

        private void btnConfig_Click( object sender, EventArgs e )
        {
            try
            {
                // Any value other than 0 becomes 0, so an unexpected index such as 5 resets to the
                // ladder view.
                this.index = ( this.index == 0 ) ? 1 : 0;

                this.updatePanel();
            }
            catch( Exception exception )
            {
                logger.AddLog( Logging.LogEntryType.Error, System.Reflection.MethodBase.GetCurrentMethod(), exception );
            }
        }

        void updatePanel()
        {
            try
            {
                // An index other than 0 or 1 matches no case and leaves the panel unchanged.
                switch( this.index )
                {
                    case 0:
                        // Each view is created once and then reused across toggles, so it keeps
                        // its state while hidden.
                        if( this.helpLadder == null )
                        {
                            this.helpLadder = new HelpLadderMenu();
                            this.helpLadder.Location = new Point( 0, 0 );
                            this.helpLadder.AutoSize = false;
                        }

                        // Removing the other view first keeps one docked view in the panel at a
                        // time.
                        if( this.helpConfig != null && this.pnlContext.Controls.Contains( this.helpConfig ) )
                            this.pnlContext.Controls.Remove( this.helpConfig );

                        this.pnlContext.Controls.Add( this.helpLadder );
                        this.helpLadder.Dock = DockStyle.Left;
                        // The button caption names the view the next click will switch to.
                        this.btnConfig.Text = "Configuration";
                        break;
                    
                    case 1:
                        if( this.helpConfig == null )
                        {
                            this.helpConfig = new HelpConfig();
                            this.helpConfig.Location = new Point( 0, 0 );
                            this.helpConfig.AutoSize = false;
                        }

                        if( this.helpLadder != null && this.pnlContext.Controls.Contains( this.helpLadder ) )
                            this.pnlContext.Controls.Remove( this.helpLadder );
                        
                        this.pnlContext.Controls.Add( this.helpConfig );
                        this.helpConfig.Dock = DockStyle.Left;
                        this.btnConfig.Text = "Ladder Menu";
                        break;
                }
            }
            catch( Exception exception )
            {
                logger.AddLog( Logging.LogEntryType.Error, System.Reflection.MethodBase.GetCurrentMethod(), exception );
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && ( this.components != null ) )
            {
                this.components.Dispose();
            }
            if( disposing )
            {
                // The view not currently in pnlContext is not a child of the form, so base.Dispose
                // would not reach it. Both are therefore disposed explicitly.
                this.helpConfig?.Dispose();
                this.helpLadder?.Dispose();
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
            this.lblHelp = new System.Windows.Forms.LinkLabel();
            this.lblWebAddress = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.lblHow = new System.Windows.Forms.LinkLabel();
            this.btnConfig = new System.Windows.Forms.Button();
            this.pnlContext = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // lblHelp
            // 
            this.lblHelp.AutoSize = true;
            this.lblHelp.Location = new System.Drawing.Point(221, 483);
            this.lblHelp.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblHelp.Name = "lblHelp";
            this.lblHelp.Size = new System.Drawing.Size(178, 17);
            this.lblHelp.TabIndex = 9;
            this.lblHelp.TabStop = true;
            this.lblHelp.Text = "On-line Product Information";
            this.lblHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.lblWebAddress_LinkClicked );
            // 
            // lblWebAddress
            // 
            this.lblWebAddress.AutoSize = true;
            this.lblWebAddress.ForeColor = System.Drawing.Color.Red;
            this.lblWebAddress.Location = new System.Drawing.Point(63, 483);
            this.lblWebAddress.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWebAddress.Name = "lblWebAddress";
            this.lblWebAddress.Size = new System.Drawing.Size(122, 17);
            this.lblWebAddress.TabIndex = 10;
            this.lblWebAddress.Text = "Product Information:";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(611, 468);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 28);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler( this.button2_Click );
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point( 8, 9 );
            this.label1.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 292, 20 );
            this.label1.TabIndex = 40;
            this.label1.Text = "Need help using the PriceX Add-In?";
            // 
            // lblHow
            // 
            this.lblHow.AutoSize = true;
            this.lblHow.Font = new System.Drawing.Font( "Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
            this.lblHow.Location = new System.Drawing.Point( 350, 9 );
            this.lblHow.Margin = new System.Windows.Forms.Padding( 4, 0, 4, 0 );
            this.lblHow.Name = "lblHow";
            this.lblHow.Size = new System.Drawing.Size( 238, 20 );
            this.lblHow.TabIndex = 39;
            this.lblHow.TabStop = true;
            this.lblHow.Text = "How to Install the PriceX Add-In";
            this.lblHow.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.LinklabelHelpVideo_LinkClicked );
            // 
            // btnConfig
            // 
            this.btnConfig.Location = new System.Drawing.Point( 503, 468 );
            this.btnConfig.Margin = new System.Windows.Forms.Padding( 4 );
            this.btnConfig.Name = "btnConfig";
            this.btnConfig.Size = new System.Drawing.Size( 100, 28 );
            this.btnConfig.TabIndex = 41;
            this.btnConfig.Text = "Ladder Menu";
            this.btnConfig.UseVisualStyleBackColor = true;
            this.btnConfig.Click += new System.EventHandler( this.btnConfig_Click );
            // 
            // pnlContext
            // 
            this.pnlContext.Location = new System.Drawing.Point( 12, 32 );
            this.pnlContext.Name = "pnlContext";
            this.pnlContext.Size = new System.Drawing.Size( 699, 429 );
            this.pnlContext.TabIndex = 42;
            // 
            // HelpWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 16F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 720, 503 );
            this.Controls.Add( this.pnlContext );
            this.Controls.Add( this.btnConfig );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.lblHow );
            this.Controls.Add( this.btnClose );
            this.Controls.Add( this.lblWebAddress );
            this.Controls.Add( this.lblHelp );
            this.Margin = new System.Windows.Forms.Padding( 4 );
            this.Name = "HelpWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Help Window";
            this.Shown += new System.EventHandler( this.HelpWindow_Shown );
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private LinkLabel lblHelp;
        private Label lblWebAddress;
        private Button btnClose;
        private Label label1;
        private LinkLabel lblHow;
        private Dictionary<string, string> info;
        /// <summary>
        /// 0 selects the ladder menu view and 1 the configuration view; it is read by updatePanel
        /// and toggled by btnConfig_Click.
        /// </summary>
        private int index;
        private Button btnConfig;
        private HelpConfig helpConfig;
        private HelpLadderMenu helpLadder;
        /// <summary>
        /// Building the panel on Shown rather than in the constructor means the first view is added
        /// once the form is displayed.
        /// </summary>
        private void HelpWindow_Shown(object sender, EventArgs e)
        {
            try
            {
                this.updatePanel();
            }
            catch( Exception exception )
            {
                logger.AddLog( Logging.LogEntryType.Error, System.Reflection.MethodBase.GetCurrentMethod(), exception );
            }
        }

        private Panel pnlContext;
    }
}
