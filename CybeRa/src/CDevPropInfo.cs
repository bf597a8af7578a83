/*
 * Fixed 24-byte native layout whose only member passes both pointers unchanged to Module1._Vswap.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct CDevPropInfo
{
	[SpecialName]
	public unsafe static void _Vswap(CDevPropInfo* left, CDevPropInfo* right)
	{
		Module1._Vswap(left, right);
	}
}
