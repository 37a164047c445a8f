/*
 * The Windows BITS service's manager COM class: creating it activates the service, and the
 * object is used as an IBackgroundCopyManager. Off Windows the build compiles stubs/BackgroundCopyManager.cs
 * in its place, because Mono aborts on COM activation.
 */
using System.Runtime.InteropServices;

namespace App.Events
{
    [ComImport]
    [Guid("4991D34B-80A1-4291-83B6-3328366B9097")]
    internal class BackgroundCopyManager
    {
    }
}
