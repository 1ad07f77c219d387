/*
 * Defines a grid column whose cells must be DataGridViewProgressCell instances and exposes a bar
 * colour stored on that cell template. Setting the colour updates the template, pushes the value
 * to each existing cell in the column and repaints it. Reading the colour throws when no template
 * is set.
 */
using DorvoLor.Logger.Logging;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DorvoLor.Lib
{
    public class DataGridViewProgressColumn : DataGridViewImageColumn
    {
        public static Color _ProgressBarColor;
        private static readonly SimpleLogger logger = new SimpleLogger();

        public DataGridViewProgressColumn()
        {
            this.CellTemplate = new DataGridViewProgressCell();
        }

        [Browsable(true)]
        public Color ProgressBarColor
        {
            get
            {
                // The getter throws when the template is null, unlike the setter, which logs the
                // same condition instead.
                if (this.GetProgressCellTemplate() == null)
                {
                    throw new InvalidOperationException("CellTemplate は有効ではありません。");
                }
                return this.GetProgressCellTemplate().ProgressBarColor;
            }
            set
            {
                // Every failure in this block, including the null-template exception below, is
                // caught and logged, so assigning the colour never throws to the caller.
                try
                {
                    if (this.GetProgressCellTemplate() == null)
                    {
                        throw new InvalidOperationException("CellTemplate は有効ではありません。");
                    }
                    this.GetProgressCellTemplate().ProgressBarColor = value;
                    if (this.DataGridView != null)
                    {
                        DataGridViewRowCollection rows = this.DataGridView.Rows;
                        int count = rows.Count;
                        for (int i = 0; i < count; i++)
                        {
                            // SharedRow can return a row shared by several indexes, so the real
                            // index i is passed to ApplyBarColor; cells of any other type are
                            // skipped.
                            if (rows.SharedRow(i).Cells[this.Index] is DataGridViewProgressCell cell)
                            {
                                cell.ApplyBarColor(i, value);
                            }
                        }
                        // Repaints only this column so the new colour appears on screen.
                        this.DataGridView.InvalidateColumn(this.Index);
                    }
                }
                catch (Exception exception)
                {
                    logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), exception);
                }
            }
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Null is let through; any other value must be a DataGridViewProgressCell or a
                // subclass of it.
                if ((value != null) && !typeof(DataGridViewProgressCell).IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException("CellTemplate は DataGridViewCell を派生したクラスのオブジェクトである必要があります。");
                }
                base.CellTemplate = value;
            }
        }

        private DataGridViewProgressCell GetProgressCellTemplate()
        {
            // The CellTemplate setter ensures this cast succeeds; it yields null when no template
            // is set.
            return (DataGridViewProgressCell)this.CellTemplate;
        }
    }
}
