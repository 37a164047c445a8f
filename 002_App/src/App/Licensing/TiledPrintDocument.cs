/*
 * The print document all windows share: one picture, either shrunk to fit one page or printed at
 * actual size over as many pages as it needs.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace App.Licensing
{
    internal class TiledPrintDocument : PrintDocument
    {
        public void SetFitToPage(bool fit)
        {
            throw new NotImplementedException("issue 5");
        }

        public void SetImage(Image image)
        {
            throw new NotImplementedException("issue 5");
        }
    }
}
