/*
 * Holds document and display defaults as Get/Set method pairs over private fields, each field
 * initialized to its default, plus a SpellingOptions type for spelling and grammar switches.
 * Setters store whatever they receive without checks. No SpellingOptions instance is created here,
 * so GetSpelling returns null until SetSpelling is called.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Drawing;

namespace App.Licensing
{
    [DefaultProperty("SaveOnClose")]
    public class DocumentDefaults
    {
        #region private decelaration
        /// <summary>
        /// Backs GetSaveOnClose and SetSaveOnClose; starts true.
        /// </summary>
        private bool saveOnClose = true;
        private string welcomeMessage = "Welcome to your application!";
        /// <summary>
        /// Stays null until SetSpelling assigns an instance.
        /// </summary>
        private SpellingOptions spelling;
        /// <summary>
        /// Current step, starting at Step.one, which is 0.
        /// </summary>
        private Step currentStep = Step.one;
        /// <summary>
        /// Backs GetHistoryLimit and SetHistoryLimit, starting at 10.
        /// </summary>
        private int historyLimit = 10;
        /// <summary>
        /// Backs GetThumbnailCount and SetThumbnailCount, starting at 4.
        /// </summary>
        private int thumbnailCount = 4;
        /// <summary>
        /// Backs GetAutoSave and SetAutoSave, starting false.
        /// </summary>
        private bool autoSave = false;
        /// <summary>
        /// 100 by 100 until SetWindowSize replaces it.
        /// </summary>
        private Size windowSize = new Size(100, 100);
        /// <summary>
        /// Created once per instance as 8-point regular Arial.
        /// </summary>
        private Font displayFont = new Font("Arial", 8, FontStyle.Regular);
        private string versionNum = "1.0";
        private Color backColor  = SystemColors.Control;
        private string titleVal;
        #endregion

        #region Properties

        public Step GetCurrentStep()
        {
            return currentStep;
        }

        /// <summary>
        /// Any int cast to Step is accepted, since C# does not limit an enum variable to its named
        /// members.
        /// </summary>
        public void SetCurrentStep(Step value)
        {
            currentStep = value;
        }

        public string GetTitle()
        {
            return titleVal;
        }

        public void SetTitle(string value)
        {
            titleVal = value;
        }

        public SpellingOptions GetSpelling()
        {
            return this.spelling;
        }

        public void SetSpelling(SpellingOptions value)
        {
            spelling = value;
        }

        public bool GetSaveOnClose()
        {
            return saveOnClose;
        }

        public void SetSaveOnClose(bool value)
        {
            saveOnClose = value;
        }

        public Size GetWindowSize()
        {
            return windowSize;
        }

        public void SetWindowSize(Size value)
        {
            windowSize = value;
        }

        public Font GetDisplayFont()
        {
            return displayFont;
        }

        /// <summary>
        /// Stores the caller's Font reference, and GetDisplayFont returns that same object.
        /// </summary>
        public void SetDisplayFont(Font value)
        {
            displayFont = value;
        }

        public Color GetBackColor()
        {
            return backColor;
        }

        public void SetBackColor(Color value)
        {
            backColor = value;
        }

        public string GetWelcomeMessage()
        {
            return welcomeMessage;
        }

        public void SetWelcomeMessage(string value)
        {
            welcomeMessage = value;
        }

        public int GetThumbnailCount()
        {
            return thumbnailCount;
        }

        public void SetThumbnailCount(int value)
        {
            thumbnailCount = value;
        }

        public int GetHistoryLimit()
        {
            return historyLimit;
        }

        public void SetHistoryLimit(int value)
        {
            historyLimit = value;
        }

        public bool GetAutoSave()
        {
            return autoSave;
        }

        public void SetAutoSave(bool value)
        {
            autoSave = value;
        }

        public string GetVersion()
        {
            return versionNum;
        }

        public void SetVersion(string value)
        {
            versionNum = value;
        }
        #endregion

        /// <summary>
        /// The three steps are numbered 0 to 2 in declaration order.
        /// </summary>
        public enum Step : int
        {
            one = 0,
            two = 1,
            three = 2
        }
    }

    /// <summary>
    /// Spelling and grammar checks start enabled, while ignoring upper-case words starts disabled
    /// as the bool default.
    /// </summary>
    [Description("Expand to see the spelling options for the application.")]
    public class SpellingOptions
    {
        bool enableSpellingCheckValue = true;
        bool ignoreUpperCaseValue;
        bool checkGrammarValue = true;

        public bool GetCheckSpelling()
        {
            return enableSpellingCheckValue;
        }

        public void SetCheckSpelling(bool value)
        {
            enableSpellingCheckValue = value;
        }

        public bool GetIgnoreUpperCase()
        {
            return ignoreUpperCaseValue;
        }

        public void SetIgnoreUpperCase(bool value)
        {
            ignoreUpperCaseValue = value;
        }

        public bool GetCheckGrammar()
        {
            return checkGrammarValue;
        }

        public void SetCheckGrammar(bool value)
        {
            checkGrammarValue = value;
        }

    }


}
