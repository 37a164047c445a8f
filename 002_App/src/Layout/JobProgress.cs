/*
 * Declares fixed-layout structs for a job's timestamps, its progress and RGBA colors.
 * IBackgroundCopyJob uses JobTimes for GetTimes and JobProgress for GetProgress, so field order
 * and packing must stay as declared.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Layout
{
    #region Background Copy API

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct JobTimes
    {
        public System.Runtime.InteropServices.ComTypes.FILETIME CreationTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME ModificationTime;
        public System.Runtime.InteropServices.ComTypes.FILETIME TransferCompletionTime;
    }

    /// <summary>
    /// Two 8-byte fields then two 4-byte fields make 24 bytes with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct JobProgress
    {
        public UInt64 BytesTotal;
        public UInt64 BytesTransferred;
        public UInt32 FilesTotal;
        public UInt32 FilesTransferred;
    }

    #endregion
}

namespace App.Licensing
{
    #region Graphics API
    /// <summary>
    /// Pack 1 keeps this at exactly 4 bytes, in the order Red, Green, Blue, Alpha.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct ColorRgba
    {
        public byte Red;
        public byte Green;
        public byte Blue;
        public byte Alpha;
    }
    #endregion
}
