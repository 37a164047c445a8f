/*
 * Lists the Send To folder into a SendToMenuItem and hands files to its entries. The shell's
 * interfaces are called by vtable slot: IUnknown's three methods come first, then the
 * interface's own in the order Windows' headers declare them.
 */
using System;
using System.Drawing;

internal partial class Module1
{
    private const int CSIDL_SENDTO = 9;
    private const uint SHCONTF_FOLDERS = 0x20;
    private const uint SHCONTF_NONFOLDERS = 0x40;
    private const uint SHGDN_NORMAL = 0;
    private const uint STRRET_WSTR = 0;
    private const uint STRRET_OFFSET = 1;
    private const uint STRRET_CSTR = 2;
    private const uint SHGFI_SMALLICON = 0x1;
    private const uint SHGFI_PIDL = 0x8;
    private const uint SHGFI_ICON = 0x100;
    private const uint CP_ACP = 0;
    private const int MAX_PATH = 260;
    private const uint MK_LBUTTON = 1;
    private const uint DROPEFFECT_COPY = 1;

    private static readonly Guid IID_IShellFolder = new Guid("000214E6-0000-0000-C000-000000000046");
    private static readonly Guid IID_IDropTarget = new Guid("00000122-0000-0000-C000-000000000046");
    private static readonly Guid IID_IDataObject = new Guid("0000010E-0000-0000-C000-000000000046");

    internal static unsafe void AddSendToItems(PrintScreen.CSendToMenu* pMenu, PrintScreen.SendToMenuItem pParent)
    {
        _ITEMIDLIST* pidlSendTo = null;
        if (pMenu->m_pDesktop == null || SHGetSpecialFolderLocation(null, CSIDL_SENDTO, &pidlSendTo) < 0)
            return;
        IShellFolder* pSendTo = BindToObject(pMenu->m_pDesktop, pidlSendTo);
        IEnumIDList* pEnum = null;
        // EnumObjects may answer S_FALSE with no enumerator when there is nothing to list.
        if (pSendTo != null && ((delegate* unmanaged[Stdcall]<IShellFolder*, HWND__*, uint, IEnumIDList**, int>)pSendTo->lpVtbl[4])(pSendTo, null, SHCONTF_FOLDERS | SHCONTF_NONFOLDERS, &pEnum) == 0 && pEnum != null)
        {
            _ITEMIDLIST* pidlItem;
            uint fetched;
            while (((delegate* unmanaged[Stdcall]<IEnumIDList*, uint, _ITEMIDLIST**, uint*, int>)pEnum->lpVtbl[3])(pEnum, 1, &pidlItem, &fetched) == 0)
            {
                _STRRET str;
                string strName = null;
                if (((delegate* unmanaged[Stdcall]<IShellFolder*, _ITEMIDLIST*, uint, _STRRET*, int>)pSendTo->lpVtbl[11])(pSendTo, pidlItem, SHGDN_NORMAL, &str) >= 0)
                    strName = StrRetToString(pMenu, &str, pidlItem);
                // The menu keeps the entry's absolute list, the Send To folder's items then the entry.
                _ITEMIDLIST* pidl = (strName != null) ? Combine(pMenu, pidlSendTo, pidlItem) : null;
                ShellFree(pMenu, pidlItem);
                if (pidl == null)
                    continue;
                _SHFILEINFOA sfi;
                Bitmap pBmp = null;
                if (SHGetFileInfoA((sbyte*)pidl, 0, &sfi, (uint)sizeof(_SHFILEINFOA), SHGFI_ICON | SHGFI_SMALLICON | SHGFI_PIDL) != 0 && sfi.hIcon != IntPtr.Zero)
                    pBmp = Icon.FromHandle(sfi.hIcon).ToBitmap();
                pParent.AddItem(strName, pBmp, pidl);
            }
            Release(pEnum);
        }
        if (pSendTo != null)
            Release(pSendTo);
        ShellFree(pMenu, pidlSendTo);
    }

    internal static unsafe void ReleaseShellObjects(PrintScreen.CSendToMenu* pMenu)
    {
        // The entries' item ID lists belong to the SendToMenuItem, which frees them first.
        if (pMenu->m_pDesktop != null)
            Release(pMenu->m_pDesktop);
        if (pMenu->m_pMalloc != null)
            Release(pMenu->m_pMalloc);
        pMenu->m_pDesktop = null;
        pMenu->m_pMalloc = null;
    }

    internal static unsafe void SendFile(PrintScreen.CSendToMenu* pMenu, char* pchFileName, _ITEMIDLIST* pidl)
    {
        // As Explorer's Send To does: the file's data object is dragged onto the entry's drop
        // target and dropped there when the target accepts a copy.
        IShellFolder* pDesktop = pMenu->m_pDesktop;
        _ITEMIDLIST* pidlFile = null;
        uint chEaten;
        if (pDesktop == null || ((delegate* unmanaged[Stdcall]<IShellFolder*, HWND__*, void*, char*, uint*, _ITEMIDLIST**, uint*, int>)pDesktop->lpVtbl[3])(pDesktop, null, null, pchFileName, &chEaten, &pidlFile, null) < 0)
            return;
        IDataObject* pData = (IDataObject*)GetUIObjectOf(pMenu, pidlFile, IID_IDataObject);
        IDropTarget* pTarget = (pData != null) ? (IDropTarget*)GetUIObjectOf(pMenu, pidl, IID_IDropTarget) : null;
        if (pTarget != null)
        {
            _POINTL pt = new _POINTL();
            uint dwEffect = DROPEFFECT_COPY;
            if (((delegate* unmanaged[Stdcall]<IDropTarget*, IDataObject*, uint, _POINTL, uint*, int>)pTarget->lpVtbl[3])(pTarget, pData, MK_LBUTTON, pt, &dwEffect) >= 0 && dwEffect != 0)
                ((delegate* unmanaged[Stdcall]<IDropTarget*, IDataObject*, uint, _POINTL, uint*, int>)pTarget->lpVtbl[6])(pTarget, pData, MK_LBUTTON, pt, &dwEffect);
            else
                ((delegate* unmanaged[Stdcall]<IDropTarget*, int>)pTarget->lpVtbl[5])(pTarget);
            Release(pTarget);
        }
        if (pData != null)
            Release(pData);
        ShellFree(pMenu, pidlFile);
    }

    /// <summary>
    /// Frees what the shell allocated, such as an item ID list, through its allocator.
    /// </summary>
    internal static unsafe void ShellFree(PrintScreen.CSendToMenu* pMenu, void* pv)
    {
        IMalloc* pMalloc = pMenu->m_pMalloc;
        if (pMalloc != null && pv != null)
            ((delegate* unmanaged[Stdcall]<IMalloc*, void*, void>)pMalloc->lpVtbl[5])(pMalloc, pv);
    }

    private static unsafe uint Release(void* pUnknown)
    {
        return ((delegate* unmanaged[Stdcall]<void*, uint>)(*(void***)pUnknown)[2])(pUnknown);
    }

    private static unsafe IShellFolder* BindToObject(IShellFolder* pFolder, _ITEMIDLIST* pidl)
    {
        IShellFolder* pResult = null;
        Guid iid = IID_IShellFolder;
        if (((delegate* unmanaged[Stdcall]<IShellFolder*, _ITEMIDLIST*, void*, Guid*, IShellFolder**, int>)pFolder->lpVtbl[5])(pFolder, pidl, null, &iid, &pResult) < 0)
            return null;
        return pResult;
    }

    /// <summary>
    /// A new list of pidlFirst's items followed by pidlSecond's, from the shell allocator.
    /// </summary>
    private static unsafe _ITEMIDLIST* Combine(PrintScreen.CSendToMenu* pMenu, _ITEMIDLIST* pidlFirst, _ITEMIDLIST* pidlSecond)
    {
        long cbFirst = ItemsSize(pMenu, pidlFirst);
        long cbSecond = ItemsSize(pMenu, pidlSecond);
        IMalloc* pMalloc = pMenu->m_pMalloc;
        if (pMalloc == null)
            return null;
        byte* p = (byte*)((delegate* unmanaged[Stdcall]<IMalloc*, nuint, void*>)pMalloc->lpVtbl[3])(pMalloc, (nuint)(cbFirst + cbSecond + 2));
        if (p == null)
            return null;
        Buffer.MemoryCopy(pidlFirst, p, cbFirst, cbFirst);
        Buffer.MemoryCopy(pidlSecond, p + cbFirst, cbSecond, cbSecond);
        *(ushort*)(p + cbFirst + cbSecond) = 0;
        return (_ITEMIDLIST*)p;
    }

    /// <summary>
    /// The bytes of a list's items, its terminating zero size left out.
    /// </summary>
    private static unsafe long ItemsSize(PrintScreen.CSendToMenu* pMenu, _ITEMIDLIST* pidl)
    {
        _ITEMIDLIST* p = pidl;
        while (p->cb != 0)
            p = NextPidl(pMenu, p);
        return (byte*)p - (byte*)pidl;
    }

    /// <summary>
    /// Asks the folder that holds the last item of an absolute list for riid on that item.
    /// </summary>
    private static unsafe void* GetUIObjectOf(PrintScreen.CSendToMenu* pMenu, _ITEMIDLIST* pidl, Guid riid)
    {
        _ITEMIDLIST* pidlLast = pidl;
        for (_ITEMIDLIST* p = pidl; p->cb != 0; p = NextPidl(pMenu, p))
            pidlLast = p;
        IShellFolder* pFolder = pMenu->m_pDesktop;
        if (pidlLast != pidl)
        {
            // The parent's list is the items before the last one, ended by a zero size.
            _ITEMIDLIST empty = new _ITEMIDLIST();
            _ITEMIDLIST* pidlParent = Combine(pMenu, pidl, &empty);
            if (pidlParent == null)
                return null;
            *(ushort*)((byte*)pidlParent + ((byte*)pidlLast - (byte*)pidl)) = 0;
            pFolder = BindToObject(pMenu->m_pDesktop, pidlParent);
            ShellFree(pMenu, pidlParent);
            if (pFolder == null)
                return null;
        }
        void* pObject = null;
        int hr = ((delegate* unmanaged[Stdcall]<IShellFolder*, HWND__*, uint, _ITEMIDLIST**, Guid*, uint*, void**, int>)pFolder->lpVtbl[10])(pFolder, null, 1, &pidlLast, &riid, null, &pObject);
        if (pFolder != pMenu->m_pDesktop)
            Release(pFolder);
        return (hr < 0) ? null : pObject;
    }

    /// <summary>
    /// The text of a display name, through an ANSI buffer as StrRetToBuf fills it; a wide name
    /// is freed through the shell allocator. Null when it cannot be read.
    /// </summary>
    private static unsafe string StrRetToString(PrintScreen.CSendToMenu* pMenu, _STRRET* pStr, _ITEMIDLIST* pidl)
    {
        sbyte* buf = stackalloc sbyte[MAX_PATH];
        switch (pStr->uType)
        {
            case STRRET_WSTR:
                int cb = WideCharToMultiByte(CP_ACP, 0, pStr->u.pOleStr, -1, buf, MAX_PATH, null, null);
                ShellFree(pMenu, pStr->u.pOleStr);
                if (cb == 0)
                    return null;
                break;
            case STRRET_OFFSET:
                lstrcpynA(buf, (sbyte*)pidl + pStr->u.uOffset, MAX_PATH);
                break;
            case STRRET_CSTR:
                lstrcpynA(buf, pStr->u.cStr, MAX_PATH);
                break;
            default:
                return null;
        }
        return new string(buf);
    }
}
