/*
 * Holds one picture in an MDI child window and edits it in place. The image lives in mImg, is
 * drawn offset by ImageView's handle margin, and each replacement goes through the Picture setter
 * so that the crop frame, scroll size, title, parent registration and clipboard stay in step.
 * Before an image exists, the mouse handlers run a capture mode: with the mouse captured, moving
 * highlights the window under the pointer or rubber-bands a screen region, and releasing captures
 * it through Program.Context. After that, left clicks drive the crop frame, shape selection and
 * dragging, and placement of a pending ellipse or rectangle. Colour changes either redraw into a
 * new GDI+ bitmap or pass through temporary files and an external convert program, while save,
 * print and Send To work from the file path and dirty flag kept here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Drawing.Imaging;
using PrintScreen;
using Drawing;
using Layout;

namespace App.Licensing
{
    public partial class ImageEditorForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Window state that UpdateForm restores the MDI parent to when a capture finishes while
        /// the parent is minimized.
        /// </summary>
        public System.Windows.Forms.FormWindowState SavedWindowState
        {
            get { return mFormWindowState; }
            set { mFormWindowState = value; }
        }

        /// <summary>
        /// Fallback name for the title and for the Save As dialog when msFileName is empty;
        /// UpdateInsideImage fills it with the captured window's text.
        /// </summary>
        private string m_Caption = "";
        /// <summary>
        /// Every shape drawn over the image, painted in list order, so later shapes appear on top.
        /// </summary>
        protected ShapeCollection Shapes = new ShapeCollection();
        /// <summary>
        /// Shapes currently selected; while it is non-empty, Paint hides the crop frame.
        /// </summary>
        protected ShapeCollection Selection = new ShapeCollection();
        protected ToolKind CurrentTool;
        /// <summary>
        /// Set when a left click lands on ActiveShape and cleared on MouseUp; while it is true,
        /// TrackPointer moves the shape instead of hit-testing.
        /// </summary>
        protected bool IsDraggingShape = false;
        /// <summary>
        /// Shape under the pointer as found by TrackPointer; MouseDown selects or toggles this one.
        /// </summary>
        protected Shape ActiveShape = null;
        /// <summary>
        /// Shape created by the ellipse or rectangle tool, waiting for the next left click to give
        /// it a location.
        /// </summary>
        protected Shape PendingShape = null;
        /// <summary>
        /// Serves two roles: the first corner of a screen region during capture (screen
        /// coordinates), and the last pointer position during shape dragging (content coordinates).
        /// </summary>
        private Point mAnchorPoint;
        /// <summary>
        /// Far corner of the rubber-band frame last drawn on screen, kept so that the frame can be
        /// drawn again to erase it.
        /// </summary>
        private Point mLastCursorPoint;
        private Rectangle mCaptureRect;

        /// <summary>Gets or sets the caption used for the title when this image has no file.</summary>
        /// <value>The caption associated with this form.</value>
        public string Caption
        {
            get { return m_Caption; }
            set { m_Caption = value; }
        }

        /// <summary>
        /// Set by SetImage once a picture is in place; while it is false, right-drag and MouseUp
        /// run the capture logic instead of editing.
        /// </summary>
        private bool mbImageLoaded = false;
        /// <summary>
        /// True between a right-button press in capture mode and MouseUp, switching MouseMove from
        /// window highlighting to region rubber-banding.
        /// </summary>
        private bool mbSelecting = false;

        /// <summary>Gets or sets whether an image has been placed on this form.</summary>
        /// <value>True if this form holds an image, false otherwise.</value>
        public bool ImageLoaded
        {
            get { return mbImageLoaded; }
            set { mbImageLoaded = value; }
        }

        /// <summary>Gets or sets whether a screen region is being selected.</summary>
        /// <value>True while a region is being selected, false otherwise.</value>
        public bool IsSelecting
        {
            get { return mbSelecting; }
            set { mbSelecting = value; }
        }

        private string msFileName = "";
        /// <summary>Gets or sets the full path to the file this image is saved in.</summary>
        /// <value>The full path to the file this image is saved in, including file extension, e.g. c:\images\myimage.bmp.</value>
        public string FilePath
        {
            get { return msFileName; }
            // Goes through SetFilePath so that the title is refreshed on every assignment.
            set { SetFilePath(value); }
        }

        /// <summary>Sets the file this image is saved in and updates the title.</summary>
        /// <param name="sFileName">The full path to the file.</param>
        public void SetFilePath(string sFileName)
        {
            msFileName = sFileName;
            UpdateTitle();
        }

        /// <summary>Gets or sets the image associated with this form.</summary>
        /// <value>The image associated with this form.</value>
        public System.Drawing.Image Picture
        {
            get{ return mImg; }
            // Every open, crop, capture and paste that uses this setter also re-registers the
            // image with the parent and copies it to the clipboard.
            set
            {
                mImg = value;
                SetImage(true);
            }
        }

        /// <summary>
        /// Rebuilds everything that depends on the image size and registers the image with the MDI
        /// parent. The crop frame is placed at (HandleSize, HandleSize) because Paint draws the
        /// image at that offset. When bCopyToClipboard is true, the picture is also put on the
        /// clipboard. Any exception, such as a null mImg, is swallowed, so steps after the failure
        /// are skipped silently.
        /// </summary>
        private void SetImage(bool bCopyToClipboard)
        {
            try
            {
                imageView.FrameRect = new Rectangle(0, 0, mImg.Width, mImg.Height);
                imageView.FrameRect.Offset(imageView.HandleSize, imageView.HandleSize);
                UpdateScrollSize();
                UpdateTitle();
                mbImageLoaded = true;
                if (this.MdiParent != null)
                    (this.MdiParent as MainForm).AddImageToForm(mImg, this.Text);
                // Paste passes false here so that the image it just read is not written back to
                // the clipboard.
                if (bCopyToClipboard) System.Windows.Forms.Clipboard.SetImage(mImg);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Makes the scrollable area the image plus a HandleSize margin on every side; for example,
        /// if HandleSize were 4, an 800×600 image would give an 808×608 scroll area.
        /// </summary>
        private void UpdateScrollSize()
        {
            int nMargins = imageView.HandleSize * 2;
            this.AutoScrollMinSize = new System.Drawing.Size(mImg.Width + nMargins, mImg.Height + nMargins);
        }

        /// <summary>Gets whether or not this image is dirty (unsaved).</summary>
        /// <value>True if this image is dirty(unsaved), false if this image has been saved.</value>
        public bool IsDirty
        {
            get { return mbDirty; }
        }

        /// <summary>Marks this image form dirty.</summary>
        public void MarkDirty()
        {
            SetDirtyState(true);
        }

        /// <summary>Sets whether or not this image form is dirty (unsaved) and updates the title.</summary>
        /// <param name="bDirty">True to make this form dirty, false to mark it not dirty.</param>
        public void SetDirtyState(bool bDirty)
        {
            // The title carries a trailing '*' while this flag is set, so each change of state
            // also rebuilds the title.
            mbDirty = bDirty;
            UpdateTitle();
        }

        /// <summary>
        /// Builds the window text from the saved path, falling back to Caption and then to
        /// "Untitled", keeps only the file name, and shortens it with MainForm.Abbreviate to 15.
        /// For example, a dirty MDI child saved at C:\img\a.png shows "a.png*", and a stand-alone
        /// form shows "&lt;ProductName&gt; - [a.png*]".
        /// </summary>
        public void UpdateTitle()
        {
            string sCaption = msFileName;
            if (sCaption == "")
                sCaption = m_Caption;

            string sDirty = mbDirty ? "*" : "";
            string sFilename = sCaption == "" ? "Untitled" : Path.GetFileName(sCaption);
            sFilename = MainForm.Abbreviate(sFilename, 15);
            if (IsMdiChild)
                this.Text = string.Format("{0}{1}", sFilename, sDirty);
            else this.Text = string.Format("{0} - [{1}{2}]", Application.ProductName, sFilename, sDirty);
            // Mono does not repaint an MDI child's caption when its text changes; setting the
            // border style again repaints it.
            if (IsMdiChild && IsHandleCreated && Type.GetType("Mono.Runtime") != null)
                this.FormBorderStyle = this.FormBorderStyle;
        }

        private Image mImg = null;
        private ImageView imageView = new ImageView();
        /// <summary>
        /// Starts true, so a fresh capture counts as unsaved; OpenFile and successful saves clear
        /// it.
        /// </summary>
        private bool mbDirty = true;
        /// <summary>
        /// Window most recently found under the pointer during capture; UpdateInsideImage captures
        /// this handle.
        /// </summary>
        private IntPtr m_lastWndHWND = IntPtr.Zero;
        /// <summary>
        /// Window that currently carries the yellow highlight frame, or zero for none; it must be
        /// redrawn once to erase the highlight before it changes.
        /// </summary>
        private IntPtr mLastCaptureWndHWnd = IntPtr.Zero;
        /// <summary>
        /// The next three arrays run in parallel and are indexed by the Save As FilterIndex minus
        /// one, so their order must match the first five entries of Program.FileFilter.
        /// </summary>
        private System.Drawing.Imaging.ImageFormat[] mvFormats = {System.Drawing.Imaging.ImageFormat.Bmp, 
                    System.Drawing.Imaging.ImageFormat.Gif, 
                    System.Drawing.Imaging.ImageFormat.Jpeg, 
                    System.Drawing.Imaging.ImageFormat.Png,
                    System.Drawing.Imaging.ImageFormat.Tiff 
        };
        /// <summary>
        /// Compared exactly by Convert, so an extension such as ".JPG" or ".tif" finds no match
        /// there and the temporary copy is written as BMP.
        /// </summary>
        private string[] mvExt = { ".bmp", ".gif", ".jpg", ".png", ".tiff" };
        private string[] mvConvertTypes = { "bmp", "gif", "jpg", "png", "tiff" };

        /// <summary>
        /// Sets the starting scroll size from the form size less the caption and border sizes,
        /// lists MDI children under the Window menu, and hides the crop frame until an image is
        /// shown.
        /// </summary>
        public ImageEditorForm()
        {
            InitializeComponent();

            mbDirty = true;
            this.Text = "Untitled";
            int ncaption = SystemInformation.CaptionHeight;
            int nborder = SystemInformation.Border3DSize.Height * 4;
            ncaption += nborder;
            this.AutoScrollMinSize = new System.Drawing.Size(this.Width-nborder, this.Height - ncaption);
            menuStrip1.MdiWindowListItem = windowToolStripMenuItem;

            sendToMenuItem = new PrintScreen.SendToMenuItem();
            // Hands the menu strip and the Send To item to SendToMenuItem, with OnSendToClick as
            // the handler that supplies the file name to send.
            sendToMenuItem.Replace(menuStrip1, sendToToolStripMenuItem, new EventHandler(this.OnSendToClick));
            
            imageView.ShowFrame(false);
        }


        /// <summary>
        /// Takes only bitmap data from the clipboard; other formats leave the current image
        /// unchanged.
        /// </summary>
        public void OnPasteClick(object  sender, EventArgs e)
        {
            if ((System.Windows.Forms.Clipboard.GetDataObject() != null))
            {
                System.Windows.Forms.IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
                if (data.GetDataPresent(System.Windows.Forms.DataFormats.Bitmap))
                {
                    mImg = (Image)data.GetData(DataFormats.Bitmap, true);
                    SetImage(false);
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Does nothing when no image is loaded, so Copy is harmless on an empty capture window.
        /// </summary>
        public void CopyImage(object  sender, EventArgs e)
        {
            if(mImg != null)
                 System.Windows.Forms.Clipboard.SetImage(mImg);
        }

        public void OnCopyClick(object  sender, EventArgs e)
        {
            CopyImage(sender, e);
        }
        
		/// <summary>
		/// The translation by AutoScrollPosition (zero or negative) shifts everything drawn here by
		/// the scroll offset. The image, the shapes and the crop frame therefore share content
		/// coordinates, matching the adjusted points used by the mouse handlers.
		/// </summary>
		private void ImageEditorForm_Paint (object sender,System.Windows.Forms.PaintEventArgs e)
		{
		    Graphics g = e.Graphics;
            g.TranslateTransform(this.AutoScrollPosition.X, this.AutoScrollPosition.Y);

            // Draw background image
			if (mImg != null)
			{
				g.DrawImage(mImg, new RectangleF(imageView.HandleSize, imageView.HandleSize, mImg.Width, mImg.Height));
			}
			
			foreach (Shape shape in Shapes)
			{
                // e.Graphics is the same object as g, so the scroll translation above applies to
                // the shapes too.
                shape.Draw(e.Graphics);
			}

            // The crop frame is drawn only while this form has focus and no shape is selected.
            if (this.Focused && Selection.Count == 0) imageView.Draw(g);
        }

        private void OnPrintClick(object  sender, EventArgs e)
        {
            Print();
        }

        /// <summary>Prints the image on this form after letting the user choose the printer.</summary>
        public void Print()
        {
            // Program.PrintDocument is the print document shared by all windows, so the fit-to-page
            // setting, the shared page settings and this image must be loaded into it before each
            // print.
            Program.PrintDocument.SetFitToPage(PrintScreen.Properties.Settings.Default.AutoFitToPage);
            Program.PrintDocument.DefaultPageSettings = Program.PageSetup;
            Program.PrintDocument.SetImage(mImg);
            PrintDialog Printer = new PrintDialog();
            Printer.Document = Program.PrintDocument;
            if (Printer.ShowDialog() == DialogResult.OK)
                Program.PrintDocument.Print();
        }

        /// <summary>
        /// Edits the shared Program.PageSetup and Program.PrinterSetup objects, which Print and
        /// Print Preview later copy into the print document; the dialog result is not checked.
        /// </summary>
        public void OnPageSetupClick(object  sender, EventArgs e)
        {
            PageSetupDialog setupdlg = new PageSetupDialog();
            setupdlg.PageSettings = Program.PageSetup;
            setupdlg.PrinterSettings = Program.PrinterSetup;
            setupdlg.AllowMargins = true;
            setupdlg.AllowOrientation = true;
            setupdlg.ShowDialog();
        }

        /// <summary>
        /// Loads the shared print document the same way as Print, then shows it in a preview dialog
        /// without choosing a printer.
        /// </summary>
        public void OnPrintPreviewClick(object  sender, EventArgs e)
        {
            Program.PrintDocument.SetFitToPage(PrintScreen.Properties.Settings.Default.AutoFitToPage);
            Program.PrintDocument.DefaultPageSettings = Program.PageSetup;
            Program.PrintDocument.SetImage(mImg);
            PrintPreviewDialog previewdlg = new PrintPreviewDialog();
            previewdlg.Document = Program.PrintDocument;
            previewdlg.ShowDialog();
        }

		private void ImageEditorForm_FormClosing (object sender,System.Windows.Forms.FormClosingEventArgs e)
		{
			e.Cancel = false;
		}

		private void ImageEditorForm_FormClosed (object sender,System.Windows.Forms.FormClosedEventArgs e)
		{
		}


		/// <summary>
		/// The dirty flag and the path are set before Picture so that the title built inside
		/// SetImage shows the file name without '*'. Returns false after showing an error if the
		/// file cannot be read as an image.
		/// </summary>
		public bool OpenFile (string sFile)
        {
            try
            {
                mbDirty = false;
                msFileName = sFile;
                this.Picture = Image.FromStream(new MemoryStream(File.ReadAllBytes(sFile)));
            }
            catch (System.Exception e)
            {
                AppHelpers.ShowError(String.Format("Error opening file {0}.\n{1}", sFile, e.Message));
                return false;
            }
            return true;
        }

        /// <summary>
        /// With no path yet it defers to Save As; otherwise it saves with no format argument, so
        /// the extension does not choose the format here. A failure shows an error and leaves the
        /// dirty flag set.
        /// </summary>
        public void OnSaveClick(object  sender, EventArgs e)
        {
            if (msFileName == "")
            {
                OnSaveAsClick(sender, e);
            }
            else
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                try
                {
                    mImg.Save(msFileName);
                    SetDirtyState(false);
                }
                catch(System.Exception ee)
                {
                    AppHelpers.ShowError(String.Format("Error saving file {0}.\n{1}", msFileName, ee.Message));
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Fills the dialog with the shared filter and the last used format, and offers Caption or
        /// the current base name as the default name. AddFileExtension runs only after OK, and it
        /// must run before Save because it can change FilterIndex and FileName. The format then
        /// comes from mvFormats[FilterIndex-1]. On success, the path is adopted, the dirty flag is
        /// cleared, the file is added to the recent list, and the chosen format becomes the default
        /// for next time.
        /// </summary>
        public void OnSaveAsClick(object  sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Set the dialog filter
            saveFileDialog1.Filter = Program.FileFilter;
            saveFileDialog1.FilterIndex = PrintScreen.Properties.Settings.Default.FileFormat;
            if (msFileName == "")
                saveFileDialog1.FileName = m_Caption;
            else
                saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(msFileName);            
            try
            {
                if (saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.Cancel && AddFileExtension())
                {
                    mImg.Save(saveFileDialog1.FileName, mvFormats[saveFileDialog1.FilterIndex-1]);
                    msFileName = saveFileDialog1.FileName;
                    SetDirtyState(false);

                    Program.Host.AddRecentFile(saveFileDialog1.FileName);
                    Program.Host.UpdateRecentMenu();
                    PrintScreen.Properties.Settings.Default.FileFormat = saveFileDialog1.FilterIndex;
                }
            }
            catch(System.Exception ee)
            {
                AppHelpers.ShowError(String.Format("Error saving file {0}.\n{1}", saveFileDialog1.FileName, ee.Message));
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Makes FilterIndex and the file name agree before saving, and returns false (after a
        /// message) to abort. For indexes 6 and 7, which lie beyond the five formats, the typed
        /// extension picks the format: "shot.PNG" gives "png" and FilterIndex 4. For the other
        /// indexes the chosen format wins: "shot" with index 3 becomes "shot.jpg", "shot." becomes
        /// "shot.png" with index 4, and "a.b" with index 4 becomes "a.b.png".
        /// </summary>
        private bool AddFileExtension()
        {
            string newFilename = saveFileDialog1.FileName;
            int nFilter = saveFileDialog1.FilterIndex;
            string Ext = GetExt(newFilename);
            if (nFilter == 6 || nFilter == 7)
            {
                switch (Ext)
                {
                    case "bmp":
                        saveFileDialog1.FilterIndex = 1;
                        break;
                    case "gif":
                        saveFileDialog1.FilterIndex = 2;
                        break;
                    case "jpg":
                    case "jpeg":
                        saveFileDialog1.FilterIndex = 3;
                        break;
                    case "png":
                        saveFileDialog1.FilterIndex = 4;
                        break;
                    case "tiff":
                        saveFileDialog1.FilterIndex = 5;
                        break;
                    default:
                        AppHelpers.ShowError("Please specify a valid image file type.");
                        return false;
                }
            }
            else
            {
                // Lets "photo.jpeg" count as matching the "jpg" entry, so it is not renamed to
                // "photo.jpeg.jpg".
                if (Ext == "jpeg") Ext = "jpg";
                if (Ext != mvConvertTypes[nFilter - 1])
                {
                    if (saveFileDialog1.FileName[saveFileDialog1.FileName.Length - 1] != '.')
                        saveFileDialog1.FileName += ".";
                    saveFileDialog1.FileName += mvConvertTypes[nFilter - 1];
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the lower-cased text after the last '.', for example "photo.JPG" gives "jpg", or
        /// an empty string when the name has no dot.
        /// </summary>
        private string GetExt(string s)
        {
            string sRet = "";
            if (s.LastIndexOf('.') >= 0)
            {
                sRet = s.Substring(s.LastIndexOf('.') + 1, s.Length - s.LastIndexOf('.') - 1);
                sRet = sRet.ToLower();
            }
            return sRet;
        }

        private void OnCascadeClick(object  sender, EventArgs e)
        {
            MdiParent.LayoutMdi(MdiLayout.Cascade);
        }

        private void OnTileHorizontallyClick(object  sender, EventArgs e)
        {
            MdiParent.LayoutMdi(MdiLayout.TileHorizontal);        
        }

        private void OnTileVerticallyClick(object  sender, EventArgs e)
        {
            MdiParent.LayoutMdi(MdiLayout.TileVertical);        
        }

        private void OnArrangeIconsClick(object  sender, EventArgs e)
        {
            MdiParent.LayoutMdi(MdiLayout.ArrangeIcons);        
        }

        // The object e in this case is the class SendToClickEventArgs, and it
        // can be used to launch a file with the appropriate application.
        /// <summary>Handles Send->?? click events for this form. This method is called when a
        /// Send->?? submenu item is launched using the form's own File->Send To submenu.</summary>
        /// <param name="sender">The object where the event handler is attached.</param>
        /// <param name="e">Event data for the event.</param>
        public void OnSendToClick(object  sender, EventArgs e)
        {
            // Only SendToClickEventArgs carries a FileName to fill in; plain clicks are ignored.
            if (e.GetType() == typeof(SendToClickEventArgs))
            {
                // Saves first when there is no path or there are unsaved changes, so that the file
                // handed to the other application matches what is on screen.
                if ((msFileName == "") | (IsDirty))
                    this.OnSaveClick(null, null);         // Call the save method
                SendToClickEventArgs theArgs = (SendToClickEventArgs) e;
                theArgs.FileName = msFileName;
            }
        }


        /// <summary>
        /// Right-press in capture mode starts a region selection. A left click, in order: lets
        /// ImageView finish a crop-frame drag, then selects or toggles the hovered shape, then
        /// places a pending shape, and otherwise clears the selection. Each branch returns, so only
        /// one of these happens per click.
        /// </summary>
        private void ImageEditorForm_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Point pt;
            //receive mousebutton down event
            if(e.Button == MouseButtons.Right)
            {
                if(Capture && !mbImageLoaded)
                {//right click while capturing
                    // Screen coordinates are used because the region is drawn and captured on the
                    // whole screen, not just this form.
                    mLastCursorPoint = mAnchorPoint = NativeMethods.GetCursorPosition();
                    mbSelecting = true;
                    // Drawing the reversible highlight again erases the yellow frame around the
                    // hovered window before rubber-banding starts.
                    TrackLastWindow(mLastCaptureWndHWnd);
                    mLastCaptureWndHWnd = IntPtr.Zero;
                    return;
                }
            }
            else
            {
                pt = e.Location;
                Point ptScroll = this.AutoScrollPosition;
                // AutoScrollPosition is negative when scrolled, so subtracting it turns a client
                // point into content coordinates; scrolled 100 pixels right, a click at x=20
                // becomes x=120.
                pt.Offset(-ptScroll.X, -this.AutoScrollPosition.Y);
                if (imageView.HandleMouseDown(this, pt, false, this))
                {
                    // A frame smaller than the image on either axis means the user shrank it, so
                    // the framed area becomes the new picture.
                    if (imageView.FrameRect.Width < mImg.Width || imageView.FrameRect.Height < mImg.Height)
                    {
                        mbDirty = true;
                        // Moves the frame back by the drawing margin to image pixel coordinates; a
                        // frame at (14,14,100,50) with HandleSize 4 copies source (10,10,100,50)
                        // into a new 100×50 bitmap.
                        imageView.FrameRect.Offset(-imageView.HandleSize, -imageView.HandleSize);
                        int nWidth = imageView.FrameRect.Width;
                        int nHeight = imageView.FrameRect.Height;
                        // Graphics cannot draw into an indexed (palette) bitmap, so such a picture
                        // is cropped into a 32-bit one.
                        PixelFormat cropFormat = (mImg.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : mImg.PixelFormat;
                        Bitmap bmpCrop = new Bitmap(nWidth, nHeight, cropFormat);
                        Graphics g = Graphics.FromImage(bmpCrop);
                        Rectangle rcDest = new Rectangle(0, 0, nWidth, nHeight);
                        g.DrawImage(mImg, rcDest, imageView.FrameRect, GraphicsUnit.Pixel);
                        g.Dispose();
                        // Going through Picture resets the frame to the new size, updates the
                        // scroll area and title, and copies the crop to the clipboard.
                        this.Picture = bmpCrop;
                    }
                    else
                    {
                        // A frame that was not shrunk is snapped back to the full image at the
                        // drawing margin.
                        imageView.FrameRect.Width = mImg.Width;
                        imageView.FrameRect.Height = mImg.Height;
                        imageView.FrameRect.Y = imageView.FrameRect.X = imageView.HandleSize;
                    }
                    imageView.Reset();
                    Invalidate();
                    return;
                }

                if(ActiveShape != null)
                {
                    IsDraggingShape = true;
                    // Ctrl toggles the hovered shape's selection; a plain click always selects it.
                    if (Control.ModifierKeys == Keys.Control)
                        ActiveShape.IsSelected = !ActiveShape.IsSelected;
                    else
                        ActiveShape.IsSelected = true;

                    if (ActiveShape.IsSelected)
                    {
                        Selection.Add(ActiveShape);
                        return;
                    }
                    Selection.Remove(ActiveShape);
                    return;
                }
            
                if(PendingShape != null)
                {
                    PendingShape.Location = e.Location;
                    // The shape is kept only if IsValid accepts it where it shows in the window,
                    // and it goes where the pointer is in the picture; either way the pending
                    // shape is dropped and the parent's tool buttons are unchecked.
                    if(PendingShape.IsValid(this))
                    {
                        PendingShape.Location = pt;
                        Shapes.Add(PendingShape);
                    }
                            
                    PendingShape = null;
                    (this.MdiParent as MainForm).ClearToolCheckedState();
                    Invalidate();
                    return;
                }

                foreach (Shape shape in Shapes)
                {
                    shape.IsSelected = false;
                }
                Selection.Clear();
                Invalidate();
            }
        }

        /// <summary>
        /// In capture mode (no image and mouse captured), the screen is tracked in screen
        /// coordinates: either the region rubber band or the highlight around the window under the
        /// pointer. Otherwise, the pointer is converted to content coordinates and offered first to
        /// ImageView, then to shape hit-testing.
        /// </summary>
        private void ImageEditorForm_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if(mImg == null && Capture)
            {
                Point pt = NativeMethods.GetCursorPosition();
                if(mbSelecting)
                {
                    // Reversible frames invert the screen, so drawing the previous rectangle again
                    // erases it; it is expressed from the other corner but covers the same area.
                    // The new rectangle from the anchor to the pointer is then drawn and
                    // remembered.
                    ControlPaint.DrawReversibleFrame(new Rectangle(mLastCursorPoint.X, mLastCursorPoint.Y, mAnchorPoint.X - mLastCursorPoint.X, mAnchorPoint.Y - mLastCursorPoint.Y), Color.Black, FrameStyle.Dashed);
                    ControlPaint.DrawReversibleFrame(new Rectangle(mAnchorPoint.X, mAnchorPoint.Y, pt.X - mAnchorPoint.X, pt.Y - mAnchorPoint.Y), Color.Black, FrameStyle.Dashed);
                    mLastCursorPoint = pt;
                }
                else if((m_lastWndHWND = GetWindowHWND(pt))==IntPtr.Zero)
                {
                    return;
                }
                else if(m_lastWndHWND!=mLastCaptureWndHWnd)
                {
                    TrackLastWindow(mLastCaptureWndHWnd);
                    TrackLastWindow(m_lastWndHWND);
                    mLastCaptureWndHWnd = m_lastWndHWND;
                }
            }
            else
            {
                Point pt = e.Location;
                Point ptScroll = this.AutoScrollPosition;
                pt.Offset(-ptScroll.X, -this.AutoScrollPosition.Y);
                if (!imageView.HandleMouseMove(this, 0u, pt))
                {
                    this.Cursor = Cursors.Arrow;
                    TrackPointer(pt);
                }
            }
            
        }

        /// <summary>
        /// Not dragging: clears all highlights and highlights the last shape whose HitTest matches,
        /// which is the topmost as painted, and repaints only if a highlight changed or exists.
        /// Dragging: moves ActiveShape by the change since the previous call; with an anchor of
        /// (50,50) and a pointer at (53,48), it moves by (+3,−2). mAnchorPoint is updated at the
        /// end so that each move adds only its own delta.
        /// </summary>
        protected void TrackPointer(Point pt)
        {
            if (!IsDraggingShape)
            {
                ActiveShape = null;
                bool bWasSelected = false;

                foreach (Shape shape in Shapes)
                {
                    if (shape.IsHighlighted)
                    {
                        bWasSelected = true;
                        shape.IsHighlighted = false;
                    }

                    if (shape.HitTest(pt))
                    {
                        ActiveShape = shape;
                    }
                }

                if (ActiveShape != null)
                {
                    bWasSelected = true;
                    ActiveShape.IsHighlighted = true;
                }

                if (bWasSelected) Invalidate();
            }
            else
            {
                ActiveShape.Location = new Point(ActiveShape.Location.X + (pt.X - mAnchorPoint.X),
                                          ActiveShape.Location.Y + (pt.Y - mAnchorPoint.Y));
                Invalidate();
            }

            mAnchorPoint = pt;
        }

        /// <summary>
        /// Runs after a capture, queued with BeginInvoke. It restores a minimized parent to
        /// SavedWindowState, brings it to the front, clears its IsMinimizing flag, and toggles the
        /// image manager when ChildWasOpen is set.
        /// </summary>
        private void UpdateForm()
        {
            MainForm mdiParent = this.MdiParent as MainForm;

            if (this.MdiParent.WindowState == FormWindowState.Minimized)
                this.MdiParent.WindowState = this.SavedWindowState;
            NativeMethods.SetForegroundWindow(this.MdiParent.Handle);
            mdiParent.IsMinimizing = false;
        
            if (mdiParent.ChildWasOpen)
            {
                mdiParent.ToggleImageManager(null, null);
            }
        }

        /// <summary>
        /// Uses up to 256 characters of the target window's text as Caption when it is non-empty,
        /// then captures that window into the picture.
        /// </summary>
        private void UpdateInsideImage()
        {
            StringBuilder buf = new StringBuilder(256);
            NativeMethods.GetWindowText(m_lastWndHWND, buf, buf.Capacity);
            if (buf.ToString() != "")
                m_Caption = buf.ToString();
            this.Picture = Program.Context.CaptureWindow(m_lastWndHWND);
        }

        private void ImageEditorForm_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Release in capture mode either captures the rubber-banded region or captures the
            // window under the pointer; in every case the mouse capture and the drag and selection
            // flags are reset at the end.
            if (Capture && !mbImageLoaded)
            {
                Point pt = NativeMethods.GetCursorPosition();
                if (mbSelecting)
                {
                    // Erases the last rubber-band frame so that it is not part of the captured
                    // pixels.
                    ControlPaint.DrawReversibleFrame(new Rectangle(mAnchorPoint.X, mAnchorPoint.Y, mLastCursorPoint.X - mAnchorPoint.X, mLastCursorPoint.Y - mAnchorPoint.Y), Color.Black, FrameStyle.Dashed);
                    mCaptureRect = new Rectangle(mAnchorPoint.X, mAnchorPoint.Y, pt.X - mAnchorPoint.X, pt.Y - mAnchorPoint.Y);
                    // Dragging up or left gives a negative width or height, for example an anchor
                    // of (300,200) and a release at (100,50) gives a size of (−200,−150), so the
                    // rectangle goes through AppHelpers.NormalizeRect before capture.
                    mCaptureRect = AppHelpers.NormalizeRect(mCaptureRect);
                    mbSelecting = false;
                    using (Graphics g = this.CreateGraphics())
                    {
                        this.Picture = Program.Context.CaptureRegion(mCaptureRect, g);
                        this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.UpdateForm));
                    }
                }
                else
                {
                    if ((m_lastWndHWND = GetWindowHWND(pt)) == IntPtr.Zero)
                        return;
                    this.Cursor = Cursors.WaitCursor;
                    TrackLastWindow(mLastCaptureWndHWnd);
                    mLastCaptureWndHWnd = IntPtr.Zero;
                    // The target is brought to the front first; the capture itself is queued with
                    // BeginInvoke so that it runs after this handler returns, and before
                    // UpdateForm, which is queued after it and brings the parent back.
                    NativeMethods.SetForegroundWindow(m_lastWndHWND);

                    this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.UpdateInsideImage));
                    this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.UpdateForm));
                }
            }                
            this.Cursor = Cursors.Default;
            Capture = false;
            mbSelecting = false;
            IsDraggingShape = false;
        }

        /// <summary>
        /// Takes a point in screen coordinates and returns the window under it, which can be a
        /// child control rather than a top-level window, or zero when no window is found.
        /// </summary>
        private static IntPtr GetWindowHWND(Point pt)
        {
            NativeMethods.NativePoint controlPoint = new NativeMethods.NativePoint();
            controlPoint.X = pt.X;
            controlPoint.Y = pt.Y;
            return NativeMethods.WindowFromPoint(controlPoint);
        }
        
        /// <summary>
        /// Draws a thick yellow reversible frame around the window's bounds; calling it twice for
        /// the same handle erases it, which is how the highlight is removed. Zero handles and empty
        /// bounds are ignored.
        /// </summary>
        private void TrackLastWindow(IntPtr lastHWND)
        {
            if (lastHWND == IntPtr.Zero) return;
            Rectangle curRect = NativeMethods.GetWindowBounds(lastHWND);
            if (!curRect.IsEmpty)
            {
                ControlPaint.DrawReversibleFrame(curRect, Color.Yellow, FrameStyle.Thick);
            }
        }

        private void OnImageManagerClick(object  sender, EventArgs e)
        {
            (this.MdiParent as MainForm).ToggleImageManager(sender, e);        
        }

        private void ImageEditorForm_DragEnter(object sender, DragEventArgs e)
        {
            (this.MdiParent as MainForm).ValidateDrop(sender, e);        
        }

        private void ImageEditorForm_DragDrop(object sender, DragEventArgs e)
        {
            (this.MdiParent as MainForm).OpenDroppedFiles(sender, e);        
        }

        public void OnFlipHorizontalClick(object  sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // RotateFlip changes the current image in place, and its size is unchanged, so the
            // frame and scroll area stay valid.
            RotateFlipPicture(System.Drawing.RotateFlipType.RotateNoneFlipX);
            MarkDirty();
            Invalidate();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void OnFlipVerticalClick(object  sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Rotating 180° and then mirroring horizontally yields a top-to-bottom flip.
            RotateFlipPicture(System.Drawing.RotateFlipType.Rotate180FlipX);
            MarkDirty();
            Invalidate();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Turns a fresh copy of the picture: libgdiplus ignores RotateFlip on a bitmap it has
        /// drawn, and can free a drawn 24-bit bitmap's pixels twice. A copy of the same size goes
        /// back into the picture's own pixels, so the image manager, which shows the same bitmap,
        /// sees the flip; a turned copy replaces the picture.
        /// </summary>
        private void RotateFlipPicture(System.Drawing.RotateFlipType type)
        {
            Rectangle rect = new Rectangle(Point.Empty, mImg.Size);
            Bitmap copy = ((Bitmap)mImg).Clone(rect, mImg.PixelFormat);
            copy.RotateFlip(type);
            if (copy.Size != mImg.Size)
            {
                mImg = copy;
                return;
            }
            BitmapData source = copy.LockBits(rect, ImageLockMode.ReadOnly, copy.PixelFormat);
            BitmapData target = ((Bitmap)mImg).LockBits(rect, ImageLockMode.WriteOnly, copy.PixelFormat);
            byte[] bytes = new byte[source.Stride * source.Height];
            System.Runtime.InteropServices.Marshal.Copy(source.Scan0, bytes, 0, bytes.Length);
            System.Runtime.InteropServices.Marshal.Copy(bytes, 0, target.Scan0, bytes.Length);
            ((Bitmap)mImg).UnlockBits(target);
            copy.UnlockBits(source);
            copy.Dispose();
        }

        public void OnRotate90Click(object  sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // A 90° turn swaps width and height, so the crop frame's size is swapped and the
            // scroll area is recomputed to match.
            RotateFlipPicture(System.Drawing.RotateFlipType.Rotate90FlipNone);
            int nTemp = imageView.FrameRect.Width;
            imageView.FrameRect.Width = imageView.FrameRect.Height;
            imageView.FrameRect.Height = nTemp;
            UpdateScrollSize();
            MarkDirty();
            Invalidate();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Sets or clears one pixel in locked 1-bpp bitmap data, where pixels are packed eight per
        /// byte with the leftmost in the high bit. For x=10 on row y, the byte is at y*Stride+1 and
        /// the mask is 0x80&gt;&gt;2 = 0x20; clearing inverts the mask to 0xDF and ANDs it in.
        /// </summary>
        protected void SetPixelBit(int x, int y, System.Drawing.Imaging.BitmapData b, bool bOn)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            int p = (y * b.Stride + (x >> 3));
            byte v = System.Runtime.InteropServices.Marshal.ReadByte(b.Scan0, p);
            byte bMask = (byte) (0x80 >> (x & 0x7));
			
            if (bOn)
                v |= bMask;
            else
            {
                bMask ^= 0xff;
                v &= bMask;
            }
						
            System.Runtime.InteropServices.Marshal.WriteByte(b.Scan0, p, v);
			
        }

        public void OnMonochromeClick(object  sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Skipped when the image is already 1 bpp; otherwise the external tool is asked for a
            // monochrome result rather than a plain two-colour palette.
            if (mImg.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
            {
                Convert(1, true);
                MarkDirty();
                Invalidate();
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;

             Invalidate();
        
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void Convert(int nPower)
        {
            Convert(nPower, false);
        }

        /// <summary>
        /// Writes the image to a temporary file, runs the convert program from the application
        /// folder on it, waits for that program to exit, and loads its output as the new image. The
        /// colour count is 2^nPower, so 4 gives "-colors 16" and 8 gives "-colors 256". The
        /// temporary copy keeps the saved file's format when its extension matches mvExt, and
        /// otherwise uses BMP. A failed conversion shows its error and leaves the image as it was;
        /// the temporary files are deleted either way.
        /// </summary>
        private void Convert(int nPower, bool bMonochrome)
        {
            try
            {
                int p = (int)Math.Pow(2, nPower);
                // GetTempFileName creates an empty file; the copy and the output use that name
                // plus an extension and "_out", and all three are deleted afterwards.
                string fname = System.IO.Path.GetTempFileName();
                string convertfilename = fname;
                string output = convertfilename + "_out";
                int i = 0;
                System.Drawing.Imaging.ImageFormat imgFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                if (msFileName != "")
                {
                    string ext= System.IO.Path.GetExtension(msFileName);
                    foreach (string s in mvExt)
                    {
                        if (s == ext)
                        {
                            imgFormat = mvFormats[i];
                            break;
                        }
                        i++;
                    }
                    // i reaches mvExt.Length only when no extension matched, in which case
                    // imgFormat is still BMP and the names get ".bmp" to match.
                    if (i < mvExt.Length)
                    {
                        convertfilename += mvExt[i];
                        output += mvExt[i];
                    }
                    else
                    {
                        convertfilename += ".bmp";
                        output += ".bmp";
                    }
                }
                else
                {                    
                    convertfilename += ".bmp";
                    output += ".bmp";
                }
                mImg.Save(convertfilename, imgFormat);

                // Start the child process.
                try
                {
                    string sArg = "\"" + convertfilename + "\" -colors " + p.ToString() + " \"" + output + "\"";
                    if(bMonochrome) 
                        sArg = "\"" + convertfilename + "\" -monochrome \"" + output + "\"";
                    System.Diagnostics.ProcessStartInfo pp = new System.Diagnostics.ProcessStartInfo(AppDomain.CurrentDomain.BaseDirectory + "\\convert", sArg);
                    pp.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                    pp.CreateNoWindow = true;
                    System.Diagnostics.Process x = System.Diagnostics.Process.Start(pp);
                    // Waiting is required because the output file is read right after the program
                    // ends.
                    if (x != null)
                        x.WaitForExit();
                    mImg = Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(output)));
                }
                catch (System.Exception ee)
                {
                    AppHelpers.ShowError(String.Format("Error converting the picture.\n{0}", ee.Message));
                }
                finally
                {
                    System.IO.File.Delete(fname);
                    System.IO.File.Delete(convertfilename);
                    System.IO.File.Delete(output);
                }
            }
            catch (Exception ee)
            {
                AppHelpers.ShowError(String.Format("Error converting the picture.\n{0}", ee.Message));
            }
        }
		
        public void OnColor16Click(object  sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Skipped when the image is already 4-bpp indexed; otherwise reduced to 2^4 = 16
            // colours by the external tool.
            if (mImg.PixelFormat != System.Drawing.Imaging.PixelFormat.Format4bppIndexed)
            {
                Convert(4);
                MarkDirty();
                Invalidate();
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void OnColor256Click(object  sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Skipped when the image is already 8-bpp indexed; otherwise reduced to 2^8 = 256
            // colours by the external tool.
            if (mImg.PixelFormat != System.Drawing.Imaging.PixelFormat.Format8bppIndexed)
            {
                Convert(8);
                MarkDirty();
                Invalidate();
            }

            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void OnColor16BitClick(object  sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (Type.GetType("Mono.Runtime") != null)
            {
                // libgdiplus can neither draw into nor show a 16-bit bitmap: there the picture
                // stays 24-bit with each colour cut to the 5, 6 and 5 bits a 16-bit pixel holds.
                Bitmap b = new Bitmap(mImg.Width, mImg.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                Graphics g = Graphics.FromImage(b);
                g.DrawImage(mImg, new Rectangle(0, 0, mImg.Width, mImg.Height),  0, 0, mImg.Width,mImg.Height, GraphicsUnit.Pixel);
                g.Dispose();
                BitmapData data = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadWrite, b.PixelFormat);
                byte[] bytes = new byte[data.Stride * data.Height];
                System.Runtime.InteropServices.Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
                for (int i = 0; i < bytes.Length; i++)
                    bytes[i] &= (byte)(i % data.Stride % 3 == 1 ? 0xFC : 0xF8);
                System.Runtime.InteropServices.Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
                b.UnlockBits(data);
                mImg.Dispose();
                mImg = b;
                MarkDirty();
                Invalidate();
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }
            // Converts by drawing into a new RGB565 bitmap with GDI+ rather than the external
            // tool; the old image is disposed only after it has been drawn.
            if (mImg.PixelFormat != System.Drawing.Imaging.PixelFormat.Format16bppRgb565)
            {
                Bitmap b = new Bitmap(mImg.Width, mImg.Height, System.Drawing.Imaging.PixelFormat.Format16bppRgb565);
                Graphics g = Graphics.FromImage(b);
                g.DrawImage(mImg, new Rectangle(0, 0, mImg.Width, mImg.Height),  0, 0, mImg.Width,mImg.Height, GraphicsUnit.Pixel);
                mImg.Dispose();
                g.Dispose();
                mImg = b;
                MarkDirty();
                Invalidate();
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }
    
        public void OnColor24BitClick(object  sender, EventArgs e)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // Same redraw approach as the 16-bit case, into a 24-bpp RGB bitmap.
            if (mImg.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb)
            {
                Bitmap b = new Bitmap(mImg.Width, mImg.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                Graphics g = Graphics.FromImage(b);
                g.DrawImage(mImg, new Rectangle(0, 0, mImg.Width, mImg.Height),  0, 0, mImg.Width,mImg.Height, GraphicsUnit.Pixel);
                mImg.Dispose();
                g.Dispose();
                mImg = b;
                MarkDirty();
                Invalidate();
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        public void OnGrayscaleClick(object  sender, EventArgs e)
        {
            // The new bitmap uses the default 32-bpp ARGB format, whatever the source format was.
            Bitmap b = new Bitmap(mImg.Width, mImg.Height);
            Graphics g = Graphics.FromImage(b);
            // Each output red, green and blue becomes 0.3R + 0.59G + 0.11B, and alpha passes
            // through unchanged. The weights add up to 1, so white stays white and pure red
            // (255,0,0) becomes a gray of about 77.
            float[][] ptsArray = {
						new float[] {.3f,  .3f,  .3f, 0, 0},
						new float[] {.59f, .59f, .59f, 0, 0},
						new float[] {.11f, .11f, .11f, 0, 0},
						new float[] {0,  0,  0, 1, 0, 0},
						new float[] {0,  0,  0, 0, 1, 0},
						new float[] {0,  0,  0, 0, 0, 1}};
            System.Drawing.Imaging.ColorMatrix clrMatrix = new System.Drawing.Imaging.ColorMatrix(ptsArray);
            System.Drawing.Imaging.ImageAttributes imgAttributes = new System.Drawing.Imaging.ImageAttributes();
            imgAttributes.SetColorMatrix(clrMatrix);
            g.DrawImage(mImg, new Rectangle(0, 0, mImg.Width, mImg.Height), 0, 0,
                mImg.Width, mImg.Height, GraphicsUnit.Pixel, imgAttributes);
            g.Dispose();
            mImg = b;
            MarkDirty();
            Invalidate();
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }


        /// <summary>
        /// Line and Text only record CurrentTool; unlike Ellipse and Rectangle, they create no
        /// pending shape for the next click to place.
        /// </summary>
        public void OnLineToolClick(object  sender, EventArgs e)
        {
            CurrentTool = ToolKind.Line;
        }

        public void OnEllipseToolClick(object  sender, EventArgs e)
        {
            CurrentTool = ToolKind.Ellipse;

            // The next left click on the form sets this shape's location and adds it if it is
            // valid.
            PendingShape = new EllipseShape();
        }

        public void OnRectangleToolClick(object  sender, EventArgs e)
        {
            CurrentTool = ToolKind.Rect;
            
            PendingShape = new RectangleShape();
        }

        public void OnTextToolClick(object  sender, EventArgs e)
        {
            CurrentTool = ToolKind.Text;
        }

        /// <summary>
        /// Gives the Image menu's shortcut keys to this window's own items first: Mono hands a
        /// shortcut to the first matching item of any MDI child, not the active one's.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return AppHelpers.ClickShortcut(keyData, flipHorizontalToolStripMenuItem, flipVerticalToolStripMenuItem, rotate90ToolStripMenuItem)
                || base.ProcessCmdKey(ref msg, keyData);
        }

        private void ImageEditorForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Delete empties both Shapes and Selection, so every shape is removed, not only the
            // selected ones.
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                Selection.Clear();
                Shapes.Clear();
                Invalidate();
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                // Escape clears each shape's selected flag as well as the list, so that no shape
                // keeps drawing as selected.
                foreach (Shape shape in Selection)
                {
                    shape.IsSelected = false;
                }

                Selection.Clear();
                Invalidate();
            }
        }

        /// <summary>
        /// Kind of drawing tool last chosen through the tool handlers; None is the default before
        /// any tool is picked.
        /// </summary>
        protected enum ToolKind
        {
            None = 0, Line = 1, Ellipse = 2, Rect = 3, Text = 4
        }
    }
}
