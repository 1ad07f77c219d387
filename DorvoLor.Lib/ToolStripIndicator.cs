/*
 * Builds one row of a volume-mode indicator: a ToolStrip holding a short mode label followed by
 * three bars, min, mid and max, split by separators. The owner creates an instance for a
 * VolumeControlMode, calls GetToolStripIndicator to lay out and fetch the strip, then drives it
 * with SetState, which recolors the bars to show a level from below min to above max, and
 * ResizeIndicator, which changes their width. The controls are fields created with the instance,
 * so every call works on the same strip and items.
 */
using System.Drawing;
using System.Windows.Forms;
using static DorvoLor.Lib.MainForm;

namespace DorvoLor.Lib
{
    class ToolStripIndicator
    {
        /// <summary>
        /// Row height in pixels; it sets the height of every item and the vertical step between
        /// stacked strips.
        /// </summary>
        const int INDICATOR_HEIGHT = 25;
        const int INDICATOR_BAR_WIDTH = 60;
        const int INICATOR_LABEL_WIDTH = 40;

        /// <summary>
        /// Pairs the short text shown on the label with the full name used as its tooltip.
        /// </summary>
        class IndicatorLabel
        {
            public string Abbrev { get; set; }
            public string Full { get; set; }

            public IndicatorLabel(string abbrev, string full)
            {
                Abbrev = abbrev;
                Full = full;
            }
        }

        public ToolStripIndicator(VolumeControlMode volumeMode)
        {
            VolumeMode = volumeMode;
        }

        public VolumeControlMode VolumeMode { get; set; }

        ToolStrip toolStrip = new ToolStrip();

        ToolStripTextBox toolStripTextBoxMin = new ToolStripTextBox();
        ToolStripTextBox toolStripTextBoxMid = new ToolStripTextBox();
        ToolStripTextBox toolStripTextBoxMax = new ToolStripTextBox();

        ToolStripSeparator toolStripSeparator1 = new ToolStripSeparator();
        ToolStripSeparator toolStripSeparator2 = new ToolStripSeparator();

        ToolStripLabel toolStripLabel = new ToolStripLabel();

        /// <summary>
        /// Maps the current VolumeMode to its label; a mode not listed in the switch gets empty
        /// strings, leaving a blank label with no tooltip.
        /// </summary>
        private IndicatorLabel GetVolumeModeLabel()
        {
            switch (VolumeMode)
            {
                case VolumeControlMode.TimeAndSales:
                    return new IndicatorLabel("T&S", "Time & Sales");
                case VolumeControlMode.SmartVolume:
                    return new IndicatorLabel("Smart", "Smart Volume");
                case VolumeControlMode.VolumeProfileFixed:
                    return new IndicatorLabel("VPF", "Volume Profile Fixed");
                case VolumeControlMode.VolumeProfileRelative:
                    return new IndicatorLabel("VPR", "Volume Profile Relative");
                case VolumeControlMode.VolumeInTime:
                    return new IndicatorLabel("ViT", "Volume in Time");
                case VolumeControlMode.VolumeAtPrice:
                    return new IndicatorLabel("VaP", "Volume at Price");
                case VolumeControlMode.BidOfferVolume:
                    return new IndicatorLabel("BOV", "Bid Offer Volume");
                case VolumeControlMode.Auto:
                    return new IndicatorLabel("Auto", "Auto Volume");
            }
            return new IndicatorLabel("", "");
        }

        public ToolStrip GetToolStripIndicator(int index)
        {
            // 
            // toolStripIndicator
            // 
            toolStrip.SuspendLayout();
            // DockStyle.None keeps the strip at the explicit Location set below instead of letting
            // its parent dock it.
            toolStrip.Dock = DockStyle.None;

            // The order here is the left-to-right order on screen: label, min bar, mid bar, max
            // bar.
            toolStrip.Items.AddRange(new ToolStripItem[] {
                toolStripLabel,
                toolStripTextBoxMin,
                toolStripSeparator1,
                toolStripTextBoxMid,
                toolStripSeparator2,
                toolStripTextBoxMax});

            // Each strip sits one row below the previous one; e.g. index 2 places it at y = 2 * 25
            // = 50.
            toolStrip.Location = new Point(0, index * INDICATOR_HEIGHT);
            // The name embeds the enum value's name, e.g. toolStripIndicatorSmartVolume, so strips
            // for different modes get distinct names.
            toolStrip.Name = string.Format("toolStripIndicator{0}", VolumeMode);
            // The item sizes set below add up to 40 + 60 + 6 + 60 + 6 + 60 = 232 px within this
            // 253 px width.
            toolStrip.Size = new Size(253, INDICATOR_HEIGHT);
            toolStrip.TabIndex = 2;

            // 
            // toolStripLabel
            // 
            toolStripLabel.AutoSize = false;
            toolStripLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // GetVolumeModeLabel builds a new IndicatorLabel on each call, so the abbreviation and
            // the full name come from two separate lookups of the same VolumeMode.
            toolStripLabel.Text = GetVolumeModeLabel().Abbrev;
            toolStripLabel.ToolTipText = GetVolumeModeLabel().Full;
            toolStripLabel.TextAlign = ContentAlignment.MiddleLeft;
            toolStripLabel.Name = "toolStripLabel";
            toolStripLabel.Size = new Size(INICATOR_LABEL_WIDTH, INDICATOR_HEIGHT);
            toolStripLabel.Margin = new Padding(0);
            // 
            // toolStrip textBoxMin
            // 
            toolStripTextBoxMin.AutoSize = false;
            // ForeColor equals this starting ForestGreen background, so any text in the bar blends
            // into its fill until SetState changes the background.
            toolStripTextBoxMin.BackColor = System.Drawing.Color.ForestGreen;
            toolStripTextBoxMin.BorderStyle = BorderStyle.None;
            toolStripTextBoxMin.CausesValidation = false;
            toolStripTextBoxMin.ForeColor = Color.ForestGreen;
            toolStripTextBoxMin.Margin = new Padding(0);
            toolStripTextBoxMin.Name = "toolStripTextBoxMin";
            toolStripTextBoxMin.Size = new Size(INDICATOR_BAR_WIDTH, INDICATOR_HEIGHT);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, INDICATOR_HEIGHT);
            // 
            // toolStrip textBoxMid
            // 
            toolStripTextBoxMid.AutoSize = false;
            toolStripTextBoxMid.BackColor = System.Drawing.Color.ForestGreen;
            toolStripTextBoxMid.BorderStyle = BorderStyle.None;
            toolStripTextBoxMid.ForeColor = Color.ForestGreen;
            toolStripTextBoxMid.Name = "toolStripTextBoxMid";
            toolStripTextBoxMid.Size = new Size(INDICATOR_BAR_WIDTH, INDICATOR_HEIGHT);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, INDICATOR_HEIGHT);
            // 
            // toolStrip textBoxMax
            // 
            toolStripTextBoxMax.AutoSize = false;
            toolStripTextBoxMax.BackColor = System.Drawing.Color.ForestGreen;
            toolStripTextBoxMax.BorderStyle = BorderStyle.None;
            toolStripTextBoxMax.ForeColor = Color.ForestGreen;
            toolStripTextBoxMax.Name = "toolStripTextBoxMax";
            toolStripTextBoxMax.Size = new Size(INDICATOR_BAR_WIDTH, INDICATOR_HEIGHT);

            // ResumeLayout(false) skips an immediate pass, and PerformLayout then lays out all
            // items once with their final sizes.
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();

            return toolStrip;
        }

        /// <summary>
        /// Gives all three bars the same width in pixels; the label, the separators and the strip's
        /// own size are left unchanged.
        /// </summary>
        public void ResizeIndicator(int width)
        {
            toolStripTextBoxMax.Width = toolStripTextBoxMid.Width = toolStripTextBoxMin.Width = width;
        }

        /// <summary>
        /// Treats state as a signed level: a bar lights once the level reaches its threshold, 1 for
        /// min, 2 for mid and 3 for max, in ForestGreen when positive and Red when negative, and
        /// bars short of their threshold fall back to SystemColors.Control. For example, 2 turns
        /// min and mid green and leaves max plain, -3 turns all three red, and 0 clears them all.
        /// </summary>
        public void SetState(int state)
        {
            //Showing above min 
            if (state >= 1)
            {
                // A positive level above 10 shows in Blue instead of green; the same check is
                // repeated for each bar, so 11 turns all three bars blue together.
                if (state > 10)
                {
                    toolStripTextBoxMin.BackColor = Color.Blue;
                }
                else
                {
                    toolStripTextBoxMin.BackColor = Color.ForestGreen;
                }    
            }
                //Showing below min
            else if (state <= -1)
            {
                toolStripTextBoxMin.BackColor = Color.Red;
            }
            else
            {
                // A level of 0 clears the min bar, and mid and max are cleared too, since their
                // thresholds lie further from zero.
                toolStripTextBoxMin.BackColor = SystemColors.Control;
            }
            //Showing above mid 
            if (state >= 2)
            {
                if (state > 10)
                {
                    toolStripTextBoxMid.BackColor = Color.Blue;
                }
                else
                {
                    toolStripTextBoxMid.BackColor = Color.ForestGreen;
                }
            }
            //Showing below mid
            else if (state <= -2)
            {
                toolStripTextBoxMid.BackColor = Color.Red;
            }
            else
            {
                toolStripTextBoxMid.BackColor = SystemColors.Control;
            }

            //Showing above max 
            if (state >= 3)
            {
                if (state > 10)
                {
                    toolStripTextBoxMax.BackColor = Color.Blue;
                }
                else
                {
                    toolStripTextBoxMax.BackColor = Color.ForestGreen;
                }
            }
            //Showing below max
            else if (state <= -3)
            {
                toolStripTextBoxMax.BackColor = Color.Red;
            }
            else
            {
                toolStripTextBoxMax.BackColor = SystemColors.Control;
            }
        }
    }
}
