/*
 * Checks the update server's manifest for a newer version and, when the user agrees, downloads
 * and starts it.
 */
using System;

namespace App.Licensing
{
    internal class UpdateChecker
    {
        /// <summary>True when a newer version was started and the program should end.</summary>
        public static bool Run(bool interactive)
        {
            throw new NotImplementedException("issue 9");
        }
    }
}
