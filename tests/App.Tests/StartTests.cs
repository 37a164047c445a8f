using System.Drawing;
using System.IO;
using System.Windows.Forms;
using App.Licensing;
using Xunit;

namespace App.Tests
{
    public class StartTests
    {
        [Fact]
        public void ImageArgumentOpensInEditorTitledByFileName()
        {
            string path = Path.Combine(Path.GetTempPath(), "picture.png");
            using (Bitmap bitmap = new Bitmap(30, 20))
                bitmap.Save(path);
            using (MainForm main = new MainForm())
            {
                Assert.True(main.OpenDocument(Path.GetFullPath(path)));
                ImageEditorForm editor = Assert.IsType<ImageEditorForm>(Assert.Single(main.MdiChildren));
                Assert.Equal("picture.png", editor.Text);
                Assert.Equal(new Size(30, 20), editor.Picture.Size);
            }
        }

        [Fact]
        public void DroppedFilesOpenAndOnlyFileDropsAreAccepted()
        {
            string path = Path.Combine(Path.GetTempPath(), "dropped.png");
            using (Bitmap bitmap = new Bitmap(8, 8))
                bitmap.Save(path);
            using (MainForm main = new MainForm())
            {
                DragEventArgs text = new DragEventArgs(new DataObject(DataFormats.Text, "x"), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                main.ValidateDrop(main, text);
                Assert.Equal(DragDropEffects.None, text.Effect);
                DragEventArgs files = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                main.ValidateDrop(main, files);
                Assert.Equal(DragDropEffects.Copy, files.Effect);
                main.OpenDroppedFiles(main, files);
                Assert.Equal("dropped.png", Assert.Single(main.MdiChildren).Text);
                Assert.Equal(path, PrintScreen.Properties.Settings.Default.RecentFiles[0]);
            }
        }

        [Fact]
        public void SplashCheckBoxTurnsShowSplashOff()
        {
            PrintScreen.Properties.Settings.Default.ShowSplash = true;
            using (SplashForm splash = new SplashForm())
            {
                ((CheckBox)splash.Controls["checkBox1"]).Checked = true;
                Assert.False(PrintScreen.Properties.Settings.Default.ShowSplash);
            }
        }
    }
}
