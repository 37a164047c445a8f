/*
 * Declares job states, priorities and types, plus the COM interfaces that create, enumerate and
 * drive background download jobs. IBackgroundCopyManager creates a job or reopens one by its Guid. The job
 * then takes remote-to-local file pairs through AddFile, is controlled through Resume, Suspend,
 * Cancel and Complete, and reports state, progress, times and errors through its getters.
 * IEnumBackgroundCopyJobs lists the jobs. All interfaces derive from IUnknown, so their methods are
 * called by slot in declaration order, and a failing HRESULT is thrown as a COMException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Queue
{
    #region Enumerations

    /// <summary>
    /// States are numbered 0 to 8 in declaration order; code that stores or compares them as ints
    /// depends on these numbers.
    /// </summary>
    public enum JobState : int
	{
		BG_JOB_STATE_QUEUED         = 0,
		BG_JOB_STATE_CONNECTING     = 1,
		BG_JOB_STATE_TRANSFERRING   = 2,
		BG_JOB_STATE_SUSPENDED      = 3,
		BG_JOB_STATE_ERROR          = 4,
		BG_JOB_STATE_TRANSIENT_ERROR  = 5,
		BG_JOB_STATE_TRANSFERRED    = 6,
		BG_JOB_STATE_ACKNOWLEDGED   = 7,
		BG_JOB_STATE_CANCELLED      = 8,
	}

    /// <summary>
    /// Numbers rise from FOREGROUND at 0 to LOW at 3.
    /// </summary>
    public enum JobPriority : int
    {
        BG_JOB_PRIORITY_FOREGROUND = 0,
        BG_JOB_PRIORITY_HIGH       = 1,
        BG_JOB_PRIORITY_NORMAL     = 2,
        BG_JOB_PRIORITY_LOW        = 3,
    }
    #endregion

    #region Interfaces
    [ComImport]
    [Guid("1AF4F612-3B71-466F-8F58-7B6F73AC57AD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumBackgroundCopyJobs
    {
        void Next(uint count, [MarshalAs(UnmanagedType.Interface)] out App.Events.IBackgroundCopyJob job, out uint fetched);
        void Skip(uint count);
        void Reset();
        void Clone([MarshalAs(UnmanagedType.Interface)] out IEnumBackgroundCopyJobs jobs);
        void GetCount(out uint count);
    }
    #endregion
}

namespace App.Events
{
    #region Enumerations
	/// <summary>
	/// DOWNLOAD is the only member, so CreateJob is always passed 0 for its type.
	/// </summary>
	public enum JobType : int
	{
		BG_JOB_TYPE_DOWNLOAD = 0,
	}
    #endregion

    #region Interfaces
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5CE34C0D-0DC9-4C1F-897C-DAA1B78CEE7C")]
    internal interface IBackgroundCopyManager
    {
        /// <summary>
        /// Returns both the new job's Guid, which GetJob accepts later, and its interface.
        /// </summary>
        void CreateJob([MarshalAs(UnmanagedType.LPWStr)] string displayName, JobType jobType, out Guid jobId, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob job);
        /// <summary>
        /// jobId is passed by reference, so the native method receives a pointer to the Guid.
        /// </summary>
        void GetJob(ref Guid jobId, [MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyJob job);
        void EnumJobs(uint flags, [MarshalAs(UnmanagedType.Interface)] out Queue.IEnumBackgroundCopyJobs jobs);
        /// <summary>
        /// Turns an HRESULT plus a language id into message text.
        /// </summary>
        void GetErrorDescription([MarshalAs(UnmanagedType.Error)] int hResult, uint languageId, [MarshalAs(UnmanagedType.LPWStr)] out string text);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("37668D37-507E-4160-9316-26306D150B12")]
    public interface IBackgroundCopyJob
    {
        void AddFileSet(uint fileCount, ref Drawing.FileEntry fileSet);
        /// <summary>
        /// Takes the remote URL first and the local file name second.
        /// </summary>
        void AddFile([MarshalAs(UnmanagedType.LPWStr)] string remoteUrl, [MarshalAs(UnmanagedType.LPWStr)] string localName);
        void EnumFiles([MarshalAs(UnmanagedType.Interface)] out App.ComInterop.IEnumBackgroundCopyFiles files);
        void Suspend();
        void Resume();
        void Cancel();
        void Complete();
        void GetId(out Guid jobId);
        void GetType(out JobType jobType);
        /// <summary>
        /// Fills a JobProgress with two 64-bit and two 32-bit fields.
        /// </summary>
        void GetProgress(out Layout.JobProgress progress);
        void GetTimes(out Layout.JobTimes times);
        void GetState(out Queue.JobState state);
        void GetError([MarshalAs(UnmanagedType.Interface)] out App.Callbacks.IBackgroundCopyError error);
        void GetDescription([MarshalAs(UnmanagedType.LPWStr)] out string description);
        void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string description);
        void GetDisplayName([MarshalAs(UnmanagedType.LPWStr)] out string displayName);
        void SetDisplayName([MarshalAs(UnmanagedType.LPWStr)] string displayName);
        void GetOwner([MarshalAs(UnmanagedType.LPWStr)] out string owner);
        void SetPriority(Queue.JobPriority priority);
        void GetPriority(out Queue.JobPriority priority);
        void SetNotifyFlags(uint flags);
        void GetNotifyFlags(out uint flags);
        /// <summary>
        /// Accepts any object marshaled as its IUnknown pointer; GetNotifyInterface returns it the
        /// same way.
        /// </summary>
        void SetNotifyInterface([MarshalAs(UnmanagedType.IUnknown)] object callback);
        void GetNotifyInterface([MarshalAs(UnmanagedType.IUnknown)] out object callback);
        /// <summary>
        /// Both delay values here and the timeout values below are in seconds.
        /// </summary>
        void SetMinimumRetryDelay(uint seconds);
        void GetMinimumRetryDelay(out uint seconds);
        void SetNoProgressTimeout(uint seconds);
        void GetNoProgressTimeout(out uint seconds);
        void GetErrorCount(out uint count);
        void SetProxySettings(App.Callbacks.ProxyUsage usage, [MarshalAs(UnmanagedType.LPWStr)] string proxyList, [MarshalAs(UnmanagedType.LPWStr)] string bypassList);
        void GetProxySettings(out App.Callbacks.ProxyUsage usage, [MarshalAs(UnmanagedType.LPWStr)] out string proxyList, [MarshalAs(UnmanagedType.LPWStr)] out string bypassList);
        void TakeOwnership();
    }
    #endregion
}
