/*
 * The MDI main window. Its menus are the ones the editors and the image manager merge into:
 * File and Tools match by text, and their items insert at their MergeIndex values, so New Capture
 * and Open hold places 0 and 1 of File. It opens pictures into editors, keeps the Recent Files
 * list, drives the drawing tools of the active editor and opens the Session Image-Manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace App.Licensing
{
    internal class MainForm : Form
    {
        private MenuStrip mainMenu = new MenuStrip();
        private ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
        private ToolStripMenuItem recentMenu = new ToolStripMenuItem("Recent Files");
        private ToolStripMenuItem toolsMenu = new ToolStripMenuItem("&Tools");
        private ToolStripMenuItem lineTool = new ToolStripMenuItem("&Line");
        private ToolStripMenuItem ellipseTool = new ToolStripMenuItem("&Ellipse");
        private ToolStripMenuItem rectangleTool = new ToolStripMenuItem("&Rectangle");
        private ToolStripMenuItem textTool = new ToolStripMenuItem("Te&xt");
        private ToolStripMenuItem imageManagerMenu = new ToolStripMenuItem("&Session Image-Manager");
        private ToolStripMenuItem windowMenu = new ToolStripMenuItem("&Window");
        private ThumbnailForm imageManager;

        /// <summary>Set while the main window is minimized for a capture.</summary>
        public bool IsMinimizing;
        /// <summary>Set when a capture closed the image manager, so that it opens again afterwards.</summary>
        public bool ChildWasOpen;

        public MainForm()
        {
            Program.Host = this;
            Text = Application.ProductName;
            IsMdiContainer = true;
            ClientSize = new Size(800, 600);
            AllowDrop = true;

            fileMenu.DropDownItems.AddRange(new ToolStripItem[] {
                // Mono's constructor that takes the keys drops them, so they are set as a property.
                new ToolStripMenuItem("&New Capture", null, OnNewCaptureClick) { ShortcutKeys = Keys.Control | Keys.N },
                new ToolStripMenuItem("&Open...", null, OnOpenClick) { ShortcutKeys = Keys.Control | Keys.O },
                new ToolStripSeparator(),
                recentMenu,
                new ToolStripSeparator(),
                new ToolStripMenuItem("E&xit", null, delegate { Close(); })});
            foreach (ToolStripMenuItem tool in new[] { lineTool, ellipseTool, rectangleTool, textTool })
                tool.Click += OnToolClick;
            imageManagerMenu.Click += ToggleImageManager;
            toolsMenu.DropDownItems.AddRange(new ToolStripItem[] {
                lineTool, ellipseTool, rectangleTool, textTool, new ToolStripSeparator(),
                imageManagerMenu,
                new ToolStripMenuItem("&Options...", null, OnOptionsClick)});
            ToolStripMenuItem helpMenu = new ToolStripMenuItem("&Help");
            helpMenu.DropDownItems.Add(new ToolStripMenuItem("&Check for Updates", null, OnCheckForUpdatesClick));
            mainMenu.Items.AddRange(new ToolStripItem[] { fileMenu, toolsMenu, windowMenu, helpMenu });
            mainMenu.MdiWindowListItem = windowMenu;
            MainMenuStrip = mainMenu;
            Controls.Add(mainMenu);

            DragEnter += ValidateDrop;
            DragDrop += OpenDroppedFiles;
            foreach (Control control in Controls)
            {
                if (control is MdiClient)
                {
                    control.AllowDrop = true;
                    control.DragEnter += ValidateDrop;
                    control.DragDrop += OpenDroppedFiles;
                }
            }
            MdiChildActivate += delegate { HideMergedDuplicates(); };
            mainMenu.Layout += delegate { SortChildMenus(); };
            FormClosed += delegate { PrintScreen.Properties.Settings.Default.Save(); };
            UpdateRecentMenu();
        }

        /// <summary>
        /// Opens the file in a new editor window; false when it cannot be read. The image manager
        /// takes cell n to be MdiChildren[n], so it must stay the last MDI child: an open manager is
        /// closed before the editor joins and opened again after it, with the new picture last.
        /// </summary>
        public bool OpenDocument(string path)
        {
            if (imageManager == null)
                return OpenEditor(path);
            imageManager.Close();
            bool opened = OpenEditor(path);
            ToggleImageManager(this, EventArgs.Empty);
            return opened;
        }

        private bool OpenEditor(string path)
        {
            ImageEditorForm editor = new ImageEditorForm();
            editor.MdiParent = this;
            if (!editor.OpenFile(path))
            {
                editor.Dispose();
                return false;
            }
            editor.Show();
            AddRecentFile(path);
            UpdateRecentMenu();
            return true;
        }

        private void OnOpenClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = Program.FileFilter;
                dialog.Multiselect = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (string file in dialog.FileNames)
                        OpenDocument(file);
                }
            }
        }

        /// <summary>
        /// Opens an empty editor in capture mode: it holds the mouse, so moving the pointer
        /// highlights windows and a click or a right-drag captures. This window is minimized
        /// meanwhile (off Windows moved off the screen), and an open image manager is closed; the
        /// editor's UpdateForm restores both.
        /// </summary>
        private void OnNewCaptureClick(object sender, EventArgs e)
        {
            ImageEditorForm editor = new ImageEditorForm();
            editor.MdiParent = this;
            editor.SavedWindowState = WindowState;
            if (imageManager != null)
            {
                imageManager.Close();
                ChildWasOpen = true;
            }
            editor.Show();
            IsMinimizing = true;
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                WindowState = FormWindowState.Minimized;
            }
            else
            {
                // X ends a pointer grab once its window is unmapped, as a window manager does to a
                // minimized window. So this window only moves off the screen, where Windows keeps
                // minimized windows, and comes back, repainted, once the capture has let go.
                Point location = Location;
                Location = new Point(-32000, -32000);
                EventHandler restore = null;
                restore = delegate
                {
                    editor.MouseCaptureChanged -= restore;
                    BeginInvoke((MethodInvoker)delegate { Location = location; });
                };
                editor.MouseCaptureChanged += restore;
            }
            // Taken after the menu's own click handling, which releases the mouse under Mono.
            BeginInvoke((MethodInvoker)delegate { editor.Capture = true; });
        }

        public void ValidateDrop(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        public void OpenDroppedFiles(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            if (files == null)
                return;
            foreach (string file in files)
                OpenDocument(file);
        }

        /// <summary>Shortens text longer than length to its start and "...".</summary>
        public static string Abbreviate(string text, int length)
        {
            if (text.Length <= length)
                return text;
            return text.Substring(0, length - 3) + "...";
        }

        public void AddRecentFile(string path)
        {
            StringCollection recent = PrintScreen.Properties.Settings.Default.RecentFiles ?? new StringCollection();
            recent.Remove(path);
            recent.Insert(0, path);
            while (recent.Count > 8)
                recent.RemoveAt(recent.Count - 1);
            PrintScreen.Properties.Settings.Default.RecentFiles = recent;
        }

        /// <summary>
        /// Lists the recent files in every Recent Files submenu of the File menu: this window's
        /// own and the one a merged editor brings.
        /// </summary>
        public void UpdateRecentMenu()
        {
            StringCollection recent = PrintScreen.Properties.Settings.Default.RecentFiles ?? new StringCollection();
            foreach (ToolStripItem item in fileMenu.DropDownItems)
            {
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                if (menu == null || menu.Text != recentMenu.Text)
                    continue;
                menu.DropDownItems.Clear();
                foreach (string path in recent)
                {
                    string file = path;
                    menu.DropDownItems.Add(new ToolStripMenuItem(file, null, delegate { OpenDocument(file); }));
                }
                menu.Enabled = recent.Count > 0;
            }
        }

        /// <summary>
        /// An active child merges its own Recent Files, Session Image-Manager and Window items;
        /// this window's items of the same text are hidden meanwhile.
        /// </summary>
        private void HideMergedDuplicates()
        {
            UpdateRecentMenu();
            HideIfDuplicated(recentMenu, fileMenu.DropDownItems);
            HideIfDuplicated(imageManagerMenu, toolsMenu.DropDownItems);
            // The window list goes into the Window menu that shows.
            mainMenu.MdiWindowListItem = (ToolStripMenuItem)HideIfDuplicated(windowMenu, mainMenu.Items);
            CheckImageManagerItems(imageManager != null);
        }

        /// <summary>
        /// Puts the items that are back in each child's own menu strip in MergeIndex order, as its
        /// designer code adds them. Mono's RevertMerge hands a child's items back out of order and
        /// merges the next child right after this window's menu has laid itself out; in order,
        /// each item goes in at its MergeIndex. The main menu's own items are never touched.
        /// </summary>
        private void SortChildMenus()
        {
            foreach (Form child in MdiChildren)
            {
                foreach (ToolStripMenuItem menu in child.Controls.OfType<MenuStrip>().SelectMany(strip => strip.Items.OfType<ToolStripMenuItem>()))
                {
                    List<ToolStripItem> items = menu.DropDownItems.Cast<ToolStripItem>().ToList();
                    List<ToolStripItem> sorted = items.OrderBy(item => item.MergeIndex).ToList();
                    if (sorted.SequenceEqual(items))
                        continue;
                    menu.DropDownItems.Clear();
                    menu.DropDownItems.AddRange(sorted.ToArray());
                }
            }
        }

        /// <summary>Hides own while items hold another item of its text; returns the one that shows.</summary>
        private static ToolStripItem HideIfDuplicated(ToolStripItem own, ToolStripItemCollection items)
        {
            ToolStripItem shown = own;
            foreach (ToolStripItem item in items)
            {
                if (item != own && item.Text == own.Text)
                    shown = item;
            }
            own.Visible = shown == own;
            return shown;
        }

        private ImageEditorForm ActiveEditor
        {
            get { return ActiveMdiChild as ImageEditorForm; }
        }

        /// <summary>Checks the chosen tool alone and hands it to the active editor.</summary>
        private void OnToolClick(object sender, EventArgs e)
        {
            ClearToolCheckedState();
            ToolStripMenuItem tool = (ToolStripMenuItem)sender;
            tool.Checked = true;
            ImageEditorForm editor = ActiveEditor;
            if (editor == null)
                return;
            if (tool == lineTool) editor.OnLineToolClick(sender, e);
            else if (tool == ellipseTool) editor.OnEllipseToolClick(sender, e);
            else if (tool == rectangleTool) editor.OnRectangleToolClick(sender, e);
            else editor.OnTextToolClick(sender, e);
        }

        public void ClearToolCheckedState()
        {
            lineTool.Checked = ellipseTool.Checked = rectangleTool.Checked = textTool.Checked = false;
        }

        /// <summary>Opens the Session Image-Manager filling this window, or closes it when open.</summary>
        public void ToggleImageManager(object sender, EventArgs e)
        {
            if (imageManager != null)
            {
                imageManager.Close();
                return;
            }
            ChildWasOpen = false;
            imageManager = new ThumbnailForm();
            imageManager.MdiParent = this;
            imageManager.FormClosed += delegate { imageManager = null; };
            imageManager.WindowState = FormWindowState.Maximized;
            imageManager.Show();
            imageManager.RefreshFromChildren();
            CheckImageManagerItems(true);
        }

        public void UncheckImageManagerButton()
        {
            CheckImageManagerItems(false);
        }

        /// <summary>
        /// Checks or unchecks every Session Image-Manager item on the Tools menu: this window's
        /// and the one an active child merges in, which is the one shown.
        /// </summary>
        private void CheckImageManagerItems(bool check)
        {
            foreach (ToolStripItem item in toolsMenu.DropDownItems)
            {
                ToolStripMenuItem menu = item as ToolStripMenuItem;
                if (menu != null && menu.Text == imageManagerMenu.Text)
                    menu.Checked = check;
            }
        }

        /// <summary>Adds a newly shown picture to the image manager when it is open.</summary>
        public void AddImageToForm(Image image, string title)
        {
            if (imageManager != null)
                imageManager.AddImage(image, title);
        }

        private void OnOptionsClick(object sender, EventArgs e)
        {
            using (OptionsForm dialog = new OptionsForm())
                dialog.ShowDialog(this);
        }

        private void OnCheckForUpdatesClick(object sender, EventArgs e)
        {
            if (Program.TryCheckForUpdates(true))
                Close();
        }
    }
}
