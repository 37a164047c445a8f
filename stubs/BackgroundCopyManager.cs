/*
 * Stands in for the Windows BITS service's BackgroundCopyManager COM class, which Mono cannot
 * activate; App.csproj compiles it off Windows in place of src/App/Events/BackgroundCopyManager.cs.
 * Jobs live in this process only. Resume downloads each file with WebClient (http and file
 * addresses) on a worker thread into a temporary file beside its local name; Complete moves the
 * files into place and Cancel deletes them. Only the members the program calls are implemented.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using App.Callbacks;
using Queue;

namespace App.Events
{
    internal class BackgroundCopyManager : IBackgroundCopyManager
    {
        const int BG_E_NOT_FOUND = unchecked((int)0x80200001);
        const int BG_E_ERROR_INFORMATION_UNAVAILABLE = unchecked((int)0x8020000F);
        const int BG_E_HTTP_ERROR_000 = unchecked((int)0x80190000);

        static readonly Dictionary<Guid, Job> jobs = new Dictionary<Guid, Job>();

        public void CreateJob(string displayName, JobType jobType, out Guid jobId, out IBackgroundCopyJob job)
        {
            Job created = new Job(displayName);
            lock (jobs)
                jobs[created.Id] = created;
            jobId = created.Id;
            job = created;
        }

        public void GetJob(ref Guid jobId, out IBackgroundCopyJob job)
        {
            Job found;
            lock (jobs)
                if (!jobs.TryGetValue(jobId, out found))
                    throw new COMException("The requested job was not found.", BG_E_NOT_FOUND);
            job = found;
        }

        /// <summary>
        /// Enumerating jobs and turning an HRESULT into text both throw NotSupportedException in
        /// this stub, whereas the BITS manager lists the jobs and returns message text.
        /// </summary>
        public void EnumJobs(uint flags, out IEnumBackgroundCopyJobs jobs) => throw new NotSupportedException();
        public void GetErrorDescription(int hResult, uint languageId, out string text) => throw new NotSupportedException();

        class Job : IBackgroundCopyJob
        {
            public readonly Guid Id = Guid.NewGuid();
            readonly string displayName;
            /// <summary>Remote address, local name and temporary file of each file.</summary>
            readonly List<string[]> files = new List<string[]>();
            volatile JobState state = JobState.BG_JOB_STATE_SUSPENDED;
            Error error;

            public Job(string displayName)
            {
                this.displayName = displayName;
            }

            public void AddFile(string remoteUrl, string localName)
            {
                string temp = Path.Combine(Path.GetDirectoryName(localName), "BIT" + Guid.NewGuid().ToString("N") + ".tmp");
                files.Add(new string[] { remoteUrl, localName, temp });
            }

            /// <summary>Starts the transfer of a new or failed job; in any other state it does nothing.</summary>
            public void Resume()
            {
                if (state != JobState.BG_JOB_STATE_SUSPENDED && state != JobState.BG_JOB_STATE_ERROR)
                    return;
                state = JobState.BG_JOB_STATE_QUEUED;
                new Thread(Transfer) { IsBackground = true }.Start();
            }

            void Transfer()
            {
                state = JobState.BG_JOB_STATE_TRANSFERRING;
                // DownloadFile fetches each file whole. A Resume after an error therefore
                // downloads every file again from its first byte, while BITS keeps finished files
                // and continues a broken transfer. Any failure here goes straight to the ERROR
                // state, with no retry and no TRANSIENT_ERROR state.
                using (WebClient client = new WebClient())
                    foreach (string[] file in files)
                    {
                        try
                        {
                            client.DownloadFile(file[0], file[2]);
                        }
                        catch (Exception e)
                        {
                            error = new Error(e);
                            state = JobState.BG_JOB_STATE_ERROR;
                            return;
                        }
                    }
                state = JobState.BG_JOB_STATE_TRANSFERRED;
            }

            /// <summary>
            /// Windows starts a downloaded program by its extension; here a file needs its execute
            /// bit, so every file moved into place gets mode 0755.
            /// </summary>
            public void Complete()
            {
                foreach (string[] file in files)
                {
                    File.Delete(file[1]);
                    File.Move(file[2], file[1]);
                    chmod(file[1], 0x1ED);
                }
                Finish(JobState.BG_JOB_STATE_ACKNOWLEDGED);
            }

            public void Cancel()
            {
                foreach (string[] file in files)
                    File.Delete(file[2]);
                Finish(JobState.BG_JOB_STATE_CANCELLED);
            }

            void Finish(JobState final)
            {
                state = final;
                lock (jobs)
                    jobs.Remove(Id);
            }

            public void GetState(out JobState state) => state = this.state;

            public void GetError(out IBackgroundCopyError error)
            {
                if (state != JobState.BG_JOB_STATE_ERROR)
                    throw new COMException("No error information is available.", BG_E_ERROR_INFORMATION_UNAVAILABLE);
                error = this.error;
            }

            public void GetDisplayName(out string displayName) => displayName = this.displayName;

            [DllImport("libc")]
            static extern int chmod(string path, uint mode);

            /// <summary>
            /// These members throw NotSupportedException in this stub, whereas BITS carries them
            /// out. Any code path that reaches one of them fails under this stub.
            /// </summary>
            public void AddFileSet(uint fileCount, ref Drawing.FileEntry fileSet) => throw new NotSupportedException();
            public void EnumFiles(out App.ComInterop.IEnumBackgroundCopyFiles files) => throw new NotSupportedException();
            public void Suspend() => throw new NotSupportedException();
            public void GetId(out Guid jobId) => throw new NotSupportedException();
            public void GetType(out JobType jobType) => throw new NotSupportedException();
            public void GetProgress(out Layout.JobProgress progress) => throw new NotSupportedException();
            public void GetTimes(out Layout.JobTimes times) => throw new NotSupportedException();
            public void GetDescription(out string description) => throw new NotSupportedException();
            public void SetDescription(string description) => throw new NotSupportedException();
            public void SetDisplayName(string displayName) => throw new NotSupportedException();
            public void GetOwner(out string owner) => throw new NotSupportedException();
            public void SetPriority(JobPriority priority) => throw new NotSupportedException();
            public void GetPriority(out JobPriority priority) => throw new NotSupportedException();
            public void SetNotifyFlags(uint flags) => throw new NotSupportedException();
            public void GetNotifyFlags(out uint flags) => throw new NotSupportedException();
            public void SetNotifyInterface(object callback) => throw new NotSupportedException();
            public void GetNotifyInterface(out object callback) => throw new NotSupportedException();
            public void SetMinimumRetryDelay(uint seconds) => throw new NotSupportedException();
            public void GetMinimumRetryDelay(out uint seconds) => throw new NotSupportedException();
            public void SetNoProgressTimeout(uint seconds) => throw new NotSupportedException();
            public void GetNoProgressTimeout(out uint seconds) => throw new NotSupportedException();
            public void GetErrorCount(out uint count) => throw new NotSupportedException();
            public void SetProxySettings(ProxyUsage usage, string proxyList, string bypassList) => throw new NotSupportedException();
            public void GetProxySettings(out ProxyUsage usage, out string proxyList, out string bypassList) => throw new NotSupportedException();
            public void TakeOwnership() => throw new NotSupportedException();
        }

        /// <summary>
        /// A failed transfer as BITS reports it: an HTTP status becomes BG_E_HTTP_ERROR_nnn, any other
        /// failure the HRESULT of its innermost exception (a missing file gives 0x80070002).
        /// </summary>
        class Error : IBackgroundCopyError
        {
            readonly BackgroundErrorContext context;
            readonly int code;

            public Error(Exception e)
            {
                HttpWebResponse response = (e as WebException)?.Response as HttpWebResponse;
                Exception inner = e.GetBaseException();
                code = response != null ? BG_E_HTTP_ERROR_000 | (int)response.StatusCode : inner.HResult;
                context = response != null || inner is FileNotFoundException || inner is DirectoryNotFoundException
                    ? BackgroundErrorContext.BG_ERROR_CONTEXT_REMOTE_FILE : BackgroundErrorContext.BG_ERROR_CONTEXT_GENERAL_TRANSPORT;
            }

            public void GetError(out BackgroundErrorContext context, out int code)
            {
                context = this.context;
                code = this.code;
            }

            public void GetFile(out IBackgroundCopyFile file) => throw new NotSupportedException();
            public void GetErrorDescription(uint languageId, out string description) => throw new NotSupportedException();
            public void GetErrorContextDescription(uint languageId, out string description) => throw new NotSupportedException();
            public void GetProtocol(out string protocol) => throw new NotSupportedException();
        }
    }
}
