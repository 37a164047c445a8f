/*
 * Declares a shared name-to-count table, a progress struct and two COM interfaces for listing and
 * queuing transfer jobs. The interfaces derive from IUnknown, so the runtime calls their methods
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
    public struct TransferStats
    {
        public UInt64 BytesTotal;
        public UInt64 BytesTransferred;
        public Int32 Percent;
    }

    [ComImport]
    [Guid("CA51E165-C365-424C-8D41-24AAA4FF3C40")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IJobCollection
    {
        void GetJobAt(uint index, [MarshalAs(UnmanagedType.Interface)] out App.Callbacks.IBackgroundCopyError item, out uint fetched);
        void RemoveJobAt(uint index);
        void ClearJobs();
        void CloneCollection([MarshalAs(UnmanagedType.Interface)] out IJobCollection collection);
        void GetJobCount(out uint count);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("97EA99C7-0186-4AD4-8DF9-C5B4E0ED6B22")]
    public interface IJobQueue
    {
        void AddJob([MarshalAs(UnmanagedType.Interface)] App.Events.IBackgroundCopyJob job);
        void ReplaceJob([MarshalAs(UnmanagedType.Interface)] App.Events.IBackgroundCopyJob job, [MarshalAs(UnmanagedType.Interface)] App.Callbacks.IBackgroundCopyErrors errors);
        void SetJobPriority([MarshalAs(UnmanagedType.Interface)] App.Events.IBackgroundCopyJob job, uint priority);
    }
}
