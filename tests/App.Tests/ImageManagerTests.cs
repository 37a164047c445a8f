/*
 * Drives the picture manager (ThumbnailForm) through MainForm. Each test shows the main form,
 * opens temporary PNGs as editors and toggles the manager in as an MDI child. It then reads
 * private manager state by reflection through Field: selectedCells, pictList, _cellSize and menu
 * items. This lets a test select cells by index and fire a menu command without any mouse input.
 * The assertions check pictList, whose index n must match MdiChildren[n], or which MDI children
 * are left.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Licensing;
using Xunit;

namespace App.Tests
{
    public class ImageManagerTests
    {
        /// <summary>
        /// Writes a 40×30 PNG filled with one colour under a fresh GUID name in the temp folder and
        /// returns its path. The unequal sides let the rotate test see width and height swap.
        /// </summary>
        private static string SavePicture(Color color)
        {
            string path = Path.Combine(Path.GetTempPath(), "manager-" + Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap bitmap = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                bitmap.Save(path);
            }
            return path;
        }

        [Fact]
        public void ToggleOpensAndClosesTheManagerAmongTheMdiChildren()
        {
            // Toggling twice must open and then remove the manager, so the ThumbnailForm count
            // goes from one to zero.
            using (MainForm main = new MainForm())
            {
                main.Show();
                main.ToggleImageManager(null, EventArgs.Empty);
                Assert.Single(main.MdiChildren.OfType<ThumbnailForm>());
                main.ToggleImageManager(null, EventArgs.Empty);
                Assert.Empty(main.MdiChildren.OfType<ThumbnailForm>());
            }
        }

        /// <summary>
        /// Reads a private instance field by name. If the name is wrong, GetField returns null and
        /// the test fails with a NullReferenceException, not an assertion.
        /// </summary>
        private static object Field(ThumbnailForm manager, string name)
        {
            return typeof(ThumbnailForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager);
        }

        [Fact]
        public void Rotate90ShowsTheTurnedPictureInItsCell()
        {
            using (MainForm main = new MainForm())
            {
                main.Show();
                main.OpenDocument(SavePicture(Color.Red));
                main.ToggleImageManager(null, EventArgs.Empty);
                // Single also fails if the toggle opened no manager or more than one.
                ThumbnailForm manager = main.MdiChildren.OfType<ThumbnailForm>().Single();
                ((ArrayList)Field(manager, "selectedCells")).Add(0);
                ((ToolStripMenuItem)Field(manager, "rotate90ToolStripMenuItem")).PerformClick();
                // Cell 0 holds the only picture opened, so a quarter turn of the 40×30 picture
                // must leave a 30×40 image there.
                Assert.Equal(new Size(30, 40), ((Image)((IList)Field(manager, "pictList"))[0]).Size);
            }
        }

        /// <summary>16 Colors reduces the selected picture to 16 colours, not to 16-bit colour.</summary>
        [Fact]
        public void Color16LeavesAtMost16ColorsInTheCell()
        {
            // Uses the shared gradient rather than a one-colour fill, which would already have
            // fewer than 16 colours and prove nothing.
            string path = Path.Combine(Path.GetTempPath(), "manager-" + Guid.NewGuid().ToString("N") + ".png");
            using (Bitmap bitmap = EditorTests.Gradient(64, 64))
                bitmap.Save(path);
            using (MainForm main = new MainForm())
            {
                main.Show();
                main.OpenDocument(path);
                main.ToggleImageManager(null, EventArgs.Empty);
                ThumbnailForm manager = main.MdiChildren.OfType<ThumbnailForm>().Single();
                ((ArrayList)Field(manager, "selectedCells")).Add(0);
                ((ToolStripMenuItem)Field(manager, "color16ToolStripMenuItem")).PerformClick();
                // The lower bound of 2 rules out a picture flattened to a single colour.
                Assert.InRange(EditorTests.CountColors((Image)((IList)Field(manager, "pictList"))[0]), 2, 16);
            }
        }

        /// <summary>A double-click past the last picture's cell opens no editor and keeps the manager.</summary>
        [Fact]
        public void DoubleClickPastTheCellsLeavesTheManagerOpen()
        {
            using (MainForm main = new MainForm())
            {
                main.Show();
                // Three pictures give cells 0, 1 and 2.
                for (int i = 0; i < 3; i++)
                    main.OpenDocument(SavePicture(Color.Red));
                main.ToggleImageManager(null, EventArgs.Empty);
                ThumbnailForm manager = main.MdiChildren.OfType<ThumbnailForm>().Single();
                // The manager is painted before _cellSize is read.
                manager.Refresh();
                Size cell = (Size)Field(manager, "_cellSize");
                // Moves the cursor to x = 2 × cell width, y = 1 in the manager's client
                // coordinates, the spot the double-click is meant to land on.
                Cursor.Position = manager.PointToScreen(new Point(cell.Width * 2, 1));
                // OnDoubleClick is protected, so it is invoked by reflection to raise the
                // double-click as the mouse would.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { EventArgs.Empty });
                // The manager is still an MDI child, so the double-click did not replace it with
                // an editor.
                Assert.Contains(manager, main.MdiChildren);
            }
        }

        /// <summary>Ctrl-clicks select cells in any order; Close Selected closes just those.</summary>
        [Fact]
        public void CloseSelectedClosesTheSelectedEditorsInAnyOrder()
        {
            using (MainForm main = new MainForm())
            {
                main.Show();
                // Three colours give three separately saved files, so the editor that survives can
                // be identified by its path.
                string[] paths = { SavePicture(Color.Red), SavePicture(Color.Green), SavePicture(Color.Blue) };
                foreach (string path in paths)
                    main.OpenDocument(path);
                main.ToggleImageManager(null, EventArgs.Empty);
                ThumbnailForm manager = main.MdiChildren.OfType<ThumbnailForm>().Single();
                ((ArrayList)Field(manager, "selectedCells")).AddRange(new[] { 2, 0 });
                ((ToolStripMenuItem)Field(manager, "contextMenuClose")).PerformClick();
                // Lets pending window messages run before the remaining children are counted.
                Application.DoEvents();
                ImageEditorForm left = Assert.Single(main.MdiChildren.OfType<ImageEditorForm>());
                // Cells 2 and 0 were selected, so only the editor at index 1, the green picture,
                // should remain.
                Assert.Equal(paths[1], left.FilePath);
            }
        }

        /// <summary>The manager's cell n stands for MdiChildren[n], so the new picture must be there.</summary>
        [Fact]
        public void PictureOpenedWhileOpenJoinsTheGridAtItsChildIndex()
        {
            using (MainForm main = new MainForm())
            {
                main.Show();
                Assert.True(main.OpenDocument(SavePicture(Color.Red)));
                main.ToggleImageManager(null, EventArgs.Empty);
                // Opened after the manager exists, so the manager has to take up this picture
                // while it is open.
                Assert.True(main.OpenDocument(SavePicture(Color.Blue)));

                ThumbnailForm manager = main.MdiChildren.OfType<ThumbnailForm>().Single();
                IList pictures = (IList)Field(manager, "pictList");
                Assert.Equal(2, pictures.Count);
                // Assert.Same compares identity, so each cell must hold the very image of the
                // editor at that child index. Only two pictures exist, so the manager, itself an
                // MDI child, must sit after them; a non-editor child would give null and fail.
                for (int cell = 0; cell < pictures.Count; cell++)
                    Assert.Same(pictures[cell], (main.MdiChildren[cell] as ImageEditorForm)?.Picture);
            }
        }
    }
}
