/*
 * Holds two strings, each marshaled as a pointer to a UTF-16 string;
 * IBackgroundCopyJob.GetFileProgress fills one passed by ref.
 */
using System.Runtime.InteropServices;

namespace Drawing
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct FileEntry
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Name;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string Location;
    }
}
