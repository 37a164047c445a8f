/*
 * The program's user settings, kept by the framework's settings provider in the user's profile
 * and saved when the main window closes.
 */
using System.Configuration;

namespace PrintScreen.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access to its values is serialized across
        /// threads. Every caller of Default shares this one wrapped object, so a value set anywhere
        /// is seen everywhere.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowSplash
        {
            get { return (bool)this["ShowSplash"]; }
            // The string key must match the property's name exactly, because the base indexer
            // throws SettingsPropertyNotFoundException for a name it does not know. The getter's
            // cast unboxes the stored object, so the stored value must have the property's
            // declared type.
            set { this["ShowSplash"] = value; }
        }

        /// <summary>Ticks of the time the next update check is due.</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public long nextcheck
        {
            // The default 0 is tick zero, which is DateTime.MinValue and lies before any current
            // time.
            get { return (long)this["nextcheck"]; }
            set { this["nextcheck"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AutoFitToPage
        {
            get { return (bool)this["AutoFitToPage"]; }
            set { this["AutoFitToPage"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AutoPrint
        {
            get { return (bool)this["AutoPrint"]; }
            set { this["AutoPrint"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DisplayPrint
        {
            get { return (bool)this["DisplayPrint"]; }
            set { this["DisplayPrint"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PromptToSave
        {
            get { return (bool)this["PromptToSave"]; }
            set { this["PromptToSave"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool LaunchOnStart
        {
            get { return (bool)this["LaunchOnStart"]; }
            set { this["LaunchOnStart"] = value; }
        }

        /// <summary>
        /// Unlike most settings here, this one and RecentFiles carry no DefaultSettingValue.
        /// </summary>
        [UserScopedSetting]
        public string DefaultImageFolder
        {
            get { return (string)this["DefaultImageFolder"]; }
            set { this["DefaultImageFolder"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AutoUpdate
        {
            get { return (bool)this["AutoUpdate"]; }
            set { this["AutoUpdate"] = value; }
        }

        /// <summary>Filter index of the last Save As format.</summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public int FileFormat
        {
            // SaveFileDialog.FilterIndex counts from 1, so the default of 1 selects the first
            // filter entry.
            get { return (int)this["FileFormat"]; }
            set { this["FileFormat"] = value; }
        }

        /// <summary>Recent files, most recent first.</summary>
        [UserScopedSetting]
        public System.Collections.Specialized.StringCollection RecentFiles
        {
            get { return (System.Collections.Specialized.StringCollection)this["RecentFiles"]; }
            set { this["RecentFiles"] = value; }
        }
    }
}
