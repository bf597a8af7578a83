using System.Runtime.InteropServices;

using Gdiplus;

// The Windows and GDI+ functions the bridge calls, declared as the real imports. Where the code passes
// a window, image-list or GDI handle as an int (the 32-bit handle it read from a 4-byte slot), the
// overload takes it as nint; the pointer-typed overloads take the handle as the code holds it.
unsafe partial class Module1
{
    // kernel32
    [DllImport("kernel32.dll", ExactSpelling = true)]
    internal static extern int CopyFileW(char* lpExistingFileName, char* lpNewFileName, int bFailIfExists);

    /// <summary>
    /// ExactSpelling makes the runtime look up only the name as written, so the W forms are named
    /// in full and no A/W suffix is tried. Strings go as char* to UTF-16 buffers, so no CharSet
    /// marshaling applies.
    /// </summary>
    [DllImport("kernel32.dll", ExactSpelling = true)]
    internal static extern int CreateDirectoryW(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes);

    [DllImport("kernel32.dll", ExactSpelling = true)]
    internal static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    [DllImport("kernel32.dll", ExactSpelling = true)]
    internal static extern int DeleteFileW(char* lpFileName);

    /// <summary>
    /// The buffer length is counted in characters including the terminator. If it is too small, the
    /// return is the size needed, not the length copied.
    /// </summary>
    [DllImport("kernel32.dll", ExactSpelling = true)]
    internal static extern uint GetCurrentDirectoryW(uint nBufferLength, char* lpBuffer);

    [DllImport("kernel32.dll", ExactSpelling = true)]
    internal static extern uint GetFileAttributesW(char* lpFileName);

    /// <summary>
    /// Names come back separated by nulls and end with a double null. A return of nSize - 2 means
    /// the buffer was too small.
    /// </summary>
    [DllImport("kernel32.dll", ExactSpelling = true)]
    internal static extern uint GetPrivateProfileSectionNamesW(char* lpszReturnBuffer, uint nSize, char* lpFileName);

    /// <summary>
    /// Multiplies into 64 bits and then divides with rounding, for example MulDiv(10, 96, 72) = 13.
    /// It returns -1 on overflow or when the denominator is 0.
    /// </summary>
    [DllImport("kernel32.dll", ExactSpelling = true)]
    internal static extern int MulDiv(int nNumber, int nNumerator, int nDenominator);

    [DllImport("kernel32.dll", ExactSpelling = true)]
    internal static extern int SetCurrentDirectoryW(char* lpPathName);

    /// <summary>
    /// cchWideChar -1 includes the terminator in the count. cbMultiByte 0 returns the size needed
    /// without writing.
    /// </summary>
    [DllImport("kernel32.dll", ExactSpelling = true)]
    internal static extern int WideCharToMultiByte(uint CodePage, uint dwFlags, char* lpWideCharStr, int cchWideChar, sbyte* lpMultiByteStr, int cbMultiByte, sbyte* lpDefaultChar, int* lpUsedDefaultChar);

    // ole32
    [DllImport("ole32.dll", ExactSpelling = true)]
    internal static extern int CoInitialize(void* pvReserved);

    /// <summary>
    /// Each successful CoInitialize, including one returning S_FALSE, needs one CoUninitialize on
    /// the same thread.
    /// </summary>
    [DllImport("ole32.dll", ExactSpelling = true)]
    internal static extern void CoUninitialize();

    // user32
    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int CopyRect(tagRECT* lprcDst, tagRECT* lprcSrc);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern HWND__* CreateDialogParamW(HINSTANCE__* hInstance, char* lpTemplateName, nint hWndParent, void* lpDialogFunc, nint dwInitParam);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int DrawTextExW(HDC__* hdc, char* lpchText, int cchText, tagRECT* lprc, uint format, tagDRAWTEXTPARAMS* lpdtp);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int DrawTextW(HDC__* hdc, char* lpchText, int cchText, tagRECT* lprc, uint format);

    /// <summary>
    /// The return tells whether the window was disabled before, not whether the call succeeded.
    /// </summary>
    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int EnableWindow(nint hWnd, int bEnable);

    /// <summary>
    /// Client coordinates, so left and top are always 0. GetWindowRect gives screen coordinates.
    /// </summary>
    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int GetClientRect(nint hWnd, tagRECT* lpRect);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern HDC__* GetDC(HWND__* hWnd);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern HWND__* GetDlgItem(nint hDlg, int nIDDlgItem);

    /// <summary>GetMonitorInfoW under the import name the code uses; the buffer is a 104-byte MONITORINFOEXW.</summary>
    [DllImport("user32.dll", EntryPoint = "GetMonitorInfoW", ExactSpelling = true)]
    internal static extern int GetMonitorInfoUC(HMONITOR__* hMonitor, tagMONITORINFO* lpmi);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern HWND__* GetParent(HWND__* hWnd);

    /// <summary>
    /// Same entry as the pointer form, for a handle the code holds as an int.
    /// </summary>
    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern HWND__* GetParent(nint hWnd);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern HMENU__* GetSubMenu(HMENU__* hMenu, int nPos);

    /// <summary>GetSystemMetrics under the import name the code uses.</summary>
    [DllImport("user32.dll", EntryPoint = "GetSystemMetrics", ExactSpelling = true)]
    internal static extern int GetSystemMetricsUC(int nIndex);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int GetWindowRect(nint hWnd, tagRECT* lpRect);

    /// <summary>
    /// uIDNewItem is pointer-sized because with MF_POPUP it carries a submenu handle.
    /// </summary>
    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int InsertMenuW(HMENU__* hMenu, uint uPosition, uint uFlags, nuint uIDNewItem, char* lpNewItem);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int InvalidateRect(HWND__* hWnd, tagRECT* lpRect, int bErase);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int IsRectEmpty(tagRECT* lprc);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int IsWindow(nint hWnd);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int MoveWindow(nint hWnd, int X, int Y, int nWidth, int nHeight, int bRepaint);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int OffsetRect(tagRECT* lprc, int dx, int dy);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int PostMessageW(HWND__* hWnd, uint Msg, nuint wParam, nint lParam);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int PostMessageW(nint hWnd, uint Msg, nuint wParam, nint lParam);

    /// <summary>
    /// PostMessage returns before the message is handled, so memory passed through wParam must stay
    /// valid until then.
    /// </summary>
    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int PostMessageW(nint hWnd, uint Msg, void* wParam, nint lParam);

    /// <summary>
    /// A DC from GetDC goes back through ReleaseDC. DCs from CreateDCW or CreateCompatibleDC go
    /// through DeleteDC.
    /// </summary>
    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int ReleaseDC(HWND__* hWnd, HDC__* hDC);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int SendMessageW(HWND__* hWnd, uint Msg, nuint wParam, nint lParam);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int SendMessageW(nint hWnd, uint Msg, nuint wParam, nint lParam);

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int SendMessageW(nint hWnd, uint Msg, void* wParam, nint lParam);

    /// <summary>
    /// Takes right and bottom, not width and height.
    /// </summary>
    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int SetRect(tagRECT* lprc, int xLeft, int yTop, int xRight, int yBottom);

    /// <summary>
    /// The return packs the text width in the low word and the height in the high word.
    /// </summary>
    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int TabbedTextOutW(HDC__* hdc, int x, int y, char* lpString, int chCount, int nTabPositions, int* lpnTabStopPositions, int nTabOrigin);

    // gdi32
    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int BitBlt(HDC__* hdc, int x, int y, int cx, int cy, HDC__* hdcSrc, int x1, int y1, uint rop);

    /// <summary>
    /// Given a memory DC that still holds its default 1x1 bitmap, the result is monochrome.
    /// </summary>
    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern HBITMAP__* CreateCompatibleBitmap(HDC__* hdc, int cx, int cy);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern HDC__* CreateCompatibleDC(HDC__* hdc);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern HDC__* CreateDCW(char* pwszDriver, char* pwszDevice, char* pszPort, void* pdm);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int DeleteDC(HDC__* hdc);

    /// <summary>
    /// Fails while the object is still selected into a DC.
    /// </summary>
    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int DeleteObject(nint ho);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int DPtoLP(HDC__* hdc, tagPOINT* lppt, int c);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int Escape(HDC__* hdc, int iEscape, int cjIn, sbyte* pvIn, void* pvOut);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int ExtTextOutW(HDC__* hdc, int x, int y, uint options, tagRECT* lprect, char* lpString, uint c, int* lpDx);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern uint GetBkColor(HDC__* hdc);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int GetDeviceCaps(HDC__* hdc, int index);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int GetMapMode(HDC__* hdc);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int GetObjectW(void* h, int c, void* pv);

    /// <summary>
    /// With pv null the return is the size needed, otherwise the bytes stored.
    /// </summary>
    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int GetObjectW(nint h, int c, void* pv);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int LPtoDP(HDC__* hdc, tagPOINT* lppt, int c);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int PtVisible(HDC__* hdc, int x, int y);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int RectVisible(HDC__* hdc, tagRECT* lprect);

    /// <summary>
    /// Returns the object it replaced, which goes back into the DC before the DC is freed.
    /// </summary>
    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern void* SelectObject(HDC__* hdc, void* h);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int StretchBlt(HDC__* hdcDest, int xDest, int yDest, int wDest, int hDest, HDC__* hdcSrc, int xSrc, int ySrc, int wSrc, int hSrc, uint rop);

    [DllImport("gdi32.dll", ExactSpelling = true)]
    internal static extern int TextOutW(HDC__* hdc, int x, int y, char* lpString, int c);

    // comctl32
    [DllImport("comctl32.dll", ExactSpelling = true)]
    internal static extern int ImageList_AddMasked(nint himl, HBITMAP__* hbmImage, uint crMask);

    [DllImport("comctl32.dll", ExactSpelling = true)]
    internal static extern int ImageList_Destroy(nint himl);

    [DllImport("comctl32.dll", ExactSpelling = true)]
    internal static extern int ImageList_GetImageCount(nint himl);

    // GDI+ flat API (Mono's libgdiplus exports it)
    [DllImport("gdiplus.dll", ExactSpelling = true)]
    internal static extern void* GdipAlloc(nuint size);

    /// <summary>
    /// The HBITMAP is the caller's to release with DeleteObject.
    /// </summary>
    [DllImport("gdiplus.dll", ExactSpelling = true)]
    internal static extern Status GdipCreateHBITMAPFromBitmap(GpBitmap* bitmap, HBITMAP__** hbmReturn, uint background);

    [DllImport("gdiplus.dll", ExactSpelling = true)]
    internal static extern Status GdipDeleteGraphics(GpGraphics* graphics);

    [DllImport("gdiplus.dll", ExactSpelling = true)]
    internal static extern Status GdipDrawImageRectI(GpGraphics* graphics, GpImage* image, int x, int y, int width, int height);

    /// <summary>
    /// Frees memory from GdipAlloc only.
    /// </summary>
    [DllImport("gdiplus.dll", ExactSpelling = true)]
    internal static extern void GdipFree(void* ptr);

    [DllImport("gdiplus.dll", ExactSpelling = true)]
    internal static extern Status GdipGetImageEncoders(uint numEncoders, uint size, ImageCodecInfo* encoders);

    /// <summary>
    /// The size is in bytes and covers the ImageCodecInfo array plus the strings it points to. It
    /// is larger than count times the struct size and is the size GdipGetImageEncoders expects.
    /// </summary>
    [DllImport("gdiplus.dll", ExactSpelling = true)]
    internal static extern Status GdipGetImageEncodersSize(uint* numEncoders, uint* size);

    [DllImport("gdiplus.dll", ExactSpelling = true)]
    internal static extern Status GdipImageRotateFlip(GpImage* image, RotateFlipType rfType);

    [DllImport("gdiplus.dll", ExactSpelling = true)]
    internal static extern Status GdipSaveImageToFile(GpImage* image, char* filename, _GUID* clsidEncoder, EncoderParameters* encoderParams);

    /// <summary>
    /// Takes the token GdiplusStartup wrote. Every GDI+ object must be released before this call.
    /// </summary>
    [DllImport("gdiplus.dll", ExactSpelling = true)]
    internal static extern void GdiplusShutdown(nuint token);

    /// <summary>
    /// output may be null only while the input leaves the background thread enabled.
    /// </summary>
    [DllImport("gdiplus.dll", ExactSpelling = true)]
    internal static extern Status GdiplusStartup(uint* token, GdiplusStartupInput* input, void* output);
}
