/*
 * Copies pixels from the screen: a window as it is shown, or any screen rectangle.
 */
using System;
using System.Drawing;

namespace App.Licensing
{
    internal class CaptureService
    {
        /// <summary>A bitmap of the window's rectangle as it is on screen.</summary>
        public Bitmap CaptureWindow(IntPtr hwnd)
        {
            Rectangle bounds = NativeMethods.GetWindowBounds(hwnd);
            return CopyFromScreen(bounds, new Bitmap(bounds.Width, bounds.Height));
        }

        /// <summary>A bitmap of the screen rectangle, at the resolution of the given graphics.</summary>
        public Bitmap CaptureRegion(Rectangle rect, Graphics g)
        {
            return CopyFromScreen(rect, new Bitmap(rect.Width, rect.Height, g));
        }

        private static Bitmap CopyFromScreen(Rectangle rect, Bitmap bitmap)
        {
            using (Graphics bg = Graphics.FromImage(bitmap))
            {
                bg.CopyFromScreen(rect.Location, Point.Empty, rect.Size);
            }
            return bitmap;
        }
    }

    /// <summary>
    /// What the program shares across its windows: the capture service behind the editors'
    /// capture mode.
    /// </summary>
    internal class AppContext
    {
        private readonly CaptureService captureService;
        private readonly BitmapProvider windowProvider;

        public AppContext(CaptureService service)
        {
            captureService = service;
            windowProvider = service.CaptureWindow;
        }

        public Bitmap CaptureWindow(IntPtr hwnd)
        {
            return windowProvider(hwnd);
        }

        public Bitmap CaptureRegion(Rectangle rect, Graphics g)
        {
            return captureService.CaptureRegion(rect, g);
        }
    }
}
