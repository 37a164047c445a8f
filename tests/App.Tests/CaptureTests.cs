/*
 * Checks screen capture against a window of one known colour. ShowForm places a borderless form at
 * fixed screen bounds and pumps messages so that it is painted. A region and the whole window are
 * then captured through an AppContext built on a CaptureService, and the results are compared by
 * size and by sample pixels. The last test drives the main form's non-public new-capture handler
 * through reflection and inspects the MDI children and flags that follow.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Licensing;
using Xunit;
using AppContext = App.Licensing.AppContext;

namespace App.Tests
{
    public class CaptureTests
    {
        private static readonly Color Known = Color.FromArgb(200, 40, 90);

        private static Form ShowForm()
        {
            Form form = new Form();
            form.FormBorderStyle = FormBorderStyle.None;
            form.StartPosition = FormStartPosition.Manual;
            // With a Manual start position these bounds are screen coordinates, so the form covers
            // x 100 to 259 and y 120 to 209.
            form.Bounds = new Rectangle(100, 120, 160, 90);
            form.BackColor = Known;
            form.Show();
            // Twenty rounds of DoEvents with 20 ms pauses pump about 400 ms of messages so that
            // the form is shown and painted before any pixel is read.
            for (int i = 0; i < 20; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return form;
        }

        [Fact]
        public void CaptureRegionReturnsThatRectangleOfTheScreen()
        {
            AppContext context = new AppContext(new CaptureService());
            using (Form form = ShowForm())
            using (Graphics g = form.CreateGraphics())
            using (Bitmap bitmap = context.CaptureRegion(new Rectangle(110, 130, 50, 30), g))
            {
                Assert.Equal(new Size(50, 30), bitmap.Size);
                // Colours are compared through ToArgb because Color equality also compares the
                // colour's name, which a pixel read back would not carry.
                Assert.Equal(Known.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                Assert.Equal(Known.ToArgb(), bitmap.GetPixel(49, 29).ToArgb());
            }
        }

        [Fact]
        public void CaptureWindowReturnsTheWindowAsShown()
        {
            AppContext context = new AppContext(new CaptureService());
            using (Form form = ShowForm())
            using (Bitmap bitmap = context.CaptureWindow(form.Handle))
            {
                Assert.Equal(form.Size, bitmap.Size);
                // Point 80,45 is the centre of the 160x90 form.
                Assert.Equal(Known.ToArgb(), bitmap.GetPixel(80, 45).ToArgb());
            }
        }

        [Fact]
        public void NewCaptureOpensAnEmptyEditorHoldingTheMouseInsteadOfTheImageManager()
        {
            using (MainForm main = new MainForm())
            {
                main.Show();
                main.ToggleImageManager(null, null);
                // The handler is non-public, so it is reached through reflection and called with a
                // null sender and EventArgs.Empty.
                typeof(MainForm).GetMethod("OnNewCaptureClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(main, new object[] { null, EventArgs.Empty });
                // DoEvents runs the messages the handler posted before the MDI children are
                // checked.
                Application.DoEvents();
                ImageEditorForm editor = Assert.Single(main.MdiChildren.OfType<ImageEditorForm>());
                Assert.Null(editor.Picture);
                Assert.True(editor.Capture);
                Assert.True(main.IsMinimizing);
                Assert.True(main.ChildWasOpen);
                Assert.Empty(main.MdiChildren.OfType<ThumbnailForm>());
            }
        }
    }
}
