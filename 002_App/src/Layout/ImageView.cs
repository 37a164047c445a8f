/*
 * The crop frame an editor draws around its picture, with resize handles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Layout
{
    public class ImageView
    {
        /// <summary>The frame in content coordinates; callers change it in place.</summary>
        public Rectangle FrameRect;

        /// <summary>Size of a resize handle, and the margin the picture is drawn at.</summary>
        public int HandleSize
        {
            get { return 4; }
        }

        public void ShowFrame(bool show)
        {
            throw new NotImplementedException("issue 4");
        }

        public void Draw(Graphics g)
        {
            throw new NotImplementedException("issue 4");
        }

        public bool HandleMouseMove(Control control, uint keys, Point pt)
        {
            throw new NotImplementedException("issue 4");
        }

        public bool HandleMouseDown(Control control, Point pt, bool keepRatio, Form owner)
        {
            throw new NotImplementedException("issue 4");
        }

        public void Reset()
        {
            throw new NotImplementedException("issue 4");
        }
    }
}
