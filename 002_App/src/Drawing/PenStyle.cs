/*
 * Defines pen style bits. The low four bits pick the line style, and the next bit groups pick end
 * cap, join and pen type; each group is isolated by its mask, and one value from each group is
 * combined with |.
 */
using System.Collections.Generic;

namespace Drawing
{
    public enum PenStyle
    {
        PS_SOLID = 0,
        PS_DASH = 1,
        PS_DOT = 2,
        PS_DASHDOT = 3,
        PS_DASHDOTDOT = 4,
        PS_NULL = 5,
        PS_INSIDEFRAME = 6,
        PS_USERSTYLE = 7,
        PS_ALTERNATE = 8,
        PS_STYLE_MASK = 0x0000000F,
        /// <summary>
        /// Round caps, round joins and cosmetic pens are 0, so they apply when no bit of their
        /// group is set; for example, PS_GEOMETRIC | PS_DASH | PS_ENDCAP_FLAT is 0x10201.
        /// </summary>
        PS_ENDCAP_ROUND = 0x00000000,
        PS_ENDCAP_SQUARE = 0x00000100,
        PS_ENDCAP_FLAT = 0x00000200,
        PS_ENDCAP_MASK = 0x00000F00,
        PS_JOIN_ROUND = 0x00000000,
        PS_JOIN_BEVEL = 0x00001000,
        PS_JOIN_MITER = 0x00002000,
        PS_JOIN_MASK = 0x0000F000,
        PS_COSMETIC = 0x00000000,
        PS_GEOMETRIC = 0x00010000,
        PS_TYPE_MASK = 0x000F0000 
    }
}

namespace Queue
{
    /// <summary>
    /// The GetStockObject numbers: 0 to 8 for the brushes and pens, 10 to 17 for the fonts and
    /// the palette; 9 is unused.
    /// </summary>
    public enum StockObject
    {
        WHITE_BRUSH = 0,
        GRAY_BRUSH = 2,
        LTGRAY_BRUSH = 1,
        DKGRAY_BRUSH = 3,
        BLACK_BRUSH = 4,
        NULL_BRUSH = 5,
        WHITE_PEN = 6,
        BLACK_PEN = 7,
        NULL_PEN = 8,
        OEM_FIXED_FONT = 10,
        ANSI_FIXED_FONT = 11,
        ANSI_VAR_FONT = 12,
        SYSTEM_FONT = 13,
        DEVICE_DEFAULT_FONT = 14,
        DEFAULT_PALETTE = 15,
        SYSTEM_FIXED_FONT = 16,
        DEFAULT_GUI_FONT = 17
    }
}
