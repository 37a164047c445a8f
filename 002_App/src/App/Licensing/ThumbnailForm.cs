/*
 * Keeps a list of capture images with their titles, lays them out in a near-square grid and paints
 * each one as a thumbnail shrunk to fit its cell, with selected cells outlined and tinted. Mouse
 * handlers turn clicks into a list of selected cell numbers. A press held for 300 ms opens an
 * enlarged preview of the picture under the pointer, and the preview follows the pointer from cell
 * to cell until the button is released. Menu commands take each selected cell number as an index
 * into the MDI parent's MdiChildren and call the matching ImageEditorForm method to save, print,
 * send, close, flip, rotate or change colour. The cell size is only known after a paint, so hit
 * testing and the preview depend on the grid having been drawn at least once.
 */
namespace App.Licensing
{
    using PrintScreen.Properties;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ThumbnailForm : Form
    {
        /// <summary>
        /// True from a left press until MouseUp calls hiliteOff; the timer tick and MouseMove only
        /// preview while it is set.
        /// </summary>
        private bool _MouseIsDown;
        /// <summary>
        /// Margin in pixels kept between a thumbnail and its cell edge; the fit tests below leave
        /// two of these margins.
        /// </summary>
        private const int BorderOffset = 10;
        private IContainer components;
        /// <summary>
        /// Alpha 10 out of 255 gives only a faint blue tint, so thumbnails stay visible under the
        /// selection fill.
        /// </summary>
        private Brush selectedCellBrush = new SolidBrush(Color.FromArgb(10, Color.Blue));
        private Pen selectedCellPen = new Pen(Color.Blue, 4f);
        private Pen gridPen = new Pen(Color.Black);
        private PrintScreen.SendToMenuItem sendToButton;
        /// <summary>
        /// Grid dimensions chosen by _setCellGeom from the picture count; both are at least 1 after
        /// it has run.
        /// </summary>
        private int _rows;
        private int _columns;
        /// <summary>
        /// Set as a side effect of _Location2Cell: the row and the column of the last hit-tested
        /// cell.
        /// </summary>
        private int cellRow;
        private int cellColumn;
        /// <summary>
        /// Row and column of the cell whose preview was last handled; -1 means none, so the next
        /// hilite call always acts.
        /// </summary>
        private int oldRow = -1;
        private int oldColumn = -1;
        /// <summary>
        /// Pixel size of one cell, written only by _drawGrid during paint and read by drawing, hit
        /// testing and preview sizing.
        /// </summary>
        private Size _cellSize = Size.Empty;
        /// <summary>
        /// After a hit in _Location2Cell this holds the hit cell in screen coordinates, which
        /// hilite uses to centre the preview.
        /// </summary>
        private Rectangle _cellRect = Rectangle.Empty;
        /// <summary>
        /// Holds boxed int cell numbers in the order they were added; Shift-click reads the last
        /// entry as its anchor.
        /// </summary>
        private ArrayList selectedCells = new ArrayList();
        private System.Windows.Forms.Timer hiliteTimer = new System.Windows.Forms.Timer();
        private ImagePanel previewForm = new ImagePanel();
        /// <summary>
        /// pictList and titleList are parallel: entry n of each belongs to the same capture, so
        /// every add or remove must touch both at the same index.
        /// </summary>
        private ArrayList pictList = new ArrayList();
        private ArrayList titleList = new ArrayList();
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem contextMenuClose;
        private System.Windows.Forms.ToolStripMenuItem contextMenuCloseAll;
        private System.Windows.Forms.ToolStripMenuItem contextMenuPrint;
        private System.Windows.Forms.ToolStripMenuItem contextMenuPrintAll;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSend;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSave;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem contextMenuSelectAll;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem sendToToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem imageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem flipHorizontalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem flipVerticalToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rotate90ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem colorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem monochromeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem color16ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem color256ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem color16bitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem color24bitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem grayscaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem sessionImageManagerToolStripMenuItem;

        /// <summary>
        /// Builds the designer controls, passes the menu strip, the Send To item and sendTo_Click
        /// to SendToMenuItem.Replace, and sets the 300 ms hold delay that must pass after a plain
        /// left press before a preview opens.
        /// </summary>
        public ThumbnailForm()
        {
            this.components = null;
            this.InitializeComponent();
            this.sendToButton = new PrintScreen.SendToMenuItem();
            this.sendToButton.Replace(this.menuStrip1, this.sendToToolStripMenuItem, new EventHandler(this.sendTo_Click));
            this.hiliteTimer.Interval = 300;
            this.hiliteTimer.Tick += new EventHandler(this.hiliteTimer_Tick);
        }

        /// <summary>
        /// Appends the picture and its title at the same index, recomputes the grid shape, and
        /// queues bringThumbsToFront. BeginInvoke needs the window handle to exist, so this must
        /// only be called after the form has been created; the call runs once the current message
        /// has been handled.
        /// </summary>
        public void AddImage(Image image, string title)
        {
            this.pictList.Add(image);
            this.titleList.Add(title);
            this._setCellGeom();
            this.BeginInvoke(new MethodInvoker(this.bringThumbsToFront));
        }

        private void bringThumbsToFront()
        {
            this.BringToFront();
        }

        /// <summary>
        /// Context-menu Save forwards to the File menu Save handler, so both act on the same
        /// selection.
        /// </summary>
        private void CMSave_Click(object sender, EventArgs e)
        {
            this.saveToolStripMenuItem_Click(null, null);
        }

        private void CMPrint_Click(object sender, EventArgs e)
        {
            this.printToolStripMenuItem_Click(null, null);
        }

        /// <summary>
        /// Closes the editor behind each selected cell and removes that cell's picture and title.
        /// The selection is sorted, since Ctrl-clicks add cells in any order, and walked from its
        /// highest cell down, so that removing a higher index first leaves the lower indices still
        /// to be removed pointing at the same pictures.
        /// </summary>
        private void contextMenuClose_Click(object sender, EventArgs e)
        {
            this.selectedCells.Sort();
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.Close();
                }
                this.pictList.RemoveAt(pictNum);
                this.titleList.RemoveAt(pictNum);
            }
            // The old cell numbers no longer match the shortened lists, so the selection is
            // emptied before the grid is resized and repainted.
            this.selectedCells.Clear();
            this._setCellGeom();
            this.Invalidate();
        }

        /// <summary>
        /// Walks every index from the highest down, closing the editor at the same position in
        /// MdiChildren and removing the picture and title, so each RemoveAt acts on the current end
        /// of the lists.
        /// </summary>
        private void contextMenuCloseAll_Click(object sender, EventArgs e)
        {
            for (int i = this.pictList.Count - 1; i >= 0; i--)
            {
                ImageEditorForm image = base.MdiParent.MdiChildren[i] as ImageEditorForm;
                if (image != null)
                {
                    image.Close();
                }
                this.pictList.RemoveAt(i);
                this.titleList.RemoveAt(i);
            }
            this.selectedCells.Clear();
            this._setCellGeom();
            this.Invalidate();
        }

        /// <summary>
        /// Prints every ImageEditorForm among the MDI children, not just the selection. The print
        /// dialog is shown once, on the first editor found; cancelling it returns before anything
        /// prints, and after OK each picture is set on Program.PrintDocument and printed as its own
        /// job.
        /// </summary>
        private void contextMenuPrintAll_Click(object sender, EventArgs e)
        {
            Program.PrintDocument.SetFitToPage(Settings.Default.AutoFitToPage);
            Program.PrintDocument.DefaultPageSettings = Program.PageSetup;
            PrintDialog dialog = new PrintDialog();
            int num = 0;
            foreach (Form form in base.MdiParent.MdiChildren)
            {
                ImageEditorForm image = form as ImageEditorForm;
                if (image != null)
                {
                    if (num++ == 0)
                    {
                        dialog.Document = Program.PrintDocument;
                        if (dialog.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                    }
                    Program.PrintDocument.SetImage(image.Picture);
                    Program.PrintDocument.Print();
                }
            }
        }

        /// <summary>
        /// Double-click handler: finds the cell under the current cursor position, activates the
        /// editor at that index in MdiChildren, and closes this window only when that child is an
        /// ImageEditorForm.
        /// </summary>
        private void contextSelect_click(object sender, EventArgs e)
        {
            Point p = base.PointToClient(Cursor.Position);
            int cellId = this._Location2Cell(p);
            ImageEditorForm image = cellId < this.pictList.Count ? base.MdiParent.MdiChildren[cellId] as ImageEditorForm : null;
            if (image != null)
            {
                image.Activate();
                base.Close();
            }
        }

        private void CMSend_Click(object sender, EventArgs e)
        {
            this.sendTo_Click(null, null);
        }

        /// <summary>
        /// Selects every cell that holds a picture, in ascending order, which is the order the
        /// close and range-selection code works with.
        /// </summary>
        private void CMSelectAll_Click(object sender, EventArgs e)
        {
            this.selectedCells.Clear();
            for (int i = 0; i < this.pictList.Count; i++)
            {
                this.selectedCells.Add(i);
            }
            this.Invalidate();
        }

        private void frmThumb_DragDrop(object sender, DragEventArgs e)
        {
            ((MainForm) base.MdiParent).OpenDroppedFiles(sender, e);
        }

        private void frmThumb_DragEnter(object sender, DragEventArgs e)
        {
            ((MainForm) base.MdiParent).ValidateDrop(sender, e);
        }

        /// <summary>
        /// Unchecks the image-manager button in the parent and puts the active child, if any, back
        /// into the Normal window state.
        /// </summary>
        private void frmThumb_FormClosed(object sender, FormClosedEventArgs e)
        {
            ((MainForm) base.MdiParent).UncheckImageManagerButton();
            if (base.MdiParent.ActiveMdiChild != null)
            {
                base.MdiParent.ActiveMdiChild.WindowState = FormWindowState.Normal;
            }
        }

        /// <summary>
        /// Gives the Image menu's shortcut keys to this window's own items first: Mono hands a
        /// shortcut to the first matching item of any MDI child, not the active one's.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return AppHelpers.ClickShortcut(keyData, this.flipHorizontalToolStripMenuItem, this.flipVerticalToolStripMenuItem, this.rotate90ToolStripMenuItem)
                || base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Compares the typed character with the Escape key code turned into a character; a match
        /// empties the selection list.
        /// </summary>
        private void frmThumb_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar.ToString() == ((char) Keys.Escape).ToString())
            {
                this.selectedCells.Clear();
                this.Invalidate();
            }
        }

        /// <summary>
        /// A right press only opens the context menu at the pointer and leaves the selection as it
        /// is. A left press without modifiers selects just the cell under the pointer and starts
        /// the hold timer; Shift selects a range; Ctrl toggles one cell. Pressing past the last
        /// picture selects nothing, because _Location2Cell returns a number at or beyond
        /// pictList.Count there.
        /// </summary>
        private void frmThumb_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.contextMenuStrip1.Show(base.PointToScreen(e.Location));
            }
            else
            {
                this._MouseIsDown = true;
                // Shift and Ctrl are each tested on their own, so when both are held the Shift
                // branch runs and Ctrl is ignored.
                if (((Control.ModifierKeys & Keys.Shift) != Keys.Shift) && ((Control.ModifierKeys & Keys.Control) != Keys.Control))
                {
                    this.selectedCells.Clear();
                    int item = this._Location2Cell(e.Location);
                    if (item < this.pictList.Count)
                    {
                        this.selectedCells.Add(item);
                    }
                    // The preview is not opened here; hiliteTimer_Tick opens it only if the button
                    // is still held 300 ms later, so a quick click never shows one.
                    this.hiliteTimer.Enabled = true;
                }
                else if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    // The anchor is the last selected entry, or cell 0 when nothing is selected.
                    // Example: anchor 2 and a click on cell 5 swap to the order 2..5 and select
                    // cells 2, 3, 4 and 5; a click on cell 0 selects 0..2.
                    int last = 0;
                    if (this.selectedCells.Count > 0)
                    {
                        last = (int) this.selectedCells[this.selectedCells.Count - 1];
                    }
                    int first = this._Location2Cell(e.Location);
                    if (first > last)
                    {
                        int swap = first;
                        first = last;
                        last = swap;
                    }
                    this.selectedCells.Clear();
                    for (int i = first; i <= last; i++)
                    {
                        // Cells of a range that lie past the last picture are skipped, so a range
                        // can end in the empty part of the grid.
                        if (i < this.pictList.Count)
                        {
                            this.selectedCells.Add(i);
                        }
                    }
                }
                else if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    int cell = this._Location2Cell(e.Location);
                    // Returning right after Remove stops the foreach before it could continue over
                    // the changed ArrayList, whose enumerator would throw if it did.
                    foreach (int selected in this.selectedCells)
                    {
                        if (selected == cell)
                        {
                            this.selectedCells.Remove(cell);
                            this.Invalidate();
                            return;
                        }
                    }
                    if (cell < this.pictList.Count)
                    {
                        this.selectedCells.Add(cell);
                    }
                }
                this.Invalidate();
            }
        }

        /// <summary>
        /// Only moves with the left button held update the preview; hilite itself does nothing
        /// until the pointer enters a different cell.
        /// </summary>
        private void frmThumb_MouseMove(object sender, MouseEventArgs e)
        {
            if (this._MouseIsDown)
            {
                this.hilite(e.Location);
            }
        }

        /// <summary>
        /// Release ends everything a press started: mouse capture taken by the timer tick, the
        /// preview, and the held state together with the last previewed cell.
        /// </summary>
        private void frmThumb_MouseUp(object sender, MouseEventArgs e)
        {
            this.Capture = false;
            this.closePreview();
            this.hiliteOff();
        }

        /// <summary>
        /// The grid is drawn first because _drawGrid updates _cellSize, which _showThumbs and
        /// _drawSelection read in the same paint.
        /// </summary>
        private void frmThumb_Paint(object sender, PaintEventArgs e)
        {
            this._drawGrid(e.Graphics, this.ClientRectangle);
            this._showThumbs(e.Graphics);
        }

        /// <summary>
        /// The cell size depends on the client area and is only recomputed during paint, so a
        /// resize must trigger a repaint.
        /// </summary>
        private void frmThumb_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        /// <summary>
        /// Grows columns and rows in turn until rows times columns covers the picture count,
        /// keeping columns equal to rows or one more. Example: 5 pictures give 1x2, then 2x2 (4
        /// &lt; 5), then 2x3 (6 &gt;= 5) and stop; 7 pictures end at 3x3. With no pictures the grid
        /// stays 1x1.
        /// </summary>
        private void _setCellGeom()
        {
            this._rows = this._columns = 1;
            while ((this._rows * this._columns) < this.pictList.Count)
            {
                this._columns++;
                if ((this._rows * this._columns) >= this.pictList.Count)
                {
                    break;
                }
                this._rows++;
            }
            this.cellRow = this.cellColumn = 0;
        }

        /// <summary>
        /// Divides the area into equal integer cells and draws only the inner lines, rows-1
        /// horizontal and columns-1 vertical. Example: a 292x266 area with 2 rows and 3 columns
        /// gives 97x133 cells; the 1 pixel left over on the right belongs to no cell.
        /// </summary>
        private void _drawGrid(Graphics g, Rectangle rect)
        {
            int row = 1;
            int column = 1;
            if ((this._columns == 0) || (this._rows == 0))
            {
                return;
            }
            int cellWidth = rect.Width / this._columns;
            int cellHeight = rect.Height / this._rows;
            while (row <= (this._rows - 1))
            {
                g.DrawLine(this.gridPen, 0, row * cellHeight, rect.Width, row * cellHeight);
                row++;
            }
            while (column <= (this._columns - 1))
            {
                g.DrawLine(this.gridPen, column * cellWidth, 0, column * cellWidth, rect.Height);
                column++;
            }
            this._cellSize = new Size(cellWidth, cellHeight);
        }

        /// <summary>
        /// Draws pictures in row-major order, so cell n holds pictList[n], matching _Location2Cell
        /// and _drawSelection. Pictures larger than the cell minus both margins are scaled down by
        /// the smaller of the two ratios to keep their aspect; smaller ones are drawn at their own
        /// size and never enlarged.
        /// </summary>
        private void _showThumbs(Graphics g)
        {
            try
            {
                int index = 0;
                for (int row = 0; row < this._rows; row++)
                {
                    for (int column = 0; column < this._columns; column++)
                    {
                        if (index >= this.pictList.Count)
                        {
                            break;
                        }
                        Image image = (Image) this.pictList[index++];
                        if (image != null)
                        {
                            Size size = image.Size;
                            float scaleX = 1f;
                            float scaleY = 1f;
                            float scale = 0f;
                            int maxWidth = this._cellSize.Width - 2 * BorderOffset;
                            int maxHeight = this._cellSize.Height - 2 * BorderOffset;
                            bool scaled = false;
                            if (size.Width > maxWidth)
                            {
                                scaleX = ((float) maxWidth) / size.Width;
                                scaled = true;
                            }
                            if (size.Height > maxHeight)
                            {
                                scaleY = ((float) maxHeight) / size.Height;
                                scaled = true;
                            }
                            if (scaled)
                            {
                                // Example: an 800x600 picture in a 97x133 cell has room for
                                // 77x113, giving ratios 0.096 and 0.188; the smaller one scales it
                                // to 77x57 so both sides fit.
                                scale = (scaleX <= scaleY) ? scaleX : scaleY;
                                size.Width = (int) (size.Width * scale);
                                size.Height = (int) (size.Height * scale);
                            }
                            // Centres the thumbnail in its cell; for the 77x57 thumbnail in column
                            // 0 of 97x133 cells, x = 48 - 38 = 10 and y = 66 - 28 = 38. The clamps
                            // below keep at least a 10-pixel margin from the top-left edge when a
                            // picture is wider or taller than the cell.
                            int x = ((this._cellSize.Width * column) + (this._cellSize.Width / 2)) - (size.Width / 2);
                            int y = ((this._cellSize.Height * row) + (this._cellSize.Height / 2)) - (size.Height / 2);
                            if (x < ((this._cellSize.Width * column) + BorderOffset))
                            {
                                x = (this._cellSize.Width * column) + BorderOffset;
                            }
                            if (y < ((this._cellSize.Height * row) + BorderOffset))
                            {
                                y = (this._cellSize.Height * row) + BorderOffset;
                            }
                            g.DrawImage(image, new Rectangle(x, y, size.Width, size.Height));
                        }
                    }
                }
                // The selection is painted after all thumbnails so the tint sits over them.
                this._drawSelection(g);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Turns each selected cell number into row cell / columns and column cell % columns, the
        /// same row-major order _showThumbs uses, then outlines the cell with the 4-pixel pen and
        /// fills it with the faint brush.
        /// </summary>
        private void _drawSelection(Graphics g)
        {
            Rectangle rect = new Rectangle();
            rect.Width = this._cellSize.Width;
            rect.Height = this._cellSize.Height;
            foreach (int cell in this.selectedCells)
            {
                int row = cell / this._columns;
                int column = cell % this._columns;
                rect.X = this._cellSize.Width * column;
                rect.Y = this._cellSize.Height * row;
                g.DrawRectangle(this.selectedCellPen, rect);
                g.FillRectangle(this.selectedCellBrush, rect);
            }
        }

        /// <summary>
        /// Tests cells in row-major order and returns the number of the first one that contains the
        /// client point. On a hit it also leaves the row in cellRow, the column in cellColumn and
        /// the cell's screen rectangle in _cellRect. On a miss it returns rows times columns and
        /// leaves cellRow equal to _rows and cellColumn equal to _columns.
        /// </summary>
        private int _Location2Cell(Point p)
        {
            this._cellRect.Width = this._cellSize.Width;
            this._cellRect.Height = this._cellSize.Height;
            int cellId = 0;
            for (this.cellRow = 0; this.cellRow < this._rows; this.cellRow++)
            {
                for (this.cellColumn = 0; this.cellColumn < this._columns; this.cellColumn++)
                {
                    this._cellRect.X = this._cellSize.Width * this.cellColumn;
                    this._cellRect.Y = this._cellSize.Height * this.cellRow;
                    if (this._cellRect.Contains(p))
                    {
                        this._cellRect = this.RectangleToScreen(this._cellRect);
                        return cellId;
                    }
                    cellId++;
                }
            }
            return cellId;
        }

        /// <summary>
        /// Sizes and places the preview panel at the given screen rectangle and shows it with the
        /// expand/collapse transition.
        /// </summary>
        private void _showPreview(Rectangle rect)
        {
            this.previewForm.SetPanelWidth(rect.Width);
            this.previewForm.SetPanelHeight(rect.Height);
            this.previewForm.SetPanelLocation(rect.Location);
            this.previewForm.ShowAt(this.previewForm.GetPanelLocation().X, this.previewForm.GetPanelLocation().Y, TransitionEffect.ExpandCollapse);
        }

        /// <summary>
        /// Hides the preview only while at least one picture is listed.
        /// </summary>
        private void closePreview()
        {
            if (this.pictList.Count > 0)
            {
                this.previewForm.HideWith(TransitionEffect.ExpandCollapse);
            }
        }

        /// <summary>
        /// Runs only when the pointer has entered a different cell than the last handled one. Over
        /// a picture larger than its cell minus the margins, it shows the full-size picture with
        /// its title in a panel centred on the cell; over a picture that already fits, it hides the
        /// preview. On an empty cell past the last picture nothing changes and the last handled
        /// cell is kept.
        /// </summary>
        private void hilite(Point p)
        {
            Image image = null;
            int cellId = this._Location2Cell(p);
            if ((this.cellRow != this.oldRow) || (this.cellColumn != this.oldColumn))
            {
                if (this._MouseIsDown)
                {
                    if (cellId < this.pictList.Count)
                    {
                        image = (Image) this.pictList[cellId];
                        if (image == null)
                        {
                            this.closePreview();
                            this.oldRow = this.cellRow;
                            this.oldColumn = this.cellColumn;
                        }
                        else
                        {
                            int width = image.Width;
                            int height = image.Height;
                            if ((width > (this._cellSize.Width - 2 * BorderOffset)) || (height > (this._cellSize.Height - 2 * BorderOffset)))
                            {
                                Point cellCentre = Point.Empty;
                                // Centre of the hit cell in screen coordinates, taken from
                                // _cellRect as _Location2Cell left it.
                                cellCentre.X = this._cellRect.X + ((int) (0.5 * this._cellRect.Width));
                                cellCentre.Y = this._cellRect.Y + ((int) (0.5 * this._cellRect.Height));
                                Rectangle panelRect = Rectangle.Empty;
                                // The panel is the picture plus 10 pixels on each side. Example: a
                                // cell centred at (148, 266) and an 800x600 picture give X = 148 -
                                // 400 - 10 = -262 and Y = -44, both clamped to 0 below, with a
                                // size of 820x620.
                                panelRect.X = (cellCentre.X - ((int) (0.5 * width))) - 10;
                                panelRect.Y = (cellCentre.Y - ((int) (0.5 * height))) - 10;
                                panelRect.Width = width + 20;
                                panelRect.Height = height + 20;
                                Rectangle virtualScreen = SystemInformation.VirtualScreen;
                                if (panelRect.X < 0)
                                {
                                    panelRect.X = 0;
                                }
                                if (panelRect.Y < 0)
                                {
                                    panelRect.Y = 0;
                                }
                                // The virtual screen's width and height are used as the right and
                                // bottom limits. A panel that sticks out is moved back so it ends
                                // at that limit, or placed at 0 when it is larger than the whole
                                // screen.
                                int limit = virtualScreen.Width;
                                if (panelRect.Right > limit)
                                {
                                    if ((width + 20) > limit)
                                    {
                                        panelRect.X = 0;
                                    }
                                    else
                                    {
                                        panelRect.X = limit - width;
                                        panelRect.X -= 20;
                                    }
                                }
                                limit = virtualScreen.Height;
                                if (panelRect.Bottom > limit)
                                {
                                    if ((height + 20) > limit)
                                    {
                                        panelRect.Y = 0;
                                    }
                                    else
                                    {
                                        panelRect.Y = limit - height;
                                        panelRect.Y -= 20;
                                    }
                                }
                                this.previewForm.SetBannerImage(image);
                                this.previewForm.SetCaption((string) this.titleList[cellId]);
                                this._showPreview(panelRect);
                            }
                            else
                            {
                                this.closePreview();
                            }
                            this.oldRow = this.cellRow;
                            this.oldColumn = this.cellColumn;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resetting the last handled cell to -1 makes the next held press show a preview again
        /// even over the same cell.
        /// </summary>
        private void hiliteOff()
        {
            this.oldRow = this.oldColumn = -1;
            this._MouseIsDown = false;
        }

        /// <summary>
        /// One-shot: the timer disables itself and, if the button is still down after 300 ms,
        /// captures the mouse so moves and the release reach this form, then previews the cell
        /// under the current cursor.
        /// </summary>
        private void hiliteTimer_Tick(object sender, EventArgs e)
        {
            this.hiliteTimer.Enabled = false;
            if (this._MouseIsDown)
            {
                this.Capture = true;
                this.hilite(base.PointToClient(NativeMethods.GetCursorPosition()));
            }
        }

        private void imageManagerMini_Click(object sender, EventArgs e)
        {
            ((MainForm) base.MdiParent).ToggleImageManager(sender, e);
        }

        /// <summary>
        /// Rebuilds both lists from the ImageEditorForm children in MdiChildren order, so list
        /// positions match the child indices the menu commands use. The selection is not changed
        /// here and no repaint is requested.
        /// </summary>
        public void RefreshFromChildren()
        {
            this.pictList.Clear();
            this.titleList.Clear();
            foreach (Form form in base.MdiParent.MdiChildren)
            {
                ImageEditorForm image = form as ImageEditorForm;
                if (image != null)
                {
                    this.pictList.Add(image.Picture);
                    this.titleList.Add(image.Text);
                }
            }
            this._setCellGeom();
        }

        /// <summary>
        /// Calls Save on the editor behind each selected cell, walking the selection from its last
        /// entry.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnSaveClick(null, null);
                }
            }
            this.Invalidate();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnSaveAsClick(null, null);
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Prints only the selected pictures. The print dialog appears for the first editor found;
        /// cancelling it breaks out of the loop before anything prints, and after OK each picture
        /// is printed as its own job.
        /// </summary>
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Program.PrintDocument.SetFitToPage(Settings.Default.AutoFitToPage);
            Program.PrintDocument.DefaultPageSettings = Program.PageSetup;
            PrintDialog dialog = new PrintDialog();
            int num = 0;
            foreach (int pictNum in this.selectedCells)
            {
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    if (num++ == 0)
                    {
                        dialog.Document = Program.PrintDocument;
                        if (dialog.ShowDialog() != DialogResult.OK)
                        {
                            break;
                        }
                    }
                    Program.PrintDocument.SetImage(image.Picture);
                    Program.PrintDocument.Print();
                }
            }
        }

        /// <summary>
        /// Opens the page setup of the first MDI child when that child is an ImageEditorForm; the
        /// selection is not used.
        /// </summary>
        private void printSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImageEditorForm image = base.MdiParent.MdiChildren[0] as ImageEditorForm;
            if (image != null)
            {
                image.OnPageSetupClick(null, null);
            }
        }

        /// <summary>
        /// Opens a print preview for each selected editor in turn.
        /// </summary>
        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnPrintPreviewClick(null, null);
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Does something only when e is a SendToClickEventArgs. For each selected editor, a
        /// picture whose FilePath is empty or that is marked dirty goes through Save first, and the
        /// FilePath read after that is added to the event arguments.
        /// </summary>
        private void sendTo_Click(object sender, EventArgs e)
        {
            PrintScreen.SendToClickEventArgs args = e as PrintScreen.SendToClickEventArgs;
            if (args != null)
            {
                foreach (int pictNum in this.selectedCells)
                {
                    ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                    if (image == null)
                    {
                        continue;
                    }
                    if ((image.FilePath == "") || image.IsDirty)
                    {
                        image.OnSaveClick(null, null);
                    }
                    args.AddFileName(image.FilePath);
                }
            }
        }

        /// <summary>
        /// Flips each selected editor's picture horizontally, then repaints the grid.
        /// </summary>
        private void flipHorizontal_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnFlipHorizontalClick(null, null);
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Flips each selected editor's picture vertically, then repaints the grid.
        /// </summary>
        private void flipVertical_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnFlipVerticalClick(null, null);
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Rotates each selected editor's picture by 90 degrees, then repaints the grid.
        /// </summary>
        private void rotate90_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnRotate90Click(null, null);
                    this.pictList[pictNum] = image.Picture;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Converts each selected editor's picture to monochrome, then repaints the grid.
        /// </summary>
        private void monochrome_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnMonochromeClick(null, null);
                    this.pictList[pictNum] = image.Picture;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Converts each selected editor's picture to 16 colours, then repaints the grid.
        /// </summary>
        private void color16_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnColor16Click(null, null);
                    this.pictList[pictNum] = image.Picture;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Converts each selected editor's picture to 256 colours, then repaints the grid.
        /// </summary>
        private void color256_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnColor256Click(null, null);
                    this.pictList[pictNum] = image.Picture;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Converts to 16-bit colour, then stores the editor's
        /// Picture back into pictList so the repaint shows the converted image.
        /// </summary>
        private void color16bit_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnColor16BitClick(null, null);
                    this.pictList[pictNum] = image.Picture;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Converts to 24-bit colour and copies the editor's Picture into pictList so the grid
        /// paints the new image.
        /// </summary>
        private void color24bit_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnColor24BitClick(null, null);
                    this.pictList[pictNum] = image.Picture;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Converts to grayscale and copies the editor's Picture into pictList so the grid paints
        /// the new image.
        /// </summary>
        private void grayscale_Click(object sender, EventArgs e)
        {
            for (int i = this.selectedCells.Count - 1; i >= 0; i--)
            {
                int pictNum = (int) this.selectedCells[i];
                ImageEditorForm image = base.MdiParent.MdiChildren[pictNum] as ImageEditorForm;
                if (image != null)
                {
                    image.OnGrayscaleClick(null, null);
                    this.pictList[pictNum] = image.Picture;
                }
            }
            this.Invalidate();
        }

        /// <summary>
        /// Disposes the components container, which owns the context menu created in
        /// InitializeComponent, and the preview panel, hold timer, pens and brush.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            if (disposing)
            {
                this.previewForm.Dispose();
                this.hiliteTimer.Dispose();
                this.selectedCellBrush.Dispose();
                this.selectedCellPen.Dispose();
                this.gridPen.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu and a hidden menu strip whose MergeAction and MergeIndex values
        /// set where each of its items goes when it is merged into the MDI parent's menu. It also
        /// wires the form's mouse, key, paint, resize, drag and close events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ThumbnailForm));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuPrintAll = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuSend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.sendToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flipHorizontalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flipVerticalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rotate90ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.colorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monochromeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.color16ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.color256ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.color16bitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.color24bitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grayscaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.sessionImageManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuSave,
            this.contextMenuPrint,
            this.contextMenuSend,
            this.contextMenuClose,
            this.toolStripMenuItem1,
            this.contextMenuCloseAll,
            this.contextMenuPrintAll,
            this.toolStripMenuItem4,
            this.contextMenuSelectAll});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(238, 170);
            // 
            // contextMenuClose
            // 
            this.contextMenuClose.Name = "contextMenuClose";
            this.contextMenuClose.Size = new System.Drawing.Size(237, 22);
            this.contextMenuClose.Text = "Close Selected Image(s)";
            this.contextMenuClose.Click += new System.EventHandler(this.contextMenuClose_Click);
            // 
            // contextMenuCloseAll
            // 
            this.contextMenuCloseAll.Name = "contextMenuCloseAll";
            this.contextMenuCloseAll.Size = new System.Drawing.Size(237, 22);
            this.contextMenuCloseAll.Text = "Close All";
            this.contextMenuCloseAll.Click += new System.EventHandler(this.contextMenuCloseAll_Click);
            // 
            // contextMenuSave
            // 
            this.contextMenuSave.Name = "contextMenuSave";
            this.contextMenuSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.contextMenuSave.Size = new System.Drawing.Size(237, 22);
            this.contextMenuSave.Text = "Save Selected Image(s)";
            this.contextMenuSave.Click += new System.EventHandler(this.CMSave_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(234, 6);
            // 
            // contextMenuPrint
            // 
            this.contextMenuPrint.Name = "contextMenuPrint";
            this.contextMenuPrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.contextMenuPrint.Size = new System.Drawing.Size(237, 22);
            this.contextMenuPrint.Text = "Print Selected Image(s)";
            this.contextMenuPrint.Click += new System.EventHandler(this.CMPrint_Click);
            // 
            // contextMenuPrintAll
            // 
            this.contextMenuPrintAll.Name = "contextMenuPrintAll";
            this.contextMenuPrintAll.Size = new System.Drawing.Size(237, 22);
            this.contextMenuPrintAll.Text = "Print All";
            this.contextMenuPrintAll.Click += new System.EventHandler(this.contextMenuPrintAll_Click);
            // 
            // contextMenuSend
            // 
            this.contextMenuSend.Name = "contextMenuSend";
            this.contextMenuSend.Size = new System.Drawing.Size(237, 22);
            this.contextMenuSend.Text = "Send Selected Image(s)...";
            this.contextMenuSend.Click += new System.EventHandler(this.CMSend_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(234, 6);
            // 
            // contextMenuSelectAll
            // 
            this.contextMenuSelectAll.Name = "contextMenuSelectAll";
            this.contextMenuSelectAll.Size = new System.Drawing.Size(237, 22);
            this.contextMenuSelectAll.Text = "Select All";
            this.contextMenuSelectAll.Click += new System.EventHandler(this.CMSelectAll_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.imageToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(292, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            this.menuStrip1.Visible = false;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator1,
            this.printToolStripMenuItem,
            this.printSetupToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.toolStripSeparator2,
            this.sendToToolStripMenuItem});
            this.fileToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.fileToolStripMenuItem.MergeIndex = 0;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.saveToolStripMenuItem.MergeIndex = 2;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.saveAsToolStripMenuItem.MergeIndex = 3;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator1.MergeIndex = 4;
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripMenuItem.Image")));
            this.printToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.printToolStripMenuItem.MergeIndex = 5;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.printToolStripMenuItem.Text = "&Print...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printSetupToolStripMenuItem
            // 
            this.printSetupToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.printSetupToolStripMenuItem.MergeIndex = 6;
            this.printSetupToolStripMenuItem.Name = "printSetupToolStripMenuItem";
            this.printSetupToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.printSetupToolStripMenuItem.Text = "Print Setup...";
            this.printSetupToolStripMenuItem.Click += new System.EventHandler(this.printSetupToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewToolStripMenuItem.Image")));
            this.printPreviewToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreviewToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.printPreviewToolStripMenuItem.MergeIndex = 7;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.printPreviewToolStripMenuItem.Text = "Print Pre&view...";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripSeparator2.MergeIndex = 8;
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(157, 6);
            // 
            // sendToToolStripMenuItem
            // 
            this.sendToToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.sendToToolStripMenuItem.MergeIndex = 9;
            this.sendToToolStripMenuItem.Name = "sendToToolStripMenuItem";
            this.sendToToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.sendToToolStripMenuItem.Text = "Se&nd To";
            this.sendToToolStripMenuItem.Click += new System.EventHandler(this.sendTo_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator4,
            this.selectAllToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.editToolStripMenuItem.MergeIndex = 1;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("copyToolStripMenuItem.Image")));
            this.copyToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("pasteToolStripMenuItem.Image")));
            this.pasteToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.pasteToolStripMenuItem.Text = "&Paste";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(125, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(128, 22);
            this.selectAllToolStripMenuItem.Text = "Select &All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.CMSelectAll_Click);
            // 
            // imageToolStripMenuItem
            // 
            this.imageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.flipHorizontalToolStripMenuItem,
            this.flipVerticalToolStripMenuItem,
            this.rotate90ToolStripMenuItem,
            this.toolStripSeparator5,
            this.colorToolStripMenuItem});
            this.imageToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.imageToolStripMenuItem.MergeIndex = 2;
            this.imageToolStripMenuItem.Name = "imageToolStripMenuItem";
            this.imageToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.imageToolStripMenuItem.Size = new System.Drawing.Size(49, 20);
            this.imageToolStripMenuItem.Text = "&Image";
            // 
            // flipHorizontalToolStripMenuItem
            // 
            this.flipHorizontalToolStripMenuItem.Name = "flipHorizontalToolStripMenuItem";
            this.flipHorizontalToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.X)));
            this.flipHorizontalToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.flipHorizontalToolStripMenuItem.Text = "Flip &Horizontal";
            this.flipHorizontalToolStripMenuItem.Click += new System.EventHandler(this.flipHorizontal_Click);
            // 
            // flipVerticalToolStripMenuItem
            // 
            this.flipVerticalToolStripMenuItem.Name = "flipVerticalToolStripMenuItem";
            this.flipVerticalToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Y)));
            this.flipVerticalToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.flipVerticalToolStripMenuItem.Text = "Flip &Vertical";
            this.flipVerticalToolStripMenuItem.Click += new System.EventHandler(this.flipVertical_Click);
            // 
            // rotate90ToolStripMenuItem
            // 
            this.rotate90ToolStripMenuItem.Name = "rotate90ToolStripMenuItem";
            this.rotate90ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Z)));
            this.rotate90ToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.rotate90ToolStripMenuItem.Text = "&Rotate 90°";
            this.rotate90ToolStripMenuItem.Click += new System.EventHandler(this.rotate90_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(183, 6);
            // 
            // colorToolStripMenuItem
            // 
            this.colorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.monochromeToolStripMenuItem,
            this.color16ToolStripMenuItem,
            this.color256ToolStripMenuItem,
            this.color16bitToolStripMenuItem,
            this.color24bitToolStripMenuItem,
            this.grayscaleToolStripMenuItem});
            this.colorToolStripMenuItem.Name = "colorToolStripMenuItem";
            this.colorToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.colorToolStripMenuItem.Text = "&Color";
            // 
            // monochromeToolStripMenuItem
            // 
            this.monochromeToolStripMenuItem.Name = "monochromeToolStripMenuItem";
            this.monochromeToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.monochromeToolStripMenuItem.Text = "Monochrome";
            this.monochromeToolStripMenuItem.Click += new System.EventHandler(this.monochrome_Click);
            // 
            // color16ToolStripMenuItem
            // 
            this.color16ToolStripMenuItem.Name = "color16ToolStripMenuItem";
            this.color16ToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.color16ToolStripMenuItem.Text = "16 Colors";
            this.color16ToolStripMenuItem.Click += new System.EventHandler(this.color16_Click);
            // 
            // color256ToolStripMenuItem
            // 
            this.color256ToolStripMenuItem.Name = "color256ToolStripMenuItem";
            this.color256ToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.color256ToolStripMenuItem.Text = "256 Colors";
            this.color256ToolStripMenuItem.Click += new System.EventHandler(this.color256_Click);
            // 
            // color16bitToolStripMenuItem
            // 
            this.color16bitToolStripMenuItem.Name = "color16bitToolStripMenuItem";
            this.color16bitToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.color16bitToolStripMenuItem.Text = "16-bit High Color";
            this.color16bitToolStripMenuItem.Click += new System.EventHandler(this.color16bit_Click);
            // 
            // color24bitToolStripMenuItem
            // 
            this.color24bitToolStripMenuItem.Name = "color24bitToolStripMenuItem";
            this.color24bitToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.color24bitToolStripMenuItem.Text = "24-bit True Color";
            this.color24bitToolStripMenuItem.Click += new System.EventHandler(this.color24bit_Click);
            // 
            // grayscaleToolStripMenuItem
            // 
            this.grayscaleToolStripMenuItem.Name = "grayscaleToolStripMenuItem";
            this.grayscaleToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.grayscaleToolStripMenuItem.Text = "Grayscale";
            this.grayscaleToolStripMenuItem.Click += new System.EventHandler(this.grayscale_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator6,
            this.sessionImageManagerToolStripMenuItem});
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.toolsToolStripMenuItem.MergeIndex = 3;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.MergeIndex = 0;
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(197, 6);
            // 
            // sessionImageManagerToolStripMenuItem
            // 
            this.sessionImageManagerToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("sessionImageManagerToolStripMenuItem.Image")));
            this.sessionImageManagerToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            this.sessionImageManagerToolStripMenuItem.MergeIndex = 1;
            this.sessionImageManagerToolStripMenuItem.Name = "sessionImageManagerToolStripMenuItem";
            this.sessionImageManagerToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.sessionImageManagerToolStripMenuItem.Text = "&Session Image-Manager";
            this.sessionImageManagerToolStripMenuItem.Click += new System.EventHandler(this.imageManagerMini_Click);
            // 
            // frmThumb
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.ControlBox = false;
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmThumb";
            this.Text = "Session Image-Manager";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmThumb_FormClosed);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.frmThumb_DragDrop);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmThumb_Paint);
            this.Resize += new System.EventHandler(this.frmThumb_Resize);
            this.DoubleClick += new System.EventHandler(this.contextSelect_click);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.frmThumb_MouseUp);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmThumb_KeyPress);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.frmThumb_DragEnter);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmThumb_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmThumb_MouseDown);
            this.contextMenuStrip1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
