/*
 * The Options dialog: a property grid over an AppSettings object filled from the user settings.
 * OK stores the grid's values back into the user settings, which the main window saves when it
 * closes; Cancel drops them. FitPrintToPage is kept in AutoFitToPage, the setting printing reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrintScreen;
using PrintScreen.Properties;

namespace App.Licensing
{
    /// <summary>
    /// The constructor copies seven user settings into a separate AppSettings object and gives it
    /// to the grid, so edits change only that copy. OnOkClick copies the same seven values back and
    /// sets DialogResult, which closes a dialog shown with ShowDialog. The Cancel button closes the
    /// form through its own DialogResult without copying anything.
    /// </summary>
    internal class OptionsForm : Form
    {
        private PropertyGrid grid = new PropertyGrid();
        private AppSettings options = new AppSettings();

        public OptionsForm()
        {
            Text = "Options";
            ClientSize = new Size(420, 380);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;

            Settings settings = Settings.Default;
            options.AutoPrint = settings.AutoPrint;
            options.DisplayPrint = settings.DisplayPrint;
            options.PromptToSave = settings.PromptToSave;
            options.LaunchOnStart = settings.LaunchOnStart;
            options.DefaultImageFolder = settings.DefaultImageFolder;
            options.AutoUpdate = settings.AutoUpdate;
            options.FitPrintToPage = settings.AutoFitToPage;
            grid.SelectedObject = options;
            grid.Dock = DockStyle.Fill;

            // OK has no DialogResult of its own, so the form closes only after OnOkClick has
            // copied the values back.
            Button ok = new Button { Text = "OK" };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += OnOkClick;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // With right-to-left flow the first control added sits rightmost, so OK appears to the
            // left of Cancel.
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(grid);
            // Docked controls are laid out from the last added to the first, so the bottom strip
            // takes its 34 pixels before the grid fills what remains.
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            Settings settings = Settings.Default;
            settings.AutoPrint = options.AutoPrint;
            settings.DisplayPrint = options.DisplayPrint;
            settings.PromptToSave = options.PromptToSave;
            settings.LaunchOnStart = options.LaunchOnStart;
            settings.DefaultImageFolder = options.DefaultImageFolder;
            settings.AutoUpdate = options.AutoUpdate;
            settings.AutoFitToPage = options.FitPrintToPage;
            DialogResult = DialogResult.OK;
        }
    }
}
