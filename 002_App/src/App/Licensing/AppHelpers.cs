/*
 * Small helpers shared by the forms: the error message box, rectangle normalisation and the
 * shortcut keys of a child window's own menu items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace App.Licensing
{
    internal static class AppHelpers
    {
        public static void ShowError(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// A rectangle dragged up or left has a negative width or height; the result covers the
        /// same screen area with a positive size.
        /// </summary>
        public static Rectangle NormalizeRect(Rectangle rect)
        {
            return Rectangle.FromLTRB(Math.Min(rect.Left, rect.Right), Math.Min(rect.Top, rect.Bottom),
                Math.Max(rect.Left, rect.Right), Math.Max(rect.Top, rect.Bottom));
        }

        /// <summary>Clicks the first of items whose shortcut keys are keyData; false when none has them.</summary>
        public static bool ClickShortcut(Keys keyData, params ToolStripMenuItem[] items)
        {
            foreach (ToolStripMenuItem item in items)
            {
                if (item.ShortcutKeys == keyData)
                {
                    item.PerformClick();
                    return true;
                }
            }
            return false;
        }
    }

    internal static class Logger
    {
        /// <summary>Appends a timestamped line to the program's log file in the user's application data.</summary>
        public static void LogMessage(string message)
        {
            string folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName);
            System.IO.Directory.CreateDirectory(folder);
            System.IO.File.AppendAllText(System.IO.Path.Combine(folder, "log.txt"),
                string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, message, Environment.NewLine));
        }
    }
}
