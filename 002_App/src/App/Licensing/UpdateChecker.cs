/*
 * Checks the update server's manifest for a newer version and, when the user agrees, downloads
 * and starts it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using App.Callbacks;
using App.Events;
using Queue;

namespace App.Licensing
{
    /// <summary>
    /// Run downloads the manifest named in a status file kept beside the program and compares its
    /// three-part version with the running assembly's. When the manifest's version is newer, Run
    /// asks the user, then downloads the patch the manifest names and starts it. Both downloads go
    /// through Download, which drives a BITS job and polls it until it ends. The status file keeps
    /// the running job's id, so a run that stops mid-download lets the next run take that job over
    /// through OpenUnfinishedJob. A failed download throws a COMException out of Run, and the
    /// status file is closed on every path.
    /// </summary>
    internal class UpdateChecker
    {
        /// <summary>
        /// GetJob raises this code when no job has the given id; OpenUnfinishedJob treats only this
        /// code as no job and lets other errors through.
        /// </summary>
        const int BG_E_NOT_FOUND = unchecked((int)0x80200001);

        /// <summary>True when a newer version was started and the program should end.</summary>
        public static bool Run(bool interactive)
        {
            UpdateStatusFile status = new UpdateStatusFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateStatus.xml"));
            try
            {
                IBackgroundCopyManager manager = (IBackgroundCopyManager)new BackgroundCopyManager();
                LinkEntry link = status.ManifestInfo;
                // With Url "base" and Name "app", the manifest comes from "base/app.xml" and is
                // saved as app.xml in the temporary folder.
                ManifestInfo manifest = new ManifestInfo(Download(manager, status, link.Url + "/" + link.Name + ".xml", link.Name + ".xml"));
                VersionInfo available = ParseVersion(manifest.AvailableVersion);
                // The next check is set only after the manifest has arrived; a failed download
                // throws before this line and leaves the stored time unchanged.
                PrintScreen.Properties.Settings.Default.nextcheck = DateTime.Now.AddDays(status.NextUpdate).Ticks;
                PrintScreen.Properties.Settings.Default.Save();
                // ToString(3) gives Major.Minor.Build, the three parts ParseVersion reads.
                string current = typeof(UpdateChecker).Assembly.GetName().Version.ToString(3);
                if (!IsNewer(available, ParseVersion(current)))
                {
                    if (interactive)
                        MessageBox.Show("Version " + current + " is up to date.", Application.ProductName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                if (Ask(manifest) != UpdateAction.ApplyUpdate)
                    return false;
                LinkEntry patch = manifest.Patch;
                Process.Start(Download(manager, status, patch.Url + "/" + patch.Name, patch.Name));
                return true;
            }
            finally
            {
                status.Close();
            }
        }

        static UpdateAction Ask(ManifestInfo manifest)
        {
            string text = string.Format("Version {0}, released {1}, is available.\n\n{2}\n\nMore information: {3}\n\n" +
                "Download and install it now?", manifest.AvailableVersion, manifest.ReleaseDate, manifest.Message, manifest.MoreUrl);
            DialogResult answer = MessageBox.Show(text, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return answer == DialogResult.Yes ? UpdateAction.ApplyUpdate : UpdateAction.ContinueExecution;
        }

        /// <summary>
        /// Downloads remoteUrl to fileName in the temporary folder through a BITS job and returns the
        /// local path. The status file holds the job's id while it runs, so a check that finds an
        /// unfinished job of the same file takes that job over.
        /// </summary>
        static string Download(IBackgroundCopyManager manager, UpdateStatusFile status, string remoteUrl, string fileName)
        {
            string localPath = Path.Combine(Path.GetTempPath(), fileName);
            IBackgroundCopyJob job = OpenUnfinishedJob(manager, status, fileName);
            if (job == null)
            {
                Guid jobId;
                manager.CreateJob(fileName, JobType.BG_JOB_TYPE_DOWNLOAD, out jobId, out job);
                job.AddFile(remoteUrl, localPath);
                status.Identifier = jobId;
            }
            // New BITS jobs start suspended, and a job taken over may be suspended too, so both
            // paths need Resume.
            job.Resume();
            JobState state;
            job.GetState(out state);
            while (state != JobState.BG_JOB_STATE_TRANSFERRED && state != JobState.BG_JOB_STATE_ERROR)
            {
                Thread.Sleep(100);
                job.GetState(out state);
            }
            // The id is cleared whether the job succeeded or failed, so the next run starts a new
            // job instead of looking for this one.
            status.Identifier = Guid.Empty;
            if (state == JobState.BG_JOB_STATE_TRANSFERRED)
            {
                // Complete makes BITS hand the finished file over at localPath.
                job.Complete();
                return localPath;
            }
            IBackgroundCopyError error;
            job.GetError(out error);
            BackgroundErrorContext context;
            int code;
            error.GetError(out context, out code);
            // The job is cancelled before throwing so it does not stay queued; the COMException
            // carries the BITS code as its ErrorCode.
            job.Cancel();
            throw new COMException(string.Format("Download of {0} failed ({1}, 0x{2:X8}).", remoteUrl, context, code), code);
        }

        /// <summary>
        /// The job named in the status file when it is still held and downloads fileName; one of
        /// another file is cancelled. Null when there is none.
        /// </summary>
        static IBackgroundCopyJob OpenUnfinishedJob(IBackgroundCopyManager manager, UpdateStatusFile status, string fileName)
        {
            Guid jobId = status.Identifier;
            if (jobId == Guid.Empty)
                return null;
            IBackgroundCopyJob job;
            try
            {
                manager.GetJob(ref jobId, out job);
            }
            catch (COMException e) when (e.ErrorCode == BG_E_NOT_FOUND)
            {
                return null;
            }
            string name;
            job.GetDisplayName(out name);
            // A job with another display name belongs to a different download, so it is cancelled
            // and Download creates a fresh job for this file.
            if (name == fileName)
                return job;
            job.Cancel();
            return null;
        }

        static VersionInfo ParseVersion(string text)
        {
            // "2.1.7" gives 2, 1 and 7; any parts after the third are ignored, and fewer than
            // three parts throw.
            string[] parts = text.Split('.');
            VersionInfo version;
            version.Major = UInt32.Parse(parts[0]);
            version.Minor = UInt32.Parse(parts[1]);
            version.Build = UInt32.Parse(parts[2]);
            return version;
        }

        /// <summary>
        /// The versions are compared part by part, stopping at the first difference: 2.1.0 is newer
        /// than 2.0.9 because 1 &gt; 0, and equal versions are not newer.
        /// </summary>
        static bool IsNewer(VersionInfo a, VersionInfo b)
        {
            if (a.Major != b.Major)
                return a.Major > b.Major;
            if (a.Minor != b.Minor)
                return a.Minor > b.Minor;
            return a.Build > b.Build;
        }
    }
}
