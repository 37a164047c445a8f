/*
 * Lets a property grid edit a folder-path string through the standard folder picker, opening it at
 * the current folder when that folder exists.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.IO;


namespace App.Licensing
{
    class FolderBrowserEditor : UITypeEditor
    {
        FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();

            if (value != null && value.ToString().Length > 0)
            {
                try
                {
                    string selectedRoot = Path.GetFullPath(value.ToString());
                    // GetFullPath resolves a relative path against the current directory and
                    // throws on malformed paths; turning a missing folder into an exception sends
                    // both cases to the same message.
                    if (!Directory.Exists(selectedRoot))
                        throw new InvalidOperationException();
                    folderBrowserDialog.SelectedPath = selectedRoot;
                }
                catch (Exception ex)
                {
                    // After the message the dialog still opens, just without a preselected folder.
                    MessageBox.Show(string.Format("'{0}' is not a valid directory: {1}", value, ex.Message), "Not a directory");
                }
            }

            // A cancelled dialog returns the incoming value unchanged.
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                value = folderBrowserDialog.SelectedPath;
            }
            return value;
        }
    }
}
