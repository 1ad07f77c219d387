/*
 * Color converter that reports no standard values, so editors offer no predefined color list.
 */
using System.ComponentModel;
using System.Drawing;

namespace DorvoLor.Lib
{
    class NoStandardValuesColorConverter : ColorConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
