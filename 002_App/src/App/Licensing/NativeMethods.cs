/*
 * The user32 calls the capture code uses, declared as Windows declares them. Off Windows they
 * resolve to libuser32.so beside the program (stubs/user32.c).
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

namespace App.Licensing
{
    internal static class NativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct NativePoint
        {
            public int X;
            public int Y;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct NativeRect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr WindowFromPoint(NativePoint point);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(out NativePoint point);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowRect(IntPtr hWnd, out NativeRect rect);

        /// <summary>The pointer position in screen coordinates.</summary>
        public static Point GetCursorPosition()
        {
            NativePoint point;
            GetCursorPos(out point);
            return new Point(point.X, point.Y);
        }

        /// <summary>The window's rectangle in screen coordinates, or empty when it cannot be read.</summary>
        public static Rectangle GetWindowBounds(IntPtr hWnd)
        {
            NativeRect rect;
            if (!GetWindowRect(hWnd, out rect))
                return Rectangle.Empty;
            return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
        }
    }
}
