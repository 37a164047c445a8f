/*
 * Two update actions with fixed int values: 0 continues execution and 1 applies the update.
 */
using System.Windows.Forms;

namespace App.Licensing
{
    public enum UpdateAction : int
    {
        ContinueExecution = 0,
        ApplyUpdate = 1
    }
}
