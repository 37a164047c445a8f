/*
 * Lists the sixteen GDI binary raster mix modes, 1 to 16. R2_LAST shares 16 with R2_WHITE, so
 * Enum.ToString of 16 may print either name.
 */
using System.ComponentModel.Design;
using System.Xml.Serialization;

namespace App.Events
{
    public enum RasterOperation
    {
        R2_BLACK = 1,
        R2_NOTMERGEPEN = 2,
        R2_MASKNOTPEN = 3,
        R2_NOTCOPYPEN = 4,
        R2_MASKPENNOT = 5,
        R2_NOT = 6,
        R2_XORPEN = 7,
        R2_NOTMASKPEN = 8,
        R2_MASKPEN = 9,
        R2_NOTXORPEN = 10,
        R2_NOP = 11,
        R2_MERGENOTPEN = 12,
        R2_COPYPEN = 13,
        R2_MERGEPENNOT = 14,
        R2_MERGEPEN = 15,
        R2_WHITE = 16,
        R2_LAST = 16
    }
}
