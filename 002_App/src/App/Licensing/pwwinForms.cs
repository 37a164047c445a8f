/*
 * Declares a callback type that returns a Bitmap for a given window handle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App.Licensing
{
    public delegate Bitmap BitmapProvider(IntPtr hwnd);


}
