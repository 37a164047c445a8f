/*
 * Builds a temporary Send To folder with a Backup subfolder and a notes.txt file and points
 * SENDTO_DIR at it for each test. The tests read the drop-down SendToMenuItem builds from that
 * folder and click entries with handlers that add files through SendToClickEventArgs. They also
 * toggle item bitmaps and swap the item into a menu strip and back. xUnit creates a fresh instance
 * per test, so every test gets its own folder, which Dispose deletes after clearing the variable.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrintScreen;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// SendToMenuItem over a temporary Send To folder (SENDTO_DIR) holding a folder Backup and a
    /// plain file notes.txt.
    /// </summary>
    public class SendToTests : IDisposable
    {
        /// <summary>
        /// A GUID name keeps each test's folder apart from other runs.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "sendto-" + Guid.NewGuid().ToString("N"));
        private readonly string backup;

        public SendToTests()
        {
            backup = Path.Combine(dir, "SendTo", "Backup");
            Directory.CreateDirectory(backup);
            File.WriteAllText(Path.Combine(dir, "SendTo", "notes.txt"), "");
            // Set after the folder exists; every SendToMenuItem is constructed inside a test, so
            // it reads this value.
            Environment.SetEnvironmentVariable("SENDTO_DIR", Path.Combine(dir, "SendTo"));
        }

        public void Dispose()
        {
            // Passing null removes the variable from the process, so later tests do not point at a
            // deleted folder.
            Environment.SetEnvironmentVariable("SENDTO_DIR", null);
            Directory.Delete(dir, true);
        }

        private static ToolStripItem Entry(SendToMenuItem menu, string text)
        {
            // Single throws when no entry or more than one entry has the text.
            return menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == text);
        }

        [Fact]
        public void ListsTheSendToFolderEntries()
        {
            using (SendToMenuItem menu = new SendToMenuItem())
            {
                // Expects the folder before the file and an image on every entry.
                Assert.Equal(new[] { "Backup", "notes.txt" }, menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.All(menu.DropDownItems.Cast<ToolStripItem>(), i => Assert.NotNull(i.Image));
            }
        }

        [Fact]
        public void ClickDeliversTheAddedFileToAFolderEntry()
        {
            string picture = Path.Combine(dir, "picture.png");
            File.WriteAllText(picture, "picture");
            using (SendToMenuItem menu = new SendToMenuItem())
            {
                // The click handler hands the file to the clicked entry through the event args.
                menu.Click += (s, e) => ((SendToClickEventArgs)e).AddFileName(picture);
                Entry(menu, "Backup").PerformClick();
            }
            // Matching content shows the file was copied into Backup under its own name.
            Assert.Equal("picture", File.ReadAllText(Path.Combine(backup, "picture.png")));
        }

        [Fact]
        public void ClickWithNoFileDeliversNothing()
        {
            bool raised = false;
            using (SendToMenuItem menu = new SendToMenuItem())
            {
                // Records whether the click raised SendToClickEventArgs, even with no file added.
                menu.Click += (s, e) => raised = e is SendToClickEventArgs;
                Entry(menu, "Backup").PerformClick();
            }
            Assert.True(raised);
            // No file was added, so Backup stays empty.
            Assert.Empty(Directory.GetFileSystemEntries(backup));
        }

        [Fact]
        public void EntriesShowTheirBitmapsOnlyWhileEnabled()
        {
            using (SendToMenuItem menu = new SendToMenuItem())
            {
                menu.EnableBitmap = false;
                Assert.Null(Entry(menu, "Backup").Image);
                menu.EnableBitmap = true;
                Assert.NotNull(Entry(menu, "Backup").Image);
            }
        }

        [Fact]
        public void ReplaceThenRestoreLeaveTheMenuAsItWas()
        {
            using (MenuStrip strip = new MenuStrip())
            using (SendToMenuItem menu = new SendToMenuItem())
            {
                ToolStripMenuItem file = new ToolStripMenuItem("File");
                // Name, MergeAction and MergeIndex are set so the test can see Replace carry them
                // over to the SendToMenuItem.
                ToolStripMenuItem sendTo = new ToolStripMenuItem("Se&nd To") { Name = "sendTo", MergeAction = MergeAction.Insert, MergeIndex = 9 };
                file.DropDownItems.AddRange(new ToolStripItem[] { new ToolStripMenuItem("Open"), sendTo, new ToolStripMenuItem("Exit") });
                strip.Items.Add(file);
                // Snapshot of the original items, compared by reference after Restore.
                ToolStripItem[] before = file.DropDownItems.Cast<ToolStripItem>().ToArray();
                int clicks = 0;

                // Replace takes the strip, the item to stand in for and the click handler.
                menu.Replace(strip, sendTo, (s, e) => clicks++);
                Assert.Same(menu, file.DropDownItems[1]);
                Assert.Equal(3, file.DropDownItems.Count);
                Assert.Equal(new object[] { "Se&nd To", "sendTo", MergeAction.Insert, 9 }, new object[] { menu.Text, menu.Name, menu.MergeAction, menu.MergeIndex });
                menu.PerformClick();
                Assert.Equal(1, clicks);

                menu.Restore();
                Assert.Equal(before, file.DropDownItems.Cast<ToolStripItem>());
                menu.PerformClick();
                // Restore also detaches the handler, so the second click leaves the count at 1.
                Assert.Equal(1, clicks);
            }
        }
    }
}
