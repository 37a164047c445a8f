/*
 * Shapes drawn over an editor's picture: an ellipse or a rectangle of a fixed size placed at a
 * point, which can be highlighted, selected and moved.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Drawing
{
    public abstract class Shape
    {
        public Point Location;
        public bool IsSelected;
        public bool IsHighlighted;

        public abstract void Draw(Graphics g);

        public virtual bool HitTest(Point pt)
        {
            throw new NotImplementedException("issue 4");
        }

        public virtual bool IsValid(Control control)
        {
            throw new NotImplementedException("issue 4");
        }
    }

    public class EllipseShape : Shape
    {
        public override void Draw(Graphics g)
        {
            throw new NotImplementedException("issue 4");
        }
    }

    public class RectangleShape : Shape
    {
        public override void Draw(Graphics g)
        {
            throw new NotImplementedException("issue 4");
        }
    }

    public class ShapeCollection : Collection<Shape>
    {
    }
}
