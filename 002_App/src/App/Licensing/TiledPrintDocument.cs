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
        private bool mFitToPage;
        private Image mImage;
        private int mPage;
        private readonly PrintController mPrintController;

        /// <summary>The part of the picture, in pixels, that the last printed page holds.</summary>
        internal Rectangle PrintedPart { get; private set; }

        public TiledPrintDocument()
        {
            mPrintController = PrintController;
        }

        public void SetFitToPage(bool fit)
        {
            mFitToPage = fit;
        }

        /// <summary>
        /// Every print and preview sets the picture first. Mono's print preview leaves its own
        /// controller on the document it shows, so the document goes back to the controller it
        /// started with here; a preview sets its controller again after this.
        /// </summary>
        public void SetImage(Image image)
        {
            mImage = image;
            PrintController = mPrintController;
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            mPage = 0;
            base.OnBeginPrint(e);
        }

        /// <summary>
        /// At actual size one pixel of the picture takes one page unit (a hundredth of an inch);
        /// the picture's own resolution is not used, as Mono often reports it as 0. Fit to page
        /// shrinks the whole picture into the margins, keeping its proportions and never enlarging
        /// it. Otherwise the margins cut the picture into tiles, taken left to right then top to
        /// bottom, one tile a page.
        /// </summary>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            // Mono's preview draws each page on a portrait image even when the page is landscape
            // (its printer output is landscape), so there a landscape page is shown turned a
            // quarter to the left to keep all of it.
            if (PrintController.IsPreview && e.PageSettings.Landscape && e.PageBounds.Width < e.PageBounds.Height)
            {
                e.Graphics.TranslateTransform(0, e.PageBounds.Height);
                e.Graphics.RotateTransform(-90);
            }
            Rectangle margins = e.MarginBounds;
            Rectangle part;
            if (mFitToPage)
            {
                part = new Rectangle(0, 0, mImage.Width, mImage.Height);
                e.HasMorePages = false;
            }
            else
            {
                int tileWidth = Math.Max(1, margins.Width);
                int tileHeight = Math.Max(1, margins.Height);
                int columns = (mImage.Width + tileWidth - 1) / tileWidth;
                int rows = (mImage.Height + tileHeight - 1) / tileHeight;
                int x = mPage % columns * tileWidth;
                int y = mPage / columns * tileHeight;
                part = new Rectangle(x, y, Math.Min(tileWidth, mImage.Width - x), Math.Min(tileHeight, mImage.Height - y));
                mPage++;
                e.HasMorePages = mPage < columns * rows;
            }
            float scale = Math.Min(1, Math.Min((float)margins.Width / part.Width, (float)margins.Height / part.Height));
            // DrawImage with a source rectangle comes out enlarged (by 100/72) on Mono's printer
            // graphics, so the whole picture is drawn, moved and clipped to show only the part.
            e.Graphics.SetClip(new RectangleF(margins.X, margins.Y, part.Width * scale, part.Height * scale));
            e.Graphics.DrawImage(mImage, margins.X - part.X * scale, margins.Y - part.Y * scale, mImage.Width * scale, mImage.Height * scale);
            PrintedPart = part;
        }
    }
}
