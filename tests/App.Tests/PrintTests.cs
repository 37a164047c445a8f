/*
 * Prints TiledPrintDocument through a PreviewPrintController and inspects the rendered page
 * bitmaps pixel by pixel. Margins gives the printable rectangle from the default paper size and
 * margins. Preview creates a red picture of the chosen size, sets fit-to-page and the image,
 * prints, and returns one bitmap per page. Recorder logs PrintedPart after each page, so the
 * tiling test can check the order and coverage of the tiles.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using App.Licensing;
using Xunit;

namespace App.Tests
{
    public class PrintTests
    {
        private class Recorder : TiledPrintDocument
        {
            /// <summary>
            /// Grows by one rectangle per printed page, in page order.
            /// </summary>
            public List<Rectangle> Parts = new List<Rectangle>();

            protected override void OnPrintPage(PrintPageEventArgs e)
            {
                // The base call runs first, so PrintedPart already describes the part drawn on
                // this page.
                base.OnPrintPage(e);
                Parts.Add(PrintedPart);
            }
        }

        // The default page is portrait. (Mono's PageSettings.Bounds already leaves out the margins.)
        private static Rectangle Margins(PrintDocument document)
        {
            PageSettings page = document.DefaultPageSettings;
            return new Rectangle(page.Margins.Left, page.Margins.Top,
                page.PaperSize.Width - page.Margins.Left - page.Margins.Right,
                page.PaperSize.Height - page.Margins.Top - page.Margins.Bottom);
        }

        private static Bitmap[] Preview(TiledPrintDocument document, bool fit, int width, int height)
        {
            // Red against the white preview page lets each pixel tell printed area from blank.
            Bitmap picture = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(picture)) g.Clear(Color.Red);
            document.SetFitToPage(fit);
            document.SetImage(picture);
            PreviewPrintController controller = new PreviewPrintController();
            document.PrintController = controller;
            document.Print();
            // Returns one bitmap per previewed page, so the array length is the page count.
            return System.Array.ConvertAll(controller.GetPreviewPageInfo(), info => (Bitmap)info.Image);
        }

        [Fact]
        public void FitToPageShrinksAWidePictureOntoOnePageKeepingProportions()
        {
            TiledPrintDocument document = new TiledPrintDocument();
            Rectangle m = Margins(document);
            // A picture 2·W wide and H/2 high, where W and H are the printable size, must shrink
            // by half to W × H/4. That leaves red just inside the right margin and white below a
            // quarter of the height.
            Bitmap page = Assert.Single(Preview(document, true, 2 * m.Width, m.Height / 2));
            Assert.Equal(Color.Red.ToArgb(), page.GetPixel(m.Right - 3, m.Top + 3).ToArgb());
            Assert.Equal(Color.White.ToArgb(), page.GetPixel(m.Right + 3, m.Top + 3).ToArgb());
            Assert.Equal(Color.White.ToArgb(), page.GetPixel(m.Left + 3, m.Top + m.Height / 4 + 3).ToArgb());
        }

        [Fact]
        public void FitToPageDoesNotEnlargeASmallPicture()
        {
            TiledPrintDocument document = new TiledPrintDocument();
            Rectangle m = Margins(document);
            // 200×150 fits inside the margins, so it keeps its size. Red at (197, 147) from the
            // margin corner and white at x = 203 show it was not enlarged.
            Bitmap page = Assert.Single(Preview(document, true, 200, 150));
            Assert.Equal(Color.Red.ToArgb(), page.GetPixel(m.Left + 197, m.Top + 147).ToArgb());
            Assert.Equal(Color.White.ToArgb(), page.GetPixel(m.Left + 203, m.Top + 3).ToArgb());
        }

        [Fact]
        public void LandscapePreviewTurnsThePageOntoMonosPortraitImage()
        {
            TiledPrintDocument document = new TiledPrintDocument();
            document.DefaultPageSettings.Landscape = true;
            PaperSize paper = document.DefaultPageSettings.PaperSize;
            var margins = document.DefaultPageSettings.Margins;
            // The picture is exactly as wide as the landscape printable width, the paper height
            // less the left and right margins, and 100 pixels high.
            Bitmap page = Assert.Single(Preview(document, false, paper.Height - margins.Left - margins.Right, 100));
            // The preview image keeps the portrait paper width, so the landscape content must be
            // drawn rotated onto it.
            Assert.Equal(paper.Width, page.Width);
            // The picture's left end, turned a quarter to the left, sits at the bottom of the image.
            Assert.Equal(Color.Red.ToArgb(), page.GetPixel(margins.Top + 3, paper.Height - margins.Left - 3).ToArgb());
        }

        [Fact]
        public void ActualSizeTilesCoverThePictureOnceLeftToRightThenDown()
        {
            Recorder document = new Recorder();
            Rectangle m = Margins(document);
            // One pixel beyond two page widths and one page height needs 3 columns and 2 rows, so
            // 6 pages.
            Size size = new Size(2 * m.Width + 1, m.Height + 1);
            Assert.Equal(6, Preview(document, false, size.Width, size.Height).Length);
            // Tile X origins repeat per row, so tiles run left to right, then down.
            Assert.Equal(new[] { 0, m.Width, 2 * m.Width, 0, m.Width, 2 * m.Width }, document.Parts.ConvertAll(p => p.X).ToArray());
            Assert.Equal(new[] { 0, 0, 0, m.Height, m.Height, m.Height }, document.Parts.ConvertAll(p => p.Y).ToArray());
            int area = 0;
            foreach (Rectangle part in document.Parts)
            {
                Assert.True(new Rectangle(Point.Empty, size).Contains(part));
                // Each part intersects only itself, so no tiles overlap. Together with the area
                // sum equalling the picture area, this proves every pixel is printed exactly once.
                Assert.Single(document.Parts, other => other.IntersectsWith(part));
                area += part.Width * part.Height;
            }
            Assert.Equal(size.Width * size.Height, area);
        }

        [Fact]
        public void PrintAfterAPreviewGoesToThePrinterAgain()
        {
            TiledPrintDocument document = new TiledPrintDocument();
            // Keeps the document's own controller to compare against after the preview.
            PrintController printer = document.PrintController;
            document.SetImage(new Bitmap(20, 10));
            using (Form form = new Form())
            {
                // Rendering in a PrintPreviewControl installs a preview controller on the
                // document.
                PrintPreviewControl preview = new PrintPreviewControl { Document = document, Dock = DockStyle.Fill };
                form.Controls.Add(preview);
                form.Show();
                preview.Refresh();
            }
            Assert.NotSame(printer, document.PrintController);
            // Setting a new image must bring back the original printer controller, so a later
            // Print is not captured by the preview.
            document.SetImage(new Bitmap(20, 10));
            Assert.Same(printer, document.PrintController);
        }
    }
}
