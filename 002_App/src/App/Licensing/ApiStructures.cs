/*
 * Declares plain value structs for points, sizes, margins, and window, hook, notification and
 * input data; none has methods, and nothing here fills or reads them. C# gives every struct
 * sequential layout unless told otherwise, so the structs with and without the StructLayout
 * attribute are laid out the same way, with fields in declaration order.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace App.Licensing
{
    #region API Structures
        [StructLayout(LayoutKind.Sequential)]
        internal struct Coordinates
        {
            public int X;
            public int Y;
        }

        internal struct Dimensions
        {
            public int Width;
            public int Height;
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct Margins
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        internal struct WindowMetrics
        {
            public IntPtr Handle;
            public int Flags;
            /// <summary>
            /// Rectangle is itself four ints, so Bounds sits as 16 bytes between Flags and Left.
            /// </summary>
            public Rectangle Bounds;
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
            public int Style;
            public int Count;
            public int Index;
            public int Mode;
            public int Extra;
            public int Flag;
        }

        internal struct HookData
        {
            public uint ProcessId;
            public uint ThreadId;
            public IntPtr Window;
            public uint Flags;
        }

        internal struct NotifyData
        {
            public IntPtr Owner;
            public int Id;
            public IntPtr Callback;
            public IntPtr Data;
            public int Options;
            public int Timeout;
            public int Version;
        }
    #endregion

    #region MemoryAllocateMethod
    [StructLayout(LayoutKind.Sequential)]

    struct InputRecord
    {
        public ulong Timestamp;
        public char Key;
        /// <summary>
        /// The string field makes this struct non-blittable, so passing it to native code needs the
        /// marshaler to convert and copy it.
        /// </summary>
        public string Text;
        public int Repeat;
        public ulong Reserved;
        public uint Modifiers;
        public char Character;
        public int Count;
    }

    #endregion


}
