using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Native blocks of the bridge, declared opaque like CDevPropInfo: Module1 reaches their fields through byte
// offsets, and the size is given where the code allocates or embeds the block. Each is partial, so the
// instance forms (ptr->name()) that the code calls sit next to the Module1 function they forward to.

[StructLayout(LayoutKind.Sequential, Size = 44)]
[NativeCppClass]
public partial struct CActList
{
}

[StructLayout(LayoutKind.Sequential, Size = 68)]
[NativeCppClass]
public partial struct CPropNode
{
}

[StructLayout(LayoutKind.Sequential, Size = 256)]
[NativeCppClass]
public partial struct CPropItem
{
}

[StructLayout(LayoutKind.Sequential, Size = 20484)]
[NativeCppClass]
public partial struct CSysDevMan
{
}

[StructLayout(LayoutKind.Sequential, Size = 8032)]
[NativeCppClass]
public partial struct CDevice
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
public partial struct CWinTabLibMan
{
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
public partial struct CVKeyMan
{
}

[StructLayout(LayoutKind.Sequential, Size = 656)]
[NativeCppClass]
public partial struct CCalibrationObj
{
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal partial struct CActListManager
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal partial struct CBKData
{
}

[StructLayout(LayoutKind.Sequential, Size = 164)]
[NativeCppClass]
internal partial struct CBitButton
{
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal partial struct CBitmapMan
{
}

[StructLayout(LayoutKind.Sequential, Size = 56)]
[NativeCppClass]
internal partial struct CBufferImage
{
}

[StructLayout(LayoutKind.Sequential, Size = 1124)]
[NativeCppClass]
internal partial struct CDevDataObj
{
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal partial struct CDirFileMgr
{
}

[StructLayout(LayoutKind.Sequential, Size = 72)]
[NativeCppClass]
internal partial struct CDisplayDevMgr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1100)]
[NativeCppClass]
internal partial struct CDisplayInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal partial struct CExpressKeyLoader
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal partial struct CGdiIniter
{
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal partial struct CGeneralXmlMgr
{
}

[StructLayout(LayoutKind.Sequential, Size = 472)]
[NativeCppClass]
internal partial struct CHoverButton
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct CHoverButtonMan
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct CImageProcess
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal partial struct CIndexRange
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct CIniKeyData
{
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal partial struct CLangInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal partial struct CLangMgr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct CLibInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 56)]
[NativeCppClass]
internal partial struct CMemDCEx
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal partial struct CMonitorHandle
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct CMonitorMgr
{
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal partial struct CPenBtnFunMgr
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal partial struct CPenBtnFunction
{
}

[StructLayout(LayoutKind.Sequential, Size = 180)]
[NativeCppClass]
internal partial struct CPropPageExt
{
}

[StructLayout(LayoutKind.Sequential, Size = 1568)]
[NativeCppClass]
internal partial struct CTabletPmtInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct CUtilHelper
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct CXmlMgr
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct CXmlProfileMgr
{
}

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal partial struct TCustomObj
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct MONITORLIST
{
}

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal partial struct CPropAttrb
{
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal partial struct CPropInf
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct CTUtilObj
{
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal partial struct CVKeyItem
{
}

[StructLayout(LayoutKind.Sequential, Size = 13152)]
[NativeCppClass]
internal partial struct CWinVerInfo
{
}

[StructLayout(LayoutKind.Sequential, Size = 1096)]
[NativeCppClass]
internal partial struct WinVerKeyProp
{
}

[StructLayout(LayoutKind.Sequential, Size = 22)]
[NativeCppClass]
internal partial struct CAction
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct DISTORTDATA
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct DISTORTDATANew
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct TBLFKEYSEXV2
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct tagHAREWAREINFOEXV3
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct tagPROTECTDATA
{
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal partial struct tagSLIDERITEMSET
{
}

[StructLayout(LayoutKind.Sequential, Size = 1)]
[NativeCppClass]
internal partial struct tagTABLETINFOEXV2
{
}

/// <summary>
/// The four mapping edges in the order GetEdgeRatio takes them in the example: 0 left, 1 right, 2
/// top, 3 bottom. The values come from declaration order alone, so inserting or reordering a member
/// shifts every index after it.
/// </summary>
public enum EdgeRatioMapping
{
	EdgeRatio_Left,
	EdgeRatio_Right,
	EdgeRatio_Top,
	EdgeRatio_Bot
}
