using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Native C++ type held as an opaque 24-byte block; its fields are reached only through Module1
/// helpers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct CMFCRestoredTabInfo
{
	[SpecialName]
	public unsafe static void _Vswap(CMFCRestoredTabInfo* A_0, CMFCRestoredTabInfo* A_1)
	{
		Module1._Vswap(A_0, A_1);
	}

	[SpecialName]
	public unsafe static void _Destroy(CMFCRestoredTabInfo* A_0)
	{
		Module1._Destroy(A_0);
	}
}
