/*
 * Declares fixed-layout structs for timestamps, byte progress and RGBA colors. IBackgroundCopyJob
 * uses UIntTriple for GetJobTimes and FileTimeInfo for GetBytesProgress, so field order and
 * packing must stay as declared.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace Layout
{
    #region File System API

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct UIntPair
    {
        public UInt32 X;
        public UInt32 Y;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct UIntTriple
    {
        public UIntPair Creation;
        public UIntPair Modified;
        public UIntPair Accessed;
    }

    /// <summary>
    /// Two 8-byte fields then two 4-byte fields make 24 bytes with no padding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct FileTimeInfo
    {
        public UInt64 Created;
        public UInt64 LastWrite;
        public UInt32 Attributes;
        public UInt32 Flags;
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
