/*
 * The Windows shell types that Module1 and SendToMenuItem handle through pointers. An interface
 * pointer points at a block whose first field is its vtable; the methods are called by slot.
 */
using System;
using System.Runtime.InteropServices;

public struct _ITEMIDLIST
{
    /// <summary>Size in bytes of the first item ID, these two bytes included; 0 ends the list.</summary>
    public ushort cb;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
public unsafe struct _SHFILEINFOA
{
    public IntPtr hIcon;
    public int iIcon;
    public uint dwAttributes;
    public fixed sbyte szDisplayName[260];
    public fixed sbyte szTypeName[80];
}

public struct HWND__
{
    public int unused;
}

public unsafe struct IShellFolder
{
    public void** lpVtbl;
}

public unsafe struct IMalloc
{
    public void** lpVtbl;
}

public unsafe struct IEnumIDList
{
    public void** lpVtbl;
}

public unsafe struct IDropTarget
{
    public void** lpVtbl;
}

public unsafe struct IDataObject
{
    public void** lpVtbl;
}

/// <summary>A display name as IShellFolder.GetDisplayNameOf returns it; uType says which member holds it.</summary>
public unsafe struct _STRRET
{
    public uint uType;
    public _STRRET_NAME u;
}

[StructLayout(LayoutKind.Explicit)]
public unsafe struct _STRRET_NAME
{
    [FieldOffset(0)] public char* pOleStr;
    [FieldOffset(0)] public uint uOffset;
    [FieldOffset(0)] public fixed sbyte cStr[260];
}

public struct _POINTL
{
    public int x;
    public int y;
}

namespace PrintScreen
{
    /// <summary>
    /// The native controller of a SendToMenuItem: the desktop folder, then the shell allocator.
    /// </summary>
    public unsafe struct CSendToMenu
    {
        public IShellFolder* m_pDesktop;
        public IMalloc* m_pMalloc;
    }
}
