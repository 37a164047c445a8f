/*
 * Holds the capture tool's user options. Each option is a plain get/set property over a private
 * field, with no validation and no change notification, so printing, save prompts, startup launch
 * and update checks only take effect through code that reads these values. A property grid reads
 * the Category, Description and DefaultValue attributes to group and label the options and to show
 * which values differ from their defaults. The Editor attribute on DefaultImageFolder makes the
 * grid open FolderBrowserEditor for that one value.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace PrintScreen
{
    /// <summary>
    /// A property grid bound to an instance selects AutoPrint first.
    /// </summary>
    [DefaultProperty("AutoPrint")]
    public class AppSettings
    {
        /// <summary>
        /// All four start false, the C# default for an unassigned bool field.
        /// </summary>
        private System.Boolean autoPrintVal, displayPrintVal, promptToSaveVal, launchStart;
        private string defaultImageFolderVal;
        /// <summary>
        /// fitPrintValue has no initializer, so it starts false like autoUpdateVal.
        /// </summary>
        private System.Boolean autoUpdateVal = false, fitPrintValue;

        [DefaultValue(false)]
        [Category("General"), Description("Automatically print after each image capture")]
        public bool AutoPrint
        {
            get
            {
                return autoPrintVal;
            }
            set
            {
                autoPrintVal = value;
            }
        }

        [Description("Display print dialog options before printing")]
        [DefaultValue(false)]
        [Category("General")]
        public bool DisplayPrint
        {
            get
            {
                return displayPrintVal;
            }
            set
            {
                displayPrintVal = value;
            }
        }

        [Description("Prompt to save before closing unsaved images")]
        [DefaultValue(false)]
        [Category("General")]
        public bool PromptToSave
        {
            get
            {
                return promptToSaveVal;
            }
            set
            {
                promptToSaveVal = value;
            }
        }

        /// <summary>
        /// DefaultValue does not initialize launchStart, which still starts false; the attribute
        /// only drives the grid's Reset and its bold display of non-default values.
        /// </summary>
        [DefaultValue(true)]
        [Category("General"), Description("Launch application when Windows starts")]
        public bool LaunchOnStart
        {
            get
            {
                return launchStart;
            }
            set
            {
                launchStart = value;
            }
        }

        [Category("General")]
        [Editor(typeof(App.Licensing.FolderBrowserEditor), typeof(UITypeEditor))]
        [Description("Default Image Folder")]
        [DefaultValue("")]
        public string DefaultImageFolder
        {
            get
            {
                return defaultImageFolderVal;
            }
            set
            {
                defaultImageFolderVal = value;
            }
        }

        [Description("Check for updates automatically when program starts"), Category("General"), DefaultValue(true)]
        public bool AutoUpdate
        {
            get
            {
                return autoUpdateVal;
            }
            set
            {
                autoUpdateVal = value;
            }
        }

        [Category("General"), Description("Shrink image to print on one page."),DefaultValue(true)]
        public bool FitPrintToPage
        {
            get
            {
                return fitPrintValue;
            }
            set
            {
                fitPrintValue = value;
            }
        }
    }
}
