/*
 * Declares error-context and proxy-usage codes and two IUnknown COM interfaces of the BITS
 * service. IBackgroundCopyFile gives a job file's remote and local names and its progress;
 * IBackgroundCopyError gives a transfer error's context and code, the file it happened on, its
 * descriptions and the protocol. Methods are called by slot in declaration order. The
 * marshaler copies each out string marked LPWStr into a .NET string and frees the native buffer
 * with CoTaskMemFree.
 */
using System;
using System.Runtime.InteropServices;

namespace App.Callbacks
{
	#region Enumerations

	public enum BackgroundErrorContext : int
	{
		BG_ERROR_CONTEXT_NONE                    = 0,
		BG_ERROR_CONTEXT_UNKNOWN                 = 1,
		BG_ERROR_CONTEXT_GENERAL_QUEUE_MANAGER   = 2,
		BG_ERROR_CONTEXT_QUEUE_MANAGER_NOTIFICATION  = 3,
		BG_ERROR_CONTEXT_LOCAL_FILE              = 4,
		BG_ERROR_CONTEXT_REMOTE_FILE             = 5,
		BG_ERROR_CONTEXT_GENERAL_TRANSPORT       = 6,
	}

	public enum ProxyUsage : int
	{
		BG_JOB_PROXY_USAGE_PRECONFIG = 0,
		BG_JOB_PROXY_USAGE_NO_PROXY  = 1,
		BG_JOB_PROXY_USAGE_OVERRIDE  = 2,
	}
	
    #endregion

    #region Interfaces

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("01B7BD23-FB88-4A77-8490-5891D3E4653A")]
    public interface IBackgroundCopyFile
    {
        void GetRemoteName([MarshalAs(UnmanagedType.LPWStr)] out string remoteName);
        void GetLocalName([MarshalAs(UnmanagedType.LPWStr)] out string localName);
        /// <summary>
        /// Fills a FileProgress with total bytes, transferred bytes and whether the file is complete.
        /// </summary>
        void GetProgress(out App.ComInterop.FileProgress progress);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("19C613A0-FCB8-4F28-81AE-897C3D078F81")]
    public interface IBackgroundCopyError
    {
        /// <summary>
        /// UnmanagedType.Error marshals the code as an HRESULT int, separate from the HRESULT of
        /// the call itself.
        /// </summary>
        void GetError(out BackgroundErrorContext context, [MarshalAs(UnmanagedType.Error)] out int code);
        void GetFile([MarshalAs(UnmanagedType.Interface)] out IBackgroundCopyFile file);
        void GetErrorDescription(uint languageId, [MarshalAs(UnmanagedType.LPWStr)] out string description);
        void GetErrorContextDescription(uint languageId, [MarshalAs(UnmanagedType.LPWStr)] out string description);
        void GetProtocol([MarshalAs(UnmanagedType.LPWStr)] out string protocol);
    }

    #endregion
}
