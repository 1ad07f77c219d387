#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

#endregion

namespace DorvoLor.Lib
{
    /// <summary>
    /// Drop-down colour picker for the Color properties of UserOptions in the options PropertyGrid.
    /// </summary>
    public class ColorPickerEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var editorService = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof (IWindowsFormsEditorService));
            if (editorService == null)
                return value;

            using (var picker = new ColorPicker(editorService, value is Color ? (Color)value : Color.Empty))
            {
                editorService.DropDownControl(picker);
                return picker.Picked ? picker.Color : value;
            }
        }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override void PaintValue(PaintValueEventArgs e)
        {
            if (!(e.Value is Color))
                return;

            using (var brush = new SolidBrush((Color)e.Value))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
        }

        /// <summary>
        /// Palette of swatches; a click picks the colour and closes the drop-down, "More colors..." opens the ColorDialog.
        /// </summary>
        private class ColorPicker : Control
        {
            private const int Columns = 8;
            private const int Cell = 20;
            private const int MoreHeight = 22;

            private static readonly Color[] Palette =
                {
                    Color.White, Color.Silver, Color.Gray, Color.DimGray, Color.Black, Color.Red, Color.DarkRed, Color.Maroon,
                    Color.Orange, Color.DarkOrange, Color.Gold, Color.Yellow, Color.Khaki, Color.Olive, Color.Lime, Color.LimeGreen,
                    Color.Green, Color.DarkGreen, Color.Teal, Color.Cyan, Color.DeepSkyBlue, Color.DodgerBlue, Color.Blue, Color.MediumBlue,
                    Color.Navy, Color.DarkBlue, Color.SlateBlue, Color.Purple, Color.Magenta, Color.HotPink, Color.Pink, Color.Brown,
                    Color.LightGray, Color.WhiteSmoke, Color.LightYellow, Color.LightGreen, Color.LightCyan, Color.LightBlue, Color.Lavender, Color.MistyRose
                };

            private readonly IWindowsFormsEditorService editorService;

            public ColorPicker(IWindowsFormsEditorService editorService, Color color)
            {
                this.editorService = editorService;
                Color = color;
                DoubleBuffered = true;
                Size = new Size(Columns * Cell + 1, (Palette.Length + Columns - 1) / Columns * Cell + MoreHeight);
            }

            public Color Color { get; private set; }

            public bool Picked { get; private set; }

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                for (var i = 0; i < Palette.Length; i++)
                {
                    var cell = new Rectangle(i % Columns * Cell, i / Columns * Cell, Cell, Cell);
                    using (var brush = new SolidBrush(Palette[i]))
                    {
                        e.Graphics.FillRectangle(brush, cell.X + 2, cell.Y + 2, Cell - 4, Cell - 4);
                    }
                    e.Graphics.DrawRectangle(Palette[i].ToArgb() == Color.ToArgb() ? Pens.Black : SystemPens.ControlDark, cell.X + 1, cell.Y + 1, Cell - 3, Cell - 3);
                }
                TextRenderer.DrawText(e.Graphics, "More colors...", Font, new Rectangle(0, Height - MoreHeight, Width, MoreHeight), ForeColor);
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                var index = e.Y / Cell * Columns + e.X / Cell;
                if (e.Y < Height - MoreHeight && e.X < Columns * Cell && index < Palette.Length)
                {
                    Pick(Palette[index]);
                    return;
                }

                if (e.Y >= Height - MoreHeight)
                {
                    using (var dialog = new ColorDialog { Color = Color, FullOpen = true })
                    {
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            Pick(dialog.Color);
                        }
                    }
                }
            }

            private void Pick(Color color)
            {
                Color = color;
                Picked = true;
                editorService.CloseDropDown();
            }
        }
    }
}
