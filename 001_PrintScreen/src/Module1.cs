/*
 * Declares native entry points and helpers that build, walk and tear down the two-pointer native
 * controller used by SendToMenuItem. ConstructSendToMenu fills its two pointer slots from the
 * shell, DeleteSendToMenu releases it, and NextPidl steps through a packed shell item ID list.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	[DllImport("msvcrt.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* p0);

	/// <summary>
	/// Native allocator paired with delete; SendToMenuItem requests two pointers' worth of bytes
	/// (8 in a 32-bit process, 16 in a 64-bit one).
	/// </summary>
	[DllImport("msvcrt.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint p0);

	[DllImport("shell32.dll", EntryPoint = "SHGetFileInfoA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint SHGetFileInfoA(sbyte* p0, uint p1, _SHFILEINFOA* p2, uint p3, uint p4);

	[DllImport("kernel32.dll", EntryPoint = "lstrcpynA", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* lstrcpynA(sbyte* p0, sbyte* p1, int p2);

	[DllImport("kernel32.dll", EntryPoint = "WideCharToMultiByte", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

	/// <summary>
	/// Yields a shell item ID list for a special folder identified by a CSIDL number.
	/// </summary>
	[DllImport("shell32.dll", EntryPoint = "SHGetSpecialFolderLocation", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SHGetSpecialFolderLocation(HWND__* p0, int p1, _ITEMIDLIST** p2);

	[DllImport("shell32.dll", EntryPoint = "SHGetDesktopFolder", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SHGetDesktopFolder(IShellFolder** p0);

	[DllImport("shell32.dll", EntryPoint = "SHGetMalloc", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SHGetMalloc(IMalloc** p0);

	internal static unsafe PrintScreen.CSendToMenu* ConstructSendToMenu(PrintScreen.CSendToMenu* pMenu, PrintScreen.SendToMenuItem pParent)
	{
		// Offset 0 holds the desktop folder and the next pointer-sized slot the shell allocator.
		// A failed HRESULT, which is negative, zeroes its slot so later code sees null instead of
		// leftover memory.
		PrintScreen.CSendToMenu* ptr = (PrintScreen.CSendToMenu*)((nint)pMenu + sizeof(nint));
		if (SHGetMalloc((IMalloc**)ptr) < 0)
		{
			*(nint*)ptr = 0;
		}
		if (SHGetDesktopFolder((IShellFolder**)pMenu) < 0)
		{
			*(nint*)pMenu = 0;
		}
		AddSendToItems(pMenu, pParent);
		return pMenu;
	}

	internal static unsafe _ITEMIDLIST* NextPidl(PrintScreen.CSendToMenu* pMenu, _ITEMIDLIST* pidl)
	{
		// The first two bytes of each item ID hold its size in bytes, so adding that count reaches
		// the next item; for example, an item of size 20 at address 0x1000 gives 0x1014. A size of
		// 0 marks the end of the list and returns the same pointer.
		return (_ITEMIDLIST*)(*(ushort*)pidl + (nint)pidl);
	}

	internal static unsafe void* DeleteSendToMenu(PrintScreen.CSendToMenu* pMenu, uint flags)
	{
		ReleaseShellObjects(pMenu);
		// Bit 0 of flags decides whether the block is also freed: 1 frees it after the cleanup
		// call, and 0 leaves the memory to the caller. The pointer is returned either way.
		if ((flags & 1) != 0)
		{
			delete(pMenu);
		}
		return pMenu;
	}
}
