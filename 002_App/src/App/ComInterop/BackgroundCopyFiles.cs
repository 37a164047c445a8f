/*
 * Declares a shared name-to-count table, a file's progress struct and two BITS COM interfaces: one
 * enumerates a job's files, the other is the callback a job notifies of its transfer, an error or a
 * change. The interfaces derive from IUnknown, so the runtime calls their methods
 * by slot in declaration order. Reordering or inserting methods would call the wrong native
 * function, and a failing HRESULT from any method is thrown as an exception.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace App.ComInterop
{
    internal class Lookups
    {
        /// <summary>
        /// Not initialized here, so it stays null until something assigns it.
        /// </summary>
        internal static Dictionary<string, int> Counts;
    }

    /// <summary>
    /// 8 + 8 + 4 bytes, padded to 24 by Pack 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct FileProgress
    {
        public UInt64 BytesTotal;
        public UInt64 BytesTransferred;
        public Int32 Completed;
    }

    [ComImport]
    [Guid("CA51E165-C365-424C-8D41-24AAA4FF3C40")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumBackgroundCopyFiles
    {
        void Next(uint count, [MarshalAs(UnmanagedType.Interface)] out App.Callbacks.IBackgroundCopyFile file, out uint fetched);
        void Skip(uint count);
        void Reset();
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyFiles files);
        void GetCount(out uint count);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("97EA99C7-0186-4AD4-8DF9-C5B4E0ED6B22")]
    public interface IBackgroundCopyCallback
    {
        void JobTransferred([MarshalAs(UnmanagedType.Interface)] App.Events.IBackgroundCopyJob job);
        void JobError([MarshalAs(UnmanagedType.Interface)] App.Events.IBackgroundCopyJob job, [MarshalAs(UnmanagedType.Interface)] App.Callbacks.IBackgroundCopyError error);
        void JobModification([MarshalAs(UnmanagedType.Interface)] App.Events.IBackgroundCopyJob job, uint reserved);
    }
}
