/*
 * Shapes drawn over an editor's picture: an ellipse or a rectangle of a fixed size whose top-left
 * corner is placed at a point. A highlighted shape (under the pointer) is drawn in blue, a
 * selected one in red with a dashed outline.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Drawing
{
    public abstract class Shape
    {
        /// <summary>The size every placed shape has.</summary>
        public static readonly Size DefaultSize = new Size(80, 50);

        public Point Location;
        public bool IsSelected;
        public bool IsHighlighted;

        public Rectangle Bounds
        {
            get { return new Rectangle(Location, DefaultSize); }
        }

        public void Draw(Graphics g)
        {
            using (Pen pen = new Pen(IsSelected ? Color.Red : IsHighlighted ? Color.Blue : Color.Black, 2f))
            {
                if (IsSelected)
                    pen.DashStyle = DashStyle.Dash;
                DrawOutline(g, pen);
            }
        }

        protected abstract void DrawOutline(Graphics g, Pen pen);

        public abstract bool HitTest(Point pt);

        /// <summary>True when the whole shape lies within the control's client area.</summary>
        public bool IsValid(Control control)
        {
            return control.ClientRectangle.Contains(Bounds);
        }
    }

    public class EllipseShape : Shape
    {
        protected override void DrawOutline(Graphics g, Pen pen)
        {
            g.DrawEllipse(pen, Bounds);
        }

        public override bool HitTest(Point pt)
        {
            Rectangle b = Bounds;
            double rx = b.Width / 2.0, ry = b.Height / 2.0;
            double x = (pt.X - (b.Left + rx)) / rx, y = (pt.Y - (b.Top + ry)) / ry;
            return x * x + y * y <= 1.0;
        }
    }

    public class RectangleShape : Shape
    {
        protected override void DrawOutline(Graphics g, Pen pen)
        {
            g.DrawRectangle(pen, Bounds);
        }

        public override bool HitTest(Point pt)
        {
            return Bounds.Contains(pt);
        }
    }

    public class ShapeCollection : Collection<Shape>
    {
    }
}
