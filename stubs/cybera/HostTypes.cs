// Stand-in for the Windows SDK, MFC, ATL and GDI+ types that the bridge names. MFC, ATL and the Windows
// headers are not on this machine: these are plain declarations with the 32-bit sizes the code assumes,
// except CPtrList, whose layout keeps the element count at +12 while holding 8-byte pointers.
using System.Runtime.InteropServices;

/// <summary>MFC pointer list: head +0, block size +8, count +12, tail +16 (28 bytes, the size of its embedded slots).</summary>
[StructLayout(LayoutKind.Explicit, Size = 28)]
public struct CPtrList
{
	[FieldOffset(0)] internal unsafe CNode* m_pNodeHead;
	[FieldOffset(8)] internal int m_nBlockSize;
	[FieldOffset(12)] internal int m_nCount;
	[FieldOffset(16)] internal unsafe CNode* m_pNodeTail;

	public struct CNode
	{
		internal unsafe CNode* pNext;
		internal unsafe CNode* pPrev;
		internal unsafe void* data;
	}
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct CStringList { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct AFX_MODULE_STATE { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct __POSITION { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct AFX_MSGMAP { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct CRuntimeClass { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CDataExchange { }
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct CWnd { }
[StructLayout(LayoutKind.Sequential, Size = 128)]
internal struct CDialog { }
[StructLayout(LayoutKind.Sequential, Size = 256)]
internal struct CPropertySheet { }
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct CTabCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct CToolTipCtrl { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CDC { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CGdiObject { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CBitmap { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CImageList { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CMenu { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CRect { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CPoint { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CSize { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HDC__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HBITMAP__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HMENU__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HMONITOR__ { }
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HINSTANCE__ { }
[StructLayout(LayoutKind.Sequential, Size = 840)]
internal struct _DISPLAY_DEVICEW { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Sequential, Size = 12)]
internal struct _SECURITY_ATTRIBUTES { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct tagBITMAP { }
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct tagDRAWITEMSTRUCT { }
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct tagDRAWTEXTPARAMS { }
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct tagMONITORINFO { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct tagMSG { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct tagPOINT { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct tagRECT { }
[StructLayout(LayoutKind.Sequential, Size = 28)]
internal struct tagTCITEMW { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct GdiplusStartupInput { }

namespace ATL
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CString { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct CSimpleString { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct IAtlStringMgr { }
}

// Fixed wide-character arrays (wchar_t[260], [255], [30]) that the wcscpy_s wrappers copy into.
[StructLayout(LayoutKind.Sequential, Size = 520)]
internal struct WideChars260 { }
[StructLayout(LayoutKind.Sequential, Size = 510)]
internal struct WideChars255 { }
[StructLayout(LayoutKind.Sequential, Size = 60)]
internal struct WideChars30 { }

namespace Gdiplus
{
	internal enum Status { Ok, GenericError, InvalidParameter, OutOfMemory, ObjectBusy, InsufficientBuffer, NotImplemented, Win32Error, WrongState, Aborted, FileNotFound, ValueOverflow, AccessDenied, UnknownImageFormat, FontFamilyNotFound, FontStyleNotFound, NotTrueTypeFont, UnsupportedGdiplusVersion, GdiplusNotInitialized, PropertyNotFound, PropertyNotSupported }
	internal enum RotateFlipType { RotateNoneFlipNone, Rotate90FlipNone, Rotate180FlipNone, Rotate270FlipNone, RotateNoneFlipX, Rotate90FlipX, Rotate180FlipX, Rotate270FlipX }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct Image { }
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct Bitmap { }
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct Graphics { }
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct Color { }
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct Rect { }
	[StructLayout(LayoutKind.Sequential, Size = 76)]
	internal struct ImageCodecInfo { }
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct EncoderParameters { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct GpGraphics { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct GpImage { }
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	internal struct GpBitmap { }
}
