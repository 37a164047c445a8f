using System;
using System.IO;
using System.Runtime.InteropServices;
using App.Licensing;
using PrintScreen.Properties;
using Xunit;

namespace App.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// Writes the status file beside the tests, pointing at a new folder that holds a manifest of
        /// the given version (none when null). Its job id is one an earlier, killed run left behind.
        /// </summary>
        static void Serve(string version)
        {
            string folder = Path.Combine(Path.GetTempPath(), "UpdateTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            if (version != null)
                File.WriteAllText(Path.Combine(folder, "m.xml"), "<pvplMMmm><AvailableVersion>" + version + "</AvailableVersion></pvplMMmm>");
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateStatus.xml"),
                "<UpdateStatus><NextUpdate>3</NextUpdate><Manifest Name=\"m\" Url=\"file://" + folder + "\" />" +
                "<CurrentBITS>" + Guid.NewGuid() + "</CurrentBITS></UpdateStatus>");
        }

        [Fact]
        public void LowerVersionReturnsFalseAndMovesNextCheck()
        {
            Serve("2.2.9");
            Settings.Default.nextcheck = 0;
            Assert.False(UpdateChecker.Run(false));
            Assert.InRange(new DateTime(Settings.Default.nextcheck) - DateTime.Now, TimeSpan.FromDays(2.99), TimeSpan.FromDays(3));
        }

        [Fact]
        public void MissingManifestThrowsAndKeepsNextCheck()
        {
            Serve(null);
            Settings.Default.nextcheck = 5;
            Assert.Throws<COMException>(() => UpdateChecker.Run(false));
            Assert.Equal(5, Settings.Default.nextcheck);
        }

        /// <summary>
        /// A broken manifest or status file throws its own error, not a later null reference, and
        /// leaves the file free to be written again.
        /// </summary>
        [Fact]
        public void BrokenFilesThrowTheirErrorAndLetGoOfTheFile()
        {
            string manifest = Path.GetTempFileName(), status = Path.GetTempFileName();
            File.WriteAllText(manifest, "<pvplMMmm>");
            File.WriteAllText(status, "<UpdateStatus>");
            Assert.Throws<InvalidOperationException>(() => new ManifestInfo(manifest));
            Assert.Throws<InvalidOperationException>(() => new UpdateStatusFile(status));
            new FileStream(manifest, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
            new FileStream(status, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
        }
    }
}
