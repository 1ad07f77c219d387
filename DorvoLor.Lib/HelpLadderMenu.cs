#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion

namespace DorvoLor.Lib
{
    /// <summary>
    /// Help page of the HelpWindow describing the price ladder and its right-click menu (the other page is HelpConfig).
    /// </summary>
    public class HelpLadderMenu : UserControl
    {
        private static readonly string[][] HelpRows =
            {
                new[] { "Price Ladder", "", "" },
                new[] { "", "Alert box", "Tick a row's alert box to set a price alert at that price; untick it to clear the alert." },
                new[] { "", "Select all box", "The header box (or Space on it) sets or clears the alerts of every row." },
                new[] { "", "Scroll to the end", "Scrolling to the first or last row adds 100 more price rows in that direction." },
                new[] { "", "Drag a column header", "Moves the column; the column order and widths are kept with the settings." },
                new[] { "", "Drag a row border", "Sets the height of every row of the ladder." },
                new[] { "Right-click Menu", "", "" },
                new[] { "", "Reset Profiles", "Clears the volume profiles drawn beside the prices." }
            };

        public HelpLadderMenu()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            var top = 4;
            foreach (var row in HelpRows)
            {
                if (row[0].Length > 0)
                {
                    this.Controls.Add(new Label
                        {
                            Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Bold, GraphicsUnit.Point, 0),
                            ForeColor = Color.DarkRed,
                            Location = new Point(4, top + 8),
                            Size = new Size(300, 17),
                            Text = row[0]
                        });
                    top += 28;
                    continue;
                }

                this.Controls.Add(new Label { Location = new Point(20, top), Size = new Size(150, 17), Text = row[1] });
                this.Controls.Add(new Label { ForeColor = Color.DarkRed, Location = new Point(172, top), Size = new Size(510, 17), Text = row[2] });
                top += 20;
            }
            this.Name = "HelpLadderMenu";
            this.Size = new System.Drawing.Size(699, 429);
            this.ResumeLayout(false);
        }
    }
}
