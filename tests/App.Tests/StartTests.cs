/*
 * Checks the ways MainForm opens pictures: by path, by drag and drop, and from the recent-files
 * menu. It also checks how the resulting editor MDI children are arranged and driven through the
 * menus. SavePicture writes pictures to the temp folder under fixed names and OpenDocument opens
 * them. The tests then find menu items by exact text with Find and click them. One test confirms
 * that the splash form's check box clears ShowSplash.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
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
            string path = SavePicture("picture.png", 30, 20);
            using (MainForm main = new MainForm())
            {
                Assert.True(main.OpenDocument(Path.GetFullPath(path)));
                // IsType demands exactly ImageEditorForm, not a subclass.
                ImageEditorForm editor = Assert.IsType<ImageEditorForm>(Assert.Single(main.MdiChildren));
                // The title is the bare file name, not the full path.
                Assert.Equal("picture.png", editor.Text);
                Assert.Equal(new Size(30, 20), editor.Picture.Size);
            }
        }

        [Fact]
        public void DroppedFilesOpenAndOnlyFileDropsAreAccepted()
        {
            string path = SavePicture("dropped.png", 8, 8);
            using (MainForm main = new MainForm())
            {
                // A text-only drop must be refused, leaving the effect at None.
                DragEventArgs text = new DragEventArgs(new DataObject(DataFormats.Text, "x"), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                main.ValidateDrop(main, text);
                Assert.Equal(DragDropEffects.None, text.Effect);
                DragEventArgs files = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                main.ValidateDrop(main, files);
                // A file drop is accepted as Copy.
                Assert.Equal(DragDropEffects.Copy, files.Effect);
                main.OpenDroppedFiles(main, files);
                Assert.Equal("dropped.png", Assert.Single(main.MdiChildren).Text);
                // The dropped file goes to the front of RecentFiles.
                Assert.Equal(path, PrintScreen.Properties.Settings.Default.RecentFiles[0]);
            }
        }

        [Fact]
        public void RecentFilesMenuOpensTheChosenFile()
        {
            string path = SavePicture("recent.png", 8, 8);
            using (MainForm main = new MainForm())
            {
                // The file is added to the list first; UpdateRecentMenu then builds the submenu
                // from it.
                main.AddRecentFile(path);
                main.UpdateRecentMenu();
                ToolStripMenuItem recent = Find(((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems, "Recent Files");
                recent.DropDownItems[0].PerformClick();
                Assert.Equal("recent.png", Assert.Single(main.MdiChildren).Text);
            }
        }

        [Fact]
        public void WindowMenuTilesTheEditorsVertically()
        {
            string path = SavePicture("tile.png", 8, 8);
            using (MainForm main = new MainForm())
            {
                main.Show();
                main.OpenDocument(path);
                // Opening the same path twice gives two editors to tile.
                main.OpenDocument(path);
                // Lets pending window messages run before the layout is changed.
                Application.DoEvents();
                ToolStripMenuItem window = Find(main.MainMenuStrip.Items, "&Window");
                Find(window.DropDownItems, "Tile &Vertically").PerformClick();
                Form[] editors = main.MdiChildren;
                // Vertical tiling puts the editors side by side: same Top, different Left.
                Assert.Equal(editors[0].Top, editors[1].Top);
                Assert.NotEqual(editors[0].Left, editors[1].Left);
            }
        }

        /// <summary>
        /// Whichever editor is active, File holds one set of merged items and they act on that
        /// editor; so do the Image menu's shortcut keys.
        /// </summary>
        [Fact]
        public void MergedItemsAndShortcutsActOnTheActiveEditor()
        {
            string first = SavePicture("first.png", 30, 20), second = SavePicture("second.png", 30, 20);
            using (MainForm main = new MainForm())
            {
                main.Show();
                main.OpenDocument(first);
                main.OpenDocument(second);
                // The order 1, 0, 1 reactivates an editor already used, so merged items that pile
                // up on repeat activation would be caught.
                foreach (int active in new[] { 1, 0, 1 })
                {
                    ImageEditorForm editor = (ImageEditorForm)main.MdiChildren[active];
                    editor.Activate();
                    Application.DoEvents();
                    ToolStripItemCollection file = ((ToolStripMenuItem)main.MainMenuStrip.Items[0]).DropDownItems;
                    // Each merged item must appear exactly once and be Available.
                    foreach (string text in new[] { "&Save", "Save &As...", "&Print...", "Se&nd To", "Recent Files" })
                        Assert.Single(file.Cast<ToolStripItem>(), item => item.Text == text && item.Available);
                    // Both files are deleted first, so Save must recreate only the active editor's
                    // file.
                    File.Delete(first);
                    File.Delete(second);
                    Find(file, "&Save").PerformClick();
                    Assert.Equal(active == 0, File.Exists(first));
                    Assert.Equal(active == 1, File.Exists(second));
                }
                // Builds the key message for Alt+Z on editor 1's window handle.
                Message key = Message.Create(main.MdiChildren[1].Handle, 0x104, IntPtr.Zero, IntPtr.Zero);
                // ProcessCmdKey is protected, so it is invoked by reflection on editor 1.
                typeof(Control).GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(main.MdiChildren[1], new object[] { key, Keys.Alt | Keys.Z });
                // Only editor 1 turned from 30×20 to 20×30; editor 0's picture is unchanged.
                Assert.Equal(new Size(30, 20), ((ImageEditorForm)main.MdiChildren[0]).Picture.Size);
                Assert.Equal(new Size(20, 30), ((ImageEditorForm)main.MdiChildren[1]).Picture.Size);
            }
        }

        private static string SavePicture(string name, int width, int height)
        {
            // Fixed names in the temp folder, overwritten on each run.
            string path = Path.Combine(Path.GetTempPath(), name);
            using (Bitmap bitmap = new Bitmap(width, height))
                bitmap.Save(path);
            return path;
        }

        /// <summary>
        /// Returns the first Available item whose text matches exactly, including the ampersand.
        /// Otherwise it returns null, and the caller then fails with a NullReferenceException.
        /// </summary>
        private static ToolStripMenuItem Find(ToolStripItemCollection items, string text)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Text == text && item.Available)
                    return (ToolStripMenuItem)item;
            }
            return null;
        }

        [Fact]
        public void SplashCheckBoxTurnsShowSplashOff()
        {
            // Starts from true, so false afterwards can only have come from ticking the box.
            PrintScreen.Properties.Settings.Default.ShowSplash = true;
            using (SplashForm splash = new SplashForm())
            {
                ((CheckBox)splash.Controls["checkBox1"]).Checked = true;
                Assert.False(PrintScreen.Properties.Settings.Default.ShowSplash);
            }
        }
    }
}
