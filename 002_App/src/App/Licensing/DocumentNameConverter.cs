/*
 * Gives a string property in a property grid a fixed drop-down of three document names. Because
 * the list is exclusive, the user can only pick one of them and cannot type another name.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;

namespace App.Licensing
{
    public class DocumentNameConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            string[] stringArray = { "New File", "File1", "Document1" };
            return new StandardValuesCollection(stringArray);
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }


}
