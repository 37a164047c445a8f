/*
 * Lists the Send To folder into a SendToMenuItem and hands files to its entries.
 */
using System;

internal partial class Module1
{
    private const int CSIDL_SENDTO = 9;

    internal static unsafe void bs(PrintScreen.CSendToMenu* pMenu, PrintScreen.SendToMenuItem pParent)
    {
        _ITEMIDLIST* pidlSendTo = null;
        if (pMenu->m_pDesktop == null || SHGetSpecialFolderLocation(null, CSIDL_SENDTO, &pidlSendTo) < 0)
            return;
        throw new NotImplementedException("issue 6");
    }

    internal static unsafe void bo(PrintScreen.CSendToMenu* pMenu)
    {
        throw new NotImplementedException("issue 6");
    }

    internal static unsafe void bz(PrintScreen.CSendToMenu* pMenu, char* pchFileName, _ITEMIDLIST* pidl)
    {
        throw new NotImplementedException("issue 6");
    }
}
