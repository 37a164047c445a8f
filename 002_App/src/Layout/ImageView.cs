/*
 * The crop frame an editor draws around its picture, with eight resize handles. The picture is
 * drawn HandleSize pixels in from the corner, so the handles, which are centred on the frame's
 * corners and edges, fit in that margin. The frame stays hidden until it first holds a picture's
 * rectangle. A press on a handle tracks the drag until the button is released, resizing the frame
 * within the rectangle it had when the press began.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Layout
{
    public class ImageView
    {
        /// <summary>The frame in content coordinates; callers change it in place.</summary>
        public Rectangle FrameRect;

        private bool frameShown;
        /// <summary>Index of the handle being dragged, or -1.</summary>
        private int dragHandle = -1;

        private static readonly Cursor[] HandleCursors = {
            Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE,
            Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE };

        /// <summary>Half the side of a handle, and the margin the picture is drawn at.</summary>
        public int HandleSize
        {
            get { return 5; }
        }

        public void ShowFrame(bool show)
        {
            frameShown = show;
        }

        private bool Visible
        {
            get { return frameShown |= !FrameRect.IsEmpty; }
        }

        public void Draw(Graphics g)
        {
            if (!Visible)
                return;
            using (Pen pen = new Pen(Color.DimGray))
            {
                pen.DashStyle = DashStyle.Dash;
                g.DrawRectangle(pen, FrameRect);
            }
            for (int i = 0; i < 8; i++)
            {
                Rectangle handle = GetHandleRect(FrameRect, i);
                g.FillRectangle(Brushes.White, handle);
                g.DrawRectangle(Pens.Black, handle);
            }
        }

        /// <summary>Over a handle: sets its resize cursor on the control and returns true.</summary>
        public bool HandleMouseMove(Control control, uint keys, Point pt)
        {
            int handle = HitHandle(pt);
            if (handle < 0)
                return false;
            control.Cursor = HandleCursors[handle];
            return true;
        }

        /// <summary>
        /// A press on a handle resizes the frame until the left button is released and returns
        /// true; with keepRatio the frame keeps its proportions. A press elsewhere returns false.
        /// </summary>
        public bool HandleMouseDown(Control control, Point pt, bool keepRatio, Form owner)
        {
            dragHandle = HitHandle(pt);
            if (dragHandle < 0)
                return false;
            Rectangle bounds = FrameRect;
            Point start = Cursor.Position;
            owner.Capture = true;
            while ((Control.MouseButtons & MouseButtons.Left) != 0)
            {
                Application.DoEvents();
                Point now = Cursor.Position;
                FrameRect = Resize(bounds, dragHandle, now.X - start.X, now.Y - start.Y, keepRatio);
                control.Invalidate();
                System.Threading.Thread.Sleep(10);
            }
            owner.Capture = false;
            return true;
        }

        public void Reset()
        {
            dragHandle = -1;
        }

        /// <summary>Handles are numbered clockwise from the top-left corner.</summary>
        private Rectangle GetHandleRect(Rectangle frame, int handle)
        {
            int[] xs = { frame.Left, frame.Left + frame.Width / 2, frame.Right, frame.Right, frame.Right, frame.Left + frame.Width / 2, frame.Left, frame.Left };
            int[] ys = { frame.Top, frame.Top, frame.Top, frame.Top + frame.Height / 2, frame.Bottom, frame.Bottom, frame.Bottom, frame.Top + frame.Height / 2 };
            return new Rectangle(xs[handle] - HandleSize, ys[handle] - HandleSize, HandleSize * 2, HandleSize * 2);
        }

        private int HitHandle(Point pt)
        {
            if (!Visible)
                return -1;
            for (int i = 0; i < 8; i++)
            {
                if (GetHandleRect(FrameRect, i).Contains(pt))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Moves the frame's sides that the handle holds by (dx, dy), keeping the frame inside
        /// bounds and at least one pixel wide and high.
        /// </summary>
        private static Rectangle Resize(Rectangle bounds, int handle, int dx, int dy, bool keepRatio)
        {
            int left = bounds.Left, top = bounds.Top, right = bounds.Right, bottom = bounds.Bottom;
            if (handle == 0 || handle == 6 || handle == 7) left = Clamp(left + dx, bounds.Left, right - 1);
            if (handle >= 2 && handle <= 4) right = Clamp(right + dx, left + 1, bounds.Right);
            if (handle <= 2) top = Clamp(top + dy, bounds.Top, bottom - 1);
            if (handle >= 4 && handle <= 6) bottom = Clamp(bottom + dy, top + 1, bounds.Bottom);
            if (keepRatio)
                bottom = top + Math.Max(1, (right - left) * bounds.Height / bounds.Width);
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        private static int Clamp(int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }
}
