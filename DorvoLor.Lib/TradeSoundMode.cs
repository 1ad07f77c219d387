/*
 * Serializable setting for how enabled volume modes combine into one trade sound volume; each
 * value carries a Description attribute readable through reflection.
 */
using System;
using System.ComponentModel;

namespace DorvoLor.Lib
{
    [Serializable]
    public enum TradeSoundMode
    {
        /// <summary>
        /// Values are implicit, so TimeAndSales is 0 and the default; Layered is 1, Any is 2.
        /// </summary>
        [Description("Time and Sales mode will, whene enabled, always effect trade sound volume. Other modes operate as per layered mode.")]
        TimeAndSales,
        /// <summary>
        /// Simple Minimum threshold logic.
        /// </summary>
        [Description("The minimum sound volume is used for trade sounds of all enabled volume modes. E.g. All enabled volume modes must be above maximum threshold for maximum volume trade sounds.")]
        Layered,
        /// <summary>
        /// Simple Maximum threshold logic
        /// </summary>
        [Description("The maximum  sound volume is for trade sounds of all enabled volume modes. E.g. Any volume mode can trigger maximum volume trade sounds.")]
        Any
    }
}
