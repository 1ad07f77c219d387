/*
 * Paints a DataGridView cell from an animation-cell value rather than from an image. The base
 * image cell draws the background and borders, then up to three layers are drawn on top, each
 * switched on by a flag in the value's mode: a horizontal bar, a volume/trade text and an
 * equalizer bar. They are painted in that order, so later layers cover earlier ones. A shared
 * blank bitmap is returned as the formatted value, so the base class draws no picture of its own.
 * A color property is shared by all cells of this type and is carried over by Clone.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    public class DataGridViewProgressCell : DataGridViewImageCell
    {
        /// <summary>
        /// One blank 1x1 bitmap, built once and handed out for every cell as its formatted image.
        /// </summary>
        private static readonly Image emptyImage;
        /// <summary>
        /// Static, so setting it through any cell changes the value seen by every cell of this
        /// type.
        /// </summary>
        private static Color progressBarColor;
        private SimpleLogger logger = new SimpleLogger();

        static DataGridViewProgressCell()
        {
            // A new 32bpp ARGB bitmap starts fully transparent, so the base painter shows only the
            // cell background.
            emptyImage = new Bitmap(1, 1, PixelFormat.Format32bppArgb);
        }

        public DataGridViewProgressCell()
        {
            try
            {
                // If setting the value type throws, the error is logged and the cell is still
                // created.
                this.ValueType = typeof(int);
            }
            catch (Exception exception)
            {
                this.logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
            }
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // The real value is ignored here; Paint reads the raw value instead.
            return emptyImage;
        }

        protected override void Paint(Graphics g, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            int level = 0;
            MainForm.AnimationCell cell = new MainForm.AnimationCell();
            if (value != null)
            {
                cell = value as MainForm.AnimationCell;
            }
            new SolidBrush(cellStyle.BackColor).Dispose();
            new SolidBrush(cellStyle.ForeColor).Dispose();
            // The base class draws background, border and selection; the error icon is masked out
            // of paintParts.
            base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ErrorIcon);
            if ((cell.Mode & MainForm.EqualizerMode.VpBar) == MainForm.EqualizerMode.VpBar)
            {
                float barWidth;
                // Multipliers up to 1 are a fraction of the width; larger ones count as percent.
                // With a width of 200, 0.5 gives 100, and 40 gives 2 * 40 = 80.
                if (cell.VpMultiplier <= 1.0)
                {
                    barWidth = ((float)cellBounds.Width) * cell.VpMultiplier;
                }
                else
                {
                    float unit = cellBounds.Width / 100f;
                    barWidth = cell.VpMultiplier * unit;
                }
                // The bar is capped at width minus 5, so with a width of 200 it reaches at most
                // 195 pixels and stays inside the cell after its 2-pixel offset.
                if (barWidth >= (cellBounds.Width - 5))
                {
                    barWidth = cellBounds.Width - 5;
                }
                using (SolidBrush barBrush = new SolidBrush(cell.VpBarColor))
                {
                    g.FillRectangle(barBrush, cellBounds.X + 2, cellBounds.Y + 2, Convert.ToInt32(barWidth), cellBounds.Height);
                }
            }
            if ((cell.Mode & MainForm.EqualizerMode.VpText) == MainForm.EqualizerMode.VpText)
            {
                Color vpTextColor = cell.VpTextColor;
                // Nothing is drawn when both counts are zero or negative.
                if ((cell.VolumeText > 0L) || (cell.TradeText > 0L))
                {
                    string text = string.Empty;
                    // Both counts positive gives "volume@trade", for example 500 and 12 give
                    // "500@12". Otherwise only the positive count is shown.
                    if (cell.TradeText > 0x0L)
                    {
                        if (cell.VolumeText > 0x0L)
                        {
                            text = cell.VolumeText + "@" + cell.TradeText;
                        }
                        else
                        {
                            text = cell.TradeText.ToString();
                        }
                    }
                    else
                    {
                        text = cell.VolumeText.ToString();
                    }
                    float x = cellBounds.X;
                    float y = cellBounds.Y;
                    float textWidth = TextRenderer.MeasureText(text, cellStyle.Font).Width;
                    float textHeight = TextRenderer.MeasureText(text, cellStyle.Font).Height;
                    // Center alignments put the middle of the text at one third of the cell width,
                    // not at one half. Any alignment not listed here keeps the top-left position
                    // set above.
                    switch (cellStyle.Alignment)
                    {
                        case DataGridViewContentAlignment.TopLeft:
                            x = cellBounds.X;
                            y = cellBounds.Y;
                            break;

                        case DataGridViewContentAlignment.TopCenter:
                            x = cellBounds.X + (cellBounds.Width / 3) - (textWidth / 2f);
                            y = cellBounds.Y;
                            break;

                        case DataGridViewContentAlignment.TopRight:
                            x = cellBounds.X + cellBounds.Width - textWidth;
                            y = cellBounds.Y;
                            break;

                        case DataGridViewContentAlignment.MiddleLeft:
                            x = cellBounds.X;
                            y = cellBounds.Y + (cellBounds.Height / 2) - (textHeight / 2f);
                            break;

                        case DataGridViewContentAlignment.MiddleCenter:
                            x = cellBounds.X + (cellBounds.Width / 3) - (textWidth / 2f);
                            y = cellBounds.Y + (cellBounds.Height / 2) - (textHeight / 2f);
                            break;

                        case DataGridViewContentAlignment.MiddleRight:
                            x = cellBounds.X + cellBounds.Width - textWidth;
                            y = cellBounds.Y + (cellBounds.Height / 2) - (textHeight / 2f);
                            break;

                        case DataGridViewContentAlignment.BottomCenter:
                            x = cellBounds.X + (cellBounds.Width / 3) - (textWidth / 2f);
                            y = (cellBounds.Y + cellBounds.Height) - textHeight;
                            break;

                        case DataGridViewContentAlignment.BottomLeft:
                            x = cellBounds.X;
                            y = (cellBounds.Y + cellBounds.Height) - textHeight;
                            break;

                        case DataGridViewContentAlignment.BottomRight:
                            x = cellBounds.X + cellBounds.Width - textWidth;
                            y = (cellBounds.Y + cellBounds.Height) - textHeight;
                            break;
                    }
                    using (SolidBrush textBrush = new SolidBrush(vpTextColor))
                    {
                        g.DrawString(text, cellStyle.Font, textBrush, x, y);
                    }
                }
            }
            if ((cell.Mode & MainForm.EqualizerMode.Equalizer) == MainForm.EqualizerMode.Equalizer)
            {
                level = Convert.ToInt32(cell.AnimationValue);
                Color animationBarColor = cell.AnimationBarColor;
                float ratio;
                // Levels above 100 count back down from 100 by level modulo 100. For example, 150
                // gives 0.5, 199 gives 0.01 and 200 gives 1.0.
                if (level <= 100)
                {
                    ratio = ((float)level) / 100f;
                }
                else
                {
                    ratio = ((float)(100 - (level % 100))) / 100f;
                }
                using (SolidBrush animationBrush = new SolidBrush(animationBarColor))
                {
                    // The bar uses 80% of ratio times the cell width, starts 4 pixels down and is
                    // 5 pixels shorter than the cell.
                    g.FillRectangle(animationBrush, cellBounds.X + 2, cellBounds.Y + 4, Convert.ToInt32(((double)(ratio * cellBounds.Width)) * 0.8), (int)((cellBounds.Height / 1) - 5));
                }
            }
        }

        public Color ProgressBarColor
        {
            get
            {
                return progressBarColor;
            }
            set
            {
                progressBarColor = value;
            }
        }
        public override object Clone()
        {
            // base.Clone does not carry over subclass state, so the bar color is copied onto the
            // new cell here.
            DataGridViewProgressCell clone = base.Clone() as DataGridViewProgressCell;
            if (clone != null)
            {
                clone.ProgressBarColor = this.ProgressBarColor;
            }
            return clone;
        }

        internal void ApplyBarColor(int rowIndex, Color color)
        {
            // This writes the shared static color, so it affects all cells, not just the cell at
            // rowIndex.
            this.ProgressBarColor = color;
        }
    }
}
