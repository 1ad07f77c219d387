/*
 * Explicit values keep serialized numbers stable; Off is 0, the default.
 */
using System;

namespace DorvoLor.Lib
{
    [Serializable]
    public enum SquawkMode
    {
        Off = 0, //deafault
        InsideMarket = 1,
        Price = 2,
        Both = 3
    }
}
