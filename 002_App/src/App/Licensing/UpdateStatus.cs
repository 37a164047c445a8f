/*
 * Persists update-check state as XML and reads a separate update manifest, both through
 * XmlSerializer. UpdateStatusFile opens the status file, or creates a hidden default one when it
 * is missing, and keeps the stream open so that each setter rewrites the file in place.
 * ManifestInfo reads a manifest file once and only exposes its fields.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using System.Security;

namespace App.Licensing {

	internal class UpdateStatusFile {
		Guid jobId;
		UpdateStatus u;
		/// <summary>
		/// Stays open for the object's lifetime, so that save() can rewrite the file without
		/// reopening it.
		/// </summary>
		Stream s;
		XmlSerializer xs = new XmlSerializer(typeof(UpdateStatus));
		/// <summary>
		/// Static, so every instance shares the last path passed to the constructor.
		/// </summary>
		static string statusPath;

		public UpdateStatusFile(string sp) {
			statusPath = sp;
			try {
				open();
			} 
			catch (FileNotFoundException ) {
				create();
			}
			// An identifier that is not a valid GUID falls back to Guid.Empty rather than failing
			// construction.
			try {
				jobId = new Guid(u.CurrentBits);
			} catch (FormatException ) {
				jobId = Guid.Empty;
			}
		}

		public string Originator {
			get {return u.Originator;}
		}

		public LinkEntry ManifestInfo {
			get {return u.Manifest;}
		}

		public string FilePath {
			get {return statusPath;}
		}

		public int NextUpdate {
			get {return u.NextUpdate;}
			set {
				u.NextUpdate = value;
				save();
			}
		}

		public Guid Identifier {
			get {return jobId;}
			set {
				jobId = value;
				u.CurrentBits = jobId.ToString();
				save();
			}
		}

		/// <summary>
		/// Closes the file, so that a later instance can open it again.
		/// </summary>
		public void Close() {
			s.Close();
		}

		void open() {
			s = new FileStream(statusPath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
			try {
				u = (UpdateStatus) xs.Deserialize(s);
			} catch {
				s.Close();
				throw;
			}
		}

		void makeDefault() {
			u = new UpdateStatus();
			u.NextUpdate = 1;
			u.Manifest.Name = "pwps0203";
			u.Manifest.Url = "http://www.vendor.example/updates";
			u.CurrentBits = String.Empty;
			Assembly cea = Assembly.GetEntryAssembly();
			byte[] publicKeyToken = cea.GetName().GetPublicKeyToken();
			// The token bytes become hex with the dashes removed, e.g. {0xAB, 0x01} gives "AB-01"
			// and then "AB01".
			string publicKeyTokenStr = BitConverter.ToString(publicKeyToken).Replace("-", String.Empty);
			// No token means the exe is not strong-named, so no default file is produced.
			if (publicKeyTokenStr == String.Empty)
				throw new SecurityException("Exe assembly must be strong named to produce a default UpdateStaus.xml file.");
			u.Originator = publicKeyTokenStr;
		}

		void create() {
			makeDefault();
			s = new FileStream(statusPath, FileMode.CreateNew, FileAccess.Write, FileShare.Read);
			save();
			// The hidden attribute is set only after the default content has been written.
			File.SetAttributes(statusPath, FileAttributes.Hidden);
		}

		void save() {
			s.Position = 0;
			xs.Serialize(s,u);
			// Truncates at the end of the new XML, so a shorter document drops the old trailing
			// bytes: 480 bytes written over 500 leaves 480.
			s.SetLength(s.Position);
		}
	}

	[XmlRoot("UpdateStatus", Namespace="", IsNullable=false)]
	public class UpdateStatus {
		[XmlElement("Originator")]
		public string Originator;

		[XmlElement("NextUpdate")]
		public int NextUpdate;

		[XmlElement("Manifest")]
		public LinkEntry Manifest;

		[XmlElement("CurrentBITS")]
		public string CurrentBits;
	}

	public class ManifestInfo {
		UpdateManifest manifest;
		XmlSerializer xs = new XmlSerializer(typeof(UpdateManifest));

		public ManifestInfo(string manifestInfoPath) {
			try {
				open(manifestInfoPath);
			}
			catch {
				Logger.LogMessage("cannot open file in ManifestInfo");
				throw;
			}
		}

		public string AvailableVersion {
			get {return manifest.Version;}
		}

		public LinkEntry Patch {
			get {return manifest.Patch;}
		}

		public string ReleaseDate {
			get {return manifest.ReleaseDate;}
		}

		public string Message {
			get {return manifest.Message;}
		}

		public string MoreUrl {
			get {return manifest.MoreUrl;}
		}

		void open (string manifestInfoPath) {
			using (Stream s = new FileStream(manifestInfoPath, FileMode.Open, FileAccess.Read, FileShare.Read)) {
				manifest = (UpdateManifest) xs.Deserialize(s);
			}
		}
	}

	[XmlRoot("pvplMMmm", Namespace="", IsNullable=false)]
	public class UpdateManifest {
		[XmlElement("AvailableVersion")]
		public string Version;

		[XmlElement("ReleaseDate")]
		public string ReleaseDate;

		[XmlElement("Patch")]
		public LinkEntry Patch;

		[XmlElement("Message")]
		public string Message;

		[XmlElement("MoreURL")]
		public string MoreUrl;
	}
}
