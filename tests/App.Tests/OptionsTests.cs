/*
 * Opens OptionsForm, takes the AppSettings object shown in its PropertyGrid and changes it. One
 * test then accepts the dialog and checks the result in Settings.Default; the other resets a
 * single property and checks the object itself.
 */
using System.Linq;
using System.Windows.Forms;
using App.Licensing;
using PrintScreen;
using PrintScreen.Properties;
using Xunit;

namespace App.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void OkStoresFitPrintToPageInTheSettingPrintingReads()
        {
            // Starts from true, so a false afterwards can only have come from pressing OK.
            Settings.Default.AutoFitToPage = true;
            try
            {
                using (OptionsForm dialog = new OptionsForm())
                {
                    dialog.Show();
                    PropertyGrid grid = dialog.Controls.OfType<PropertyGrid>().Single();
                    AppSettings options = (AppSettings)grid.SelectedObject;
                    Assert.True(options.FitPrintToPage);
                    options.FitPrintToPage = false;
                    ((Button)dialog.AcceptButton).PerformClick();
                }
                Assert.False(Settings.Default.AutoFitToPage);
            }
            finally
            {
                // Settings.Default is shared with other tests, so it is put back even when an
                // assertion fails.
                Settings.Default.AutoFitToPage = true;
            }
        }

        [Fact]
        public void ResetEmptiesTheDefaultImageFolder()
        {
            using (OptionsForm dialog = new OptionsForm())
            {
                dialog.Show();
                PropertyGrid grid = dialog.Controls.OfType<PropertyGrid>().Single();
                AppSettings options = (AppSettings)grid.SelectedObject;
                options.DefaultImageFolder = "/tmp";
                // Selects the DefaultImageFolder row as a sibling of the current row, so
                // ResetSelectedProperty acts on that property.
                grid.SelectedGridItem = grid.SelectedGridItem.Parent.GridItems["DefaultImageFolder"];
                grid.ResetSelectedProperty();
                Assert.Equal("", options.DefaultImageFolder);
            }
        }
    }
}
