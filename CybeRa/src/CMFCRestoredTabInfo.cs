/*
 * Fixed 24-byte native layout. Its two static members pass their pointers unchanged to
 * Module1._Vswap and Module1._Destroy.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct CMFCRestoredTabInfo
{
	[SpecialName]
	public unsafe static void _Vswap(CMFCRestoredTabInfo* left, CMFCRestoredTabInfo* right)
	{
		Module1._Vswap(left, right);
	}

	[SpecialName]
	public unsafe static void _Destroy(CMFCRestoredTabInfo* item)
	{
		Module1._Destroy(item);
	}
}
