/*
 * The preview the Session Image-Manager shows while a press is held: a borderless window with a
 * picture and its caption.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App.Licensing
{
    internal class ImagePanel : Form
    {
        public void SetPanelWidth(int width) { throw new NotImplementedException("issue 7"); }
        public void SetPanelHeight(int height) { throw new NotImplementedException("issue 7"); }
        public void SetPanelLocation(Point location) { throw new NotImplementedException("issue 7"); }
        public Point GetPanelLocation() { throw new NotImplementedException("issue 7"); }
        public void SetBannerImage(Image image) { throw new NotImplementedException("issue 7"); }
        public void SetCaption(string caption) { throw new NotImplementedException("issue 7"); }
        public void ShowAt(int x, int y, TransitionEffect effect) { throw new NotImplementedException("issue 7"); }
        public void HideWith(TransitionEffect effect) { throw new NotImplementedException("issue 7"); }
    }
}
