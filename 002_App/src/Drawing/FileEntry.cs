/*
 * A job file's remote and local names, each marshaled as a pointer to a UTF-16 string;
 * IBackgroundCopyJob.AddFileSet takes them, the first passed by ref.
 */
using System.Runtime.InteropServices;

namespace Drawing
{
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct FileEntry
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string RemoteName;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string LocalName;
    }
}
