/*
 * Tests the image editor form by driving its handlers directly, with no clicks or window messages
 * involved. A nested subclass exposes the protected shape list and a private view field, and
 * raises the protected mouse and key handlers. Gradient builds pictures with many distinct
 * colours, and CountColors counts the colours left after a conversion. The tests cover flips,
 * rotation, colour-depth conversions, grayscale, cropping by the frame handle, save and send-to,
 * and placing, selecting, dragging and deleting shapes, which happens inside a MainForm as MDI
 * parent.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using App.Licensing;
using Drawing;
using Layout;
using Xunit;

namespace App.Tests
{
    public class EditorTests
    {
        /// <summary>Raises the editor's mouse and key events the way the window does.</summary>
        private class Editor : ImageEditorForm
        {
            public ShapeCollection AllShapes { get { return Shapes; } }
            /// <summary>
            /// Press and Release report a left-button click count of 1, while Hover reports no
            /// button and so only moves the pointer. All coordinates are client coordinates.
            /// </summary>
            public void Press(int x, int y) { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
            public void Hover(int x, int y) { OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0)); }
            public void Release(int x, int y) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0)); }
            public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }
            /// <summary>
            /// This reads the private field imageView through reflection. If that field is renamed,
            /// GetField returns null and the GetValue call throws.
            /// </summary>
            public ImageView View { get { return (ImageView)typeof(ImageEditorForm).GetField("imageView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this); } }
        }

        private static Editor Open(Bitmap picture)
        {
            Editor editor = new Editor();
            editor.Picture = picture;
            return editor;
        }

        /// <summary>A picture of width x height with a different colour at every pixel.</summary>
        internal static Bitmap Gradient(int width, int height)
        {
            Bitmap b = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    b.SetPixel(x, y, Color.FromArgb(x * 4 % 256, y * 4 % 256, (x + y) * 2 % 256));
            return b;
        }

        internal static int CountColors(Image image)
        {
            // Copying into a new Bitmap lets GetPixel read whatever pixel format the conversion
            // produced.
            Bitmap b = new Bitmap(image);
            HashSet<int> colors = new HashSet<int>();
            for (int y = 0; y < b.Height; y++)
                for (int x = 0; x < b.Width; x++)
                    colors.Add(b.GetPixel(x, y).ToArgb());
            return colors.Count;
        }

        [Fact]
        public void FlipsMirrorTheDrawnPictureInPlace()
        {
            Bitmap b = new Bitmap(2, 2);
            b.SetPixel(0, 0, Color.Red);
            // Drawing b onto a separate bitmap only reads b, so the flips below still act on an
            // unchanged 2x2 picture.
            using (Graphics g = Graphics.FromImage(new Bitmap(4, 4)))
                g.DrawImage(b, 0, 0);
            Editor editor = Open(b);
            editor.OnFlipHorizontalClick(null, null);
            Assert.Same(b, editor.Picture);
            // In a 2-wide picture a horizontal flip moves red from 0,0 to 1,0, and the vertical
            // flip then moves it to 1,1.
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)editor.Picture).GetPixel(1, 0).ToArgb());
            editor.OnFlipVerticalClick(null, null);
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)editor.Picture).GetPixel(1, 1).ToArgb());
        }

        [Fact]
        public void Rotate90OfADrawnPictureSwapsItsSizeAndTheFrame()
        {
            Bitmap b = Gradient(30, 20);
            using (Graphics g = Graphics.FromImage(new Bitmap(40, 40)))
                g.DrawImage(b, 0, 0);
            Editor editor = Open(b);
            editor.OnRotate90Click(null, null);
            Assert.Equal(new Size(20, 30), editor.Picture.Size);
            // A 30x20 picture becomes 20x30, and the frame rectangle must follow.
            Assert.Equal(new Size(20, 30), editor.View.FrameRect.Size);
        }

        [Fact]
        public void MonochromeThroughConvertLeavesTwoColors()
        {
            Editor editor = Open(Gradient(32, 32));
            editor.OnMonochromeClick(null, null);
            Assert.True(CountColors(editor.Picture) <= 2);
        }

        [Fact]
        public void Color256ThroughConvertLeavesAtMost256Colors()
        {
            Editor editor = Open(Gradient(64, 64));
            editor.OnColor256Click(null, null);
            Assert.True(CountColors(editor.Picture) <= 256);
        }

        [Fact]
        public void Color16BitKeepsFiveSixFiveBitsOfEachColor()
        {
            Bitmap b = new Bitmap(1, 1);
            b.SetPixel(0, 0, Color.FromArgb(0x13, 0x57, 0x9B));
            Editor editor = Open(b);
            editor.OnColor16BitClick(null, null);
            Color c = ((Bitmap)editor.Picture).GetPixel(0, 0);
            // 0x13, 0x57 and 0x9B keep their top 5, 6 and 5 bits as 0x10, 0x54 and 0x98, because
            // the low bits are dropped, not rounded. The test passes either when the result is
            // stored as 565 or when these truncated values come back.
            Assert.True(editor.Picture.PixelFormat == PixelFormat.Format16bppRgb565
                || c == Color.FromArgb(0x10, 0x54, 0x98), c.ToString());
        }

        [Fact]
        public void Color24BitGivesA24BitPicture()
        {
            Editor editor = Open(new Bitmap(4, 4, PixelFormat.Format32bppArgb));
            editor.OnColor24BitClick(null, null);
            Assert.Equal(PixelFormat.Format24bppRgb, editor.Picture.PixelFormat);
        }

        [Fact]
        public void GrayscaleOfPureRedIsGray77()
        {
            Bitmap b = new Bitmap(1, 1);
            b.SetPixel(0, 0, Color.Red);
            Editor editor = Open(b);
            editor.OnGrayscaleClick(null, null);
            Color c = ((Bitmap)editor.Picture).GetPixel(0, 0);
            // Red's weight of about 0.299 gives 255 * 0.299 = 76.2, while a weight of 0.3 gives
            // 76.5, hence the range 76 to 77.
            Assert.InRange(c.R, 76, 77);
            Assert.True(c.R == c.G && c.G == c.B);
        }

        [Fact]
        public void ReleasingTheCornerHandleCropsToTheFrameOnlyWhenShrunk()
        {
            Editor editor = Open(Gradient(30, 20));
            // Clearing the flag first shows that a press which does not crop leaves the picture
            // clean.
            editor.SetDirtyState(false);
            Rectangle frame = editor.View.FrameRect;
            // A press on the bottom-right handle of an unchanged frame does not crop.
            editor.Press(frame.Right, frame.Bottom);
            Assert.Equal(new Size(30, 20), editor.Picture.Size);
            Assert.False(editor.IsDirty);

            // Assigning Width through View compiles only because FrameRect is a field and not a
            // property returning a copy, so these lines change the view's frame itself.
            editor.View.FrameRect.Width = 10;
            editor.View.FrameRect.Height = 8;
            // frame is a copy taken before the change, so its Left + 10 and Top + 8 give the new
            // bottom-right corner of the 10x8 frame.
            editor.Press(frame.Left + 10, frame.Top + 8);
            Assert.Equal(new Size(10, 8), editor.Picture.Size);
            Assert.True(editor.IsDirty);
            Assert.Contains("*", editor.Text);
        }

        [Fact]
        public void ACropOfAnIndexedPictureGivesTheFrameSize()
        {
            // Graphics.FromImage throws for indexed pixel formats, so this test checks that the
            // crop still yields the frame size for an 8bpp picture.
            Editor editor = Open(new Bitmap(30, 20, PixelFormat.Format8bppIndexed));
            editor.View.FrameRect.Width = 10;
            editor.View.FrameRect.Height = 8;
            editor.Press(editor.View.FrameRect.Right, editor.View.FrameRect.Bottom);
            Assert.Equal(new Size(10, 8), editor.Picture.Size);
        }

        /// <summary>Send To saves first, so the file handed over holds the flipped picture.</summary>
        [Fact]
        public void AFlipMarksThePictureDirtyAndSendToHandsOverTheFlippedFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "editor-flip-test.png");
            Bitmap b = new Bitmap(2, 1);
            b.SetPixel(0, 0, Color.Red);
            b.Save(path);
            Editor editor = new Editor();
            // Opening from a file gives the editor the path that Send To later hands over.
            editor.OpenFile(path);
            editor.OnFlipHorizontalClick(null, null);
            Assert.True(editor.IsDirty);
            Assert.Contains("*", editor.Text);

            PrintScreen.SendToClickEventArgs args = new PrintScreen.SendToClickEventArgs();
            editor.OnSendToClick(null, args);
            Assert.Equal(path, args.GetFileName(0));
            Assert.False(editor.IsDirty);
            // Reading the bytes into a MemoryStream keeps the file unlocked, so the File.Delete
            // below can succeed.
            using (Bitmap sent = new Bitmap(new MemoryStream(File.ReadAllBytes(path))))
                Assert.Equal(Color.Red.ToArgb(), sent.GetPixel(1, 0).ToArgb());
            File.Delete(path);
        }

        [Fact]
        public void EllipseToolPlacesAShapeToHighlightSelectDragDeselectAndDelete()
        {
            MainForm main = new MainForm();
            Editor editor = new Editor();
            editor.MdiParent = main;
            editor.Picture = Gradient(200, 150);
            editor.OnEllipseToolClick(null, null);
            editor.Press(30, 30);
            Shape shape = Assert.Single(editor.AllShapes);
            Assert.Equal(new Point(30, 30), shape.Location);

            // The point 70,55 is 40,25 past the shape's location, the same offset at which the
            // hit-test test finds an ellipse hit.
            editor.Hover(70, 55);
            Assert.True(shape.IsHighlighted);
            editor.Press(70, 55);
            Assert.True(shape.IsSelected);
            editor.Hover(80, 60);
            editor.Release(80, 60);
            // Dragging from 70,55 to 80,60 moves the shape by 10,5, so 30,30 becomes 40,35.
            Assert.Equal(new Point(40, 35), shape.Location);
            editor.Key(Keys.Escape);
            Assert.False(shape.IsSelected);
            // The list ends empty although Escape has already deselected the shape, so the test
            // relies on Delete removing it anyway.
            editor.Key(Keys.Delete);
            Assert.Empty(editor.AllShapes);
            main.Dispose();
        }

        [Fact]
        public void AShapeThatDoesNotFitTheWindowIsNotPlaced()
        {
            MainForm main = new MainForm();
            Editor editor = new Editor();
            editor.MdiParent = main;
            editor.Picture = Gradient(20, 20);
            editor.OnRectangleToolClick(null, null);
            // A press 10 pixels from the right edge leaves too little room for the shape, so none
            // is placed.
            editor.Press(editor.ClientSize.Width - 10, 10);
            Assert.Empty(editor.AllShapes);
            main.Dispose();
        }

        [Fact]
        public void AShapeInAScrolledEditorGoesWhereThePointerIsInThePicture()
        {
            MainForm main = new MainForm();
            Editor editor = new Editor();
            editor.MdiParent = main;
            editor.Picture = Gradient(600, 600);
            main.Show();
            // Both forms are shown so that setting the scroll position takes effect.
            editor.Show();
            editor.AutoScrollPosition = new Point(0, 300);
            // AutoScrollPosition reads back negative coordinates though it is set with positive
            // ones, hence the negation. The assertion below guards against a client area tall
            // enough that no scrolling happens.
            int scrolled = -editor.AutoScrollPosition.Y;
            Assert.True(scrolled > 0);
            editor.OnRectangleToolClick(null, null);
            editor.Press(20, 30);
            Shape shape = Assert.Single(editor.AllShapes);
            // Client point 20,30 maps to picture point 20,30 + scrolled.
            Assert.Equal(new Point(20, 30 + scrolled), shape.Location);
            // Point 40,50 lies 20,20 past the shape's location in client terms, which is inside
            // the shape.
            editor.Hover(40, 50);
            Assert.True(shape.IsHighlighted);
            main.Dispose();
        }

        [Fact]
        public void EllipseHitsInsideItsCurveRectangleInsideItsBounds()
        {
            Shape ellipse = new EllipseShape();
            Shape rectangle = new RectangleShape();
            Assert.True(ellipse.HitTest(new Point(40, 25)));
            // Point 2,2 lies inside the shapes' default bounds but outside the ellipse's curve.
            // Point 81,25 lies past the rectangle's right edge.
            Assert.False(ellipse.HitTest(new Point(2, 2)));
            Assert.True(rectangle.HitTest(new Point(2, 2)));
            Assert.False(rectangle.HitTest(new Point(81, 25)));
        }

        // Save writes to the editor's path.
        [Fact]
        public void SaveToAPathWritesAFileThatLoadsBackWithTheSameSize()
        {
            string path = Path.Combine(Path.GetTempPath(), "editor-save-test.png");
            Editor editor = Open(Gradient(30, 20));
            editor.FilePath = path;
            editor.OnSaveClick(null, null);
            // Image.FromFile keeps the file locked until the image is disposed, so the using block
            // must end before File.Delete.
            using (Image saved = Image.FromFile(path))
                Assert.Equal(new Size(30, 20), saved.Size);
            Assert.False(editor.IsDirty);
            File.Delete(path);
        }
    }
}
