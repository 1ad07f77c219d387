/*
 * Serializable choice of sound font: default, price squawk, custom or external.
 */
using System;

namespace DorvoLor.Lib
{
    [Serializable]
    public enum Soundfont
    {
        Default,
        PriceSquawk,
        Custom,
        External
    }
}
