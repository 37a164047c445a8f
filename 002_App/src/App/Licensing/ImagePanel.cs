/*
 * The preview the Session Image-Manager shows while a press is held: a borderless window with a
 * picture and its caption.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace App.Licensing
{
    internal class ImagePanel : Form
    {
        /// <summary>Number of sizes ExpandCollapse passes through on its way to full size or back.</summary>
        private const int TransitionSteps = 5;
        /// <summary>Gap in pixels between the panel edge and the picture.</summary>
        private const int PictureMargin = 10;
        private Rectangle panelBounds = Rectangle.Empty;
        private Image bannerImage;
        private string caption = "";

        public ImagePanel()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true);
        }

        /// <summary>The panel only shows; the image manager keeps the focus and the held press.</summary>
        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void SetPanelWidth(int width) { panelBounds.Width = width; }
        public void SetPanelHeight(int height) { panelBounds.Height = height; }
        public void SetPanelLocation(Point location) { panelBounds.Location = location; }
        public Point GetPanelLocation() { return panelBounds.Location; }

        public void SetBannerImage(Image image)
        {
            bannerImage = image;
            Invalidate();
        }

        public void SetCaption(string caption)
        {
            this.caption = caption ?? "";
            Invalidate();
        }

        /// <summary>
        /// Shows the panel at full size with its top-left corner at (x, y). ExpandCollapse grows a
        /// hidden panel from the centre of that rectangle; a panel already shown, and every other
        /// effect, takes the full size at once.
        /// </summary>
        public void ShowAt(int x, int y, TransitionEffect effect)
        {
            panelBounds.Location = new Point(x, y);
            if (effect == TransitionEffect.ExpandCollapse && !Visible)
            {
                for (int step = 1; step < TransitionSteps; step++)
                    ShowStep(step);
            }
            Bounds = panelBounds;
            if (!Visible)
                Show();
            Refresh();
        }

        /// <summary>
        /// Hides a shown panel. ExpandCollapse first shrinks it towards its centre in the same steps
        /// it grew; other effects hide it at once.
        /// </summary>
        public void HideWith(TransitionEffect effect)
        {
            if (!Visible)
                return;
            if (effect == TransitionEffect.ExpandCollapse)
            {
                for (int step = TransitionSteps - 1; step > 0; step--)
                    ShowStep(step);
            }
            Hide();
        }

        /// <summary>Shows the panel at step / TransitionSteps of its full size, centred on it.</summary>
        private void ShowStep(int step)
        {
            int width = Math.Max(1, panelBounds.Width * step / TransitionSteps);
            int height = Math.Max(1, panelBounds.Height * step / TransitionSteps);
            Bounds = new Rectangle(panelBounds.X + (panelBounds.Width - width) / 2,
                panelBounds.Y + (panelBounds.Height - height) / 2, width, height);
            if (!Visible)
                Show();
            Refresh();
            Thread.Sleep(20);
        }

        /// <summary>
        /// Draws the picture inside the margin, scaled to the panel's current size, with the
        /// caption on a dark band across its top and a frame around the panel.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle inner = new Rectangle(PictureMargin, PictureMargin, ClientSize.Width - 2 * PictureMargin, ClientSize.Height - 2 * PictureMargin);
            if (bannerImage != null && inner.Width > 0 && inner.Height > 0)
            {
                g.DrawImage(bannerImage, inner);
                int band = Math.Min(inner.Height, Font.Height + 4);
                using (Brush brush = new SolidBrush(Color.FromArgb(160, Color.Black)))
                    g.FillRectangle(brush, inner.X, inner.Y, inner.Width, band);
                TextRenderer.DrawText(g, caption, Font, new Rectangle(inner.X + 4, inner.Y, inner.Width - 8, band),
                    Color.White, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
            }
            g.DrawRectangle(Pens.Black, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }
    }
}
