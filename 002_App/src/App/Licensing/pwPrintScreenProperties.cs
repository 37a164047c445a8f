/*
 * Holds document and display defaults as Get/Set method pairs over private fields, each field
 * initialized to its default, plus a SpellingOptions type for spelling and grammar switches.
 * Setters store whatever they receive without checks. Accessor names differ from some field names,
 * so the field comments note which pair each field backs. No SpellingOptions instance is created
 * here, so GetSpelling returns null until SetSpelling is called.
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
        private bool isQuickStart = true;
        private string introStr = "Welcome to your application!";
        /// <summary>
        /// Stays null until SetSpelling assigns an instance.
        /// </summary>
        private SpellingOptions spellingprophandle;
        /// <summary>
        /// Current step, starting at Step.one, which is 0.
        /// </summary>
        private Step introSpotVal = Step.one;
        /// <summary>
        /// Backs GetHistoryLimit and SetHistoryLimit, starting at 10.
        /// </summary>
        private int tabDepth = 10;
        /// <summary>
        /// Backs GetThumbnailCount and SetThumbnailCount, starting at 4.
        /// </summary>
        private int tabPosition = 4;
        /// <summary>
        /// Backs GetAutoSave and SetAutoSave, starting false.
        /// </summary>
        private bool closeUnsaved = false;
        /// <summary>
        /// 100 by 100 until SetWindowSize replaces it.
        /// </summary>
        private Size defaultSize = new Size(100, 100);
        /// <summary>
        /// Created once per instance as 8-point regular Arial.
        /// </summary>
        private Font useFont = new Font("Arial", 8, FontStyle.Regular);
        private string versionNum = "1.0";
        private Color useColor  = SystemColors.Control;
        private string titleVal;
        #endregion

        #region Properties

        public Step GetCurrentStep()
        {
            return introSpotVal;
        }

        /// <summary>
        /// Any int cast to Step is accepted, since C# does not limit an enum variable to its named
        /// members.
        /// </summary>
        public void SetCurrentStep(Step value)
        {
            introSpotVal = value;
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
            return this.spellingprophandle;
        }

        public void SetSpelling(SpellingOptions value)
        {
            spellingprophandle = value;
        }

        public bool GetSaveOnClose()
        {
            return isQuickStart;
        }

        public void SetSaveOnClose(bool value)
        {
            isQuickStart = value;
        }

        public Size GetWindowSize()
        {
            return defaultSize;
        }

        public void SetWindowSize(Size value)
        {
            defaultSize = value;
        }

        public Font GetDisplayFont()
        {
            return useFont;
        }

        /// <summary>
        /// Stores the caller's Font reference, and GetDisplayFont returns that same object.
        /// </summary>
        public void SetDisplayFont(Font value)
        {
            useFont = value;
        }

        public Color GetBackColor()
        {
            return useColor;
        }

        public void SetBackColor(Color value)
        {
            useColor = value;
        }

        public string GetWelcomeMessage()
        {
            return introStr;
        }

        public void SetWelcomeMessage(string value)
        {
            introStr = value;
        }

        public int GetThumbnailCount()
        {
            return tabPosition;
        }

        public void SetThumbnailCount(int value)
        {
            tabPosition = value;
        }

        public int GetHistoryLimit()
        {
            return tabDepth;
        }

        public void SetHistoryLimit(int value)
        {
            tabDepth = value;
        }

        public bool GetAutoSave()
        {
            return closeUnsaved;
        }

        public void SetAutoSave(bool value)
        {
            closeUnsaved = value;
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
