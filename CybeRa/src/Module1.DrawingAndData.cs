// Drawing (CBKData, CDC, CBufferImage, the hover and bit buttons, GDI+, CMenu) and the data managers (CDirFileMgr,
// CExpressKeyLoader, CGeneralXmlMgr, CIniKeyData, CLangInfo, CLangMgr).
using System.Runtime.InteropServices;

using Gdiplus;

internal unsafe partial class Module1 {
    /// <summary>
    /// Both words of a CBKData start at zero. HasDC reads word 0 and HasWnd reads word 4, and
    /// CHoverButton_SetBkData fills them with a DC pointer and a window pointer. Zeroing both makes
    /// a fresh object report that it has neither.
    /// </summary>
    internal static unsafe CBKData* CBKData_Construct(CBKData* b)
    {
        *(int*)b = 0;
        *(int*)((byte*)b + 4) = 0;
        return b;
    }


    /// <summary>
    /// Nothing is released here. CBKData only holds the two pointer words and frees neither of
    /// them.
    /// </summary>
    internal static unsafe void CBKData_Destruct(CBKData* b)
    {
    }


    /// <summary>
    /// Init and Term write the same zeros as the constructor. After either call, HasDC and HasWnd
    /// both return false until new pointers are stored.
    /// </summary>
    internal static unsafe void CBKData_Init(CBKData* b)
    {
        *(int*)b = 0;
        *(int*)((byte*)b + 4) = 0;
    }


    internal static unsafe void CBKData_Term(CBKData* b)
    {
        *(int*)b = 0;
        *(int*)((byte*)b + 4) = 0;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CBKData_HasWnd(CBKData* b)
    {
        // Word 4 is the window pointer that CHoverButton_SetBkData stores second. Any non-zero
        // value counts as present.
        return *(int*)((byte*)b + 4) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CBKData_HasDC(CBKData* b)
    {
        // Word 0 is the DC pointer. This only tests for non-zero and does not check that the DC is
        // still alive.
        return *(int*)b != 0;
    }


    /// <summary>
    /// Copies both pointer words from objData as they are. Nothing is added to or released on
    /// either side, so both objects then point at the same DC and window.
    /// </summary>
    internal static unsafe CBKData* CBKData_Assign(CBKData* b, CBKData* objData)
    {
        *(int*)b = *(int*)objData;
        *(int*)((byte*)b + 4) = *(int*)((byte*)objData + 4);
        return b;
    }


    internal static unsafe CRect* CRect_Construct(CRect* b, tagRECT* lpSrcRect)
    {
        // Fills this rectangle from the source through the Win32 CopyRect call, so the left, top,
        // right, bottom layout of tagRECT is kept.
        CopyRect((tagRECT*)b, lpSrcRect);
        return b;
    }


    internal static unsafe void CRect_SetRect(CRect* b, int x1, int y1, int x2, int y2)
    {
        SetRect((tagRECT*)b, x1, y1, x2, y2);
    }


    internal static unsafe void* AllocMemory(uint nSize)
    {
        return @new(nSize);
    }


    internal static unsafe void RegisterBKDataCleanup()
    {
        // Hands CleanupBKData to the runtime's exit registration. The other Register*Cleanup
        // methods in this class follow the same pattern with their own cleanup callbacks.
        _atexit_m(&CleanupBKData);
    }


    internal static unsafe int CBitmap_CreateCompatibleBitmap(CBitmap* b, CDC* pDC, int nWidth, int nHeight)
    {
        // The new bitmap is sized nWidth by nHeight and made compatible with the HDC kept at
        // offset 4 of pDC. pDC must not be null because it is read directly.
        return CGdiObject_Attach((CGdiObject*)b, CreateCompatibleBitmap(*(HDC__**)((byte*)pDC + 4), nWidth, nHeight));
    }


    internal static unsafe HDC__* CDC_GetSafeHdc(CDC* b)
    {
        // Unlike the other CDC wrappers here, this accepts a null CDC and returns a null HDC
        // instead of reading through it.
        return b == null ? null : *(HDC__**)((byte*)b + 4);
    }


    internal static unsafe int CDC_CreateCompatibleDC(CDC* b, CDC* pDC)
    {
        // A null pDC passes a null HDC to CreateCompatibleDC. The result is then attached to this
        // CDC, whose return value this method passes back.
        return CDC_Attach(b, CreateCompatibleDC(pDC == null ? null : *(HDC__**)((byte*)pDC + 4)));
    }


    internal static unsafe CBitmap* CDC_SelectBitmap(CDC* b, CBitmap* pBitmap)
    {
        void* c;
        if (pBitmap == null)
        {
            c = null;
        }
        else
        {
            // The handle word at offset 4 of the bitmap wrapper is what gets selected. A null
            // bitmap selects a null handle.
            c = *(void**)((byte*)pBitmap + 4);
        }
        // The previously selected object comes back from CDC_SelectGdiObject and is cast to a
        // CBitmap, so callers can select it back later.
        return (CBitmap*)CDC_SelectGdiObject(*(HDC__**)((byte*)b + 4), c);
    }


    internal static unsafe int CDC_BitBlt(CDC* b, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, uint dwRop)
    {
        HDC__* c;
        if (pSrcDC == null)
        {
            c = null;
        }
        else
        {
            // A null source DC becomes a null source HDC. That is only meaningful for raster
            // operations that do not read a source.
            c = *(HDC__**)((byte*)pSrcDC + 4);
        }
        return BitBlt(*(HDC__**)((byte*)b + 4), x, y, nWidth, nHeight, c, xSrc, ySrc, dwRop);
    }


    internal static unsafe void CBufferImage_Destruct(CBufferImage* b)
    {
        // The buffer is released first, and only then is the critical section at offset 32
        // deleted. After this call the section must not be entered.
        CBufferImage_Release(b);
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)b + 32));
    }


    internal static unsafe CDC* CBufferImage_GetDC(CBufferImage* b)
    {
        return *(CDC**)((byte*)b + 4);
    }


    internal static unsafe int CBufferImage_CreateCompatibleBitmapEx(CBufferImage* b, CDC* pDC, CRect* pRect, int bRefresh)
    {
        // A refresh request always rebuilds the bitmap, whatever size is stored.
        if (bRefresh != 0)
        {
            CBufferImage_CreateBitmap(b, pDC, pRect);
            return 0;
        }

        // Word 0 marks whether a bitmap was ever built. The first call with it at zero builds the
        // bitmap and sets the flag, so later calls compare sizes instead.
        if (*(int*)b == 0)
        {
            CBufferImage_CreateBitmap(b, pDC, pRect);
            *(int*)b = 1;
            return 0;
        }

        // The stored rectangle at offset 16 is compared by height (bottom minus top) and width
        // (right minus left), not by position. For example, a stored 0,0,100,50 and a new
        // 10,10,110,60 are both 100 by 50, so no rebuild happens. A new 0,0,100,60 is rebuilt.
        if (*(int*)((byte*)b + 16 + 12) - *(int*)((byte*)b + 16 + 4) != *(int*)((byte*)pRect + 12) - *(int*)((byte*)pRect + 4)
            || *(int*)((byte*)b + 16 + 8) - *(int*)((byte*)b + 16) != *(int*)((byte*)pRect + 8) - *(int*)pRect)
        {
            CBufferImage_CreateBitmap(b, pDC, pRect);
        }

        // Every path returns zero, so the return value does not tell whether a rebuild happened.
        return 0;
    }


    internal static unsafe CRect* CBufferImage_GetRect(CBufferImage* b)
    {
        // Returns a pointer into the object rather than a copy, so callers see later rebuilds
        // through it.
        return (CRect*)((byte*)b + 16);
    }


    internal static unsafe CPoint* CPoint_Construct(CPoint* b, int initX, int initY)
    {
        *(int*)b = initX;
        *(int*)((byte*)b + 4) = initY;
        return b;
    }


    internal static unsafe tagRECT* CRect_ToRect(CRect* b)
    {
        // A CRect has the same left, top, right, bottom layout as tagRECT, so the pointer is only
        // reinterpreted.
        return (tagRECT*)b;
    }


    internal static unsafe void RegisterBufferImageCleanup()
    {
        _atexit_m(&CleanupBufferImage);
    }


    internal static unsafe int CDC_StretchBlt(CDC* b, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, int nSrcWidth, int nSrcHeight, uint dwRop)
    {
        HDC__* c;
        if (pSrcDC == null)
        {
            c = null;
        }
        else
        {
            // This follows the same null-source handling as CDC_BitBlt. The source rectangle is
            // stretched from nSrcWidth by nSrcHeight to nWidth by nHeight.
            c = *(HDC__**)((byte*)pSrcDC + 4);
        }
        return StretchBlt(*(HDC__**)((byte*)b + 4), x, y, nWidth, nHeight, c, xSrc, ySrc, nSrcWidth, nSrcHeight, dwRop);
    }


    internal static unsafe void CWnd_Invalidate(CWnd* b, int bErase)
    {
        // Offset 32 holds the window handle used by every CWnd wrapper here. A null rectangle
        // invalidates the whole client area.
        InvalidateRect(*(HWND__**)((byte*)b + 32), null, bErase);
    }


    internal static unsafe void CWnd_OnLButtonDown(CWnd* b, uint nFlags, CPoint point)
    {
        CWnd_Default(b);
    }


    internal static unsafe void CToolTipCtrl_Activate(CToolTipCtrl* b, int bActivate)
    {
        // This uses the same tooltip handle offset as the other CWnd wrappers. bActivate is passed
        // as the wParam of the message.
        SendMessageW(*(HWND__**)((byte*)b + 32), 1025U, (uint)bActivate, 0);
    }


    internal static unsafe void CToolTipCtrl_RelayEvent(CToolTipCtrl* b, tagMSG* lpMsg)
    {
        // The message pointer goes in lParam as a 32-bit int, which ties this call to 32-bit
        // pointers.
        SendMessageW(*(HWND__**)((byte*)b + 32), 1031U, 0U, (int)lpMsg);
    }


    internal static unsafe int CToolTipCtrl_GetToolCount(CToolTipCtrl* b)
    {
        // The SendMessageW result is the count. CHoverButton_ActivateTooltip sends the same
        // message to decide whether to activate.
        return SendMessageW(*(HWND__**)((byte*)b + 32), 1037U, 0U, 0);
    }


    internal static unsafe CRuntimeClass* CHoverButton_GetBaseClass()
    {
        return CButton_GetThisClass();
    }


    internal static unsafe AFX_MSGMAP* CHoverButton_GetMessageMap(CHoverButton* b)
    {
        return CHoverButton_GetThisMessageMap();
    }


    internal static unsafe int CHoverButton_PreTranslateMessage(CHoverButton* b, tagMSG* pMsg)
    {
        // The tooltip is initialised before every relay. The relay then goes to the tooltip handle
        // kept at offset 204 of the button, not to the button's own window at 32.
        CHoverButton_InitToolTip(b);
        SendMessageW(*(HWND__**)((byte*)b + 204), 1031U, 0U, (int)pMsg);
        return CWnd_PreTranslateMessage((CWnd*)b, pMsg);
    }


    internal static unsafe void CHoverButton_ActivateTooltip(CHoverButton* b, int bActivate)
    {
        // Activation is skipped when the tooltip reports zero tools, so a button without
        // registered tools leaves its tooltip untouched.
        if (SendMessageW(*(HWND__**)((byte*)b + 204), 1037U, 0U, 0) != 0)
        {
            SendMessageW(*(HWND__**)((byte*)b + 204), 1025U, (uint)bActivate, 0);
        }
    }


    /// <summary>
    /// Offset 148 is the hover flag that GetBtnStatus turns into state 2. Invalidating with erase
    /// makes the button repaint in that state.
    /// </summary>
    internal static unsafe int CHoverButton_OnMouseHover(CHoverButton* b, uint wparam, int lparam)
    {
        *(int*)((byte*)b + 148) = 1;
        InvalidateRect(*(HWND__**)((byte*)b + 32), null, 1);
        return 0;
    }


    /// <summary>
    /// Leaving clears both the hover flag and the word at 168, then repaints. The pressed byte at
    /// 460 is left as it is.
    /// </summary>
    internal static unsafe int CHoverButton_OnMouseLeave(CHoverButton* b, uint wparam, int lparam)
    {
        *(int*)((byte*)b + 168) = 0;
        *(int*)((byte*)b + 148) = 0;
        InvalidateRect(*(HWND__**)((byte*)b + 32), null, 1);
        return 0;
    }


    /// <summary>
    /// Reset clears the pressed byte and the same two words as OnMouseLeave, but it does not
    /// repaint.
    /// </summary>
    internal static unsafe void CHoverButton_Reset(CHoverButton* b)
    {
        *(sbyte*)((byte*)b + 460) = 0;
        *(int*)((byte*)b + 148) = 0;
        *(int*)((byte*)b + 168) = 0;
    }


    internal static unsafe int CHoverButton_GetBitmapNum(CHoverButton* b)
    {
        // The three bitmap managers start at offset 316 with a stride of 48, so they end at 460,
        // where the pressed byte begins.
        return 3;
    }


    internal static unsafe CBitmap* CHoverButton_GetBitmap(CHoverButton* b, int nIdx)
    {
        // For example, index 2 reads the manager at 316 + 2 × 48 = 412. The index is not checked,
        // so it must be 0, 1 or 2.
        return CBitmapMan_GetBitmap((CBitmapMan*)((byte*)b + nIdx * 48 + 316));
    }


    internal static unsafe CBitmapMan* CHoverButton_GetBitmapMan(CHoverButton* b, int nIdx)
    {
        return (CBitmapMan*)((byte*)b + nIdx * 48 + 316);
    }


    internal static unsafe CBKData* CHoverButton_GetBKData(CHoverButton* b)
    {
        // The embedded CBKData starts at 464. Its DC word is at 464 and its window word at 468,
        // which are the offsets SetBkData writes.
        return (CBKData*)((byte*)b + 464);
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CHoverButton_VarPressed(CHoverButton* b, [MarshalAs(UnmanagedType.U1)] bool bGet, [MarshalAs(UnmanagedType.U1)] bool bPressed)
    {
        // With bGet false the value is stored first. Both modes then return the byte at 460, so a
        // set returns the value just written.
        if (!bGet)
        {
            *(bool*)((byte*)b + 460) = bPressed;
        }

        return *((byte*)b + 460) != 0;
    }


    internal static unsafe CSize* CHoverButton_GetBtnSize(CHoverButton* b)
    {
        return (CSize*)((byte*)b + 152);
    }


    internal static unsafe int CHoverButton_GetBtnStatus(CHoverButton* b, tagDRAWITEMSTRUCT* lpDrawItemStruct)
    {
        // The pressed byte wins over everything else. State 1 is returned before the draw-item
        // state or the hover flag are looked at.
        if (*((byte*)b + 460) != 0)
        {
            return 1;
        }

        // Bit 0 of the field at offset 16 of the draw-item structure also yields state 1, even
        // when the pressed byte is clear.
        if ((*(int*)((byte*)lpDrawItemStruct + 16) & 1) != 0)
        {
            return 1;
        }

        // This leaves 2 when hovered and 0 otherwise. So the states are 0, 1 or 2, matching the
        // three bitmap slots.
        return *(int*)((byte*)b + 148) == 0 ? 0 : 2;
    }


    internal static unsafe int CHoverButton_GetBtnStatus(CHoverButton* b)
    {
        // This is the same order as the overload above without the draw-item check, so only the
        // pressed byte and hover flag decide.
        if (*((byte*)b + 460) != 0)
        {
            return 1;
        }

        return *(int*)((byte*)b + 148) == 0 ? 0 : 2;
    }


    internal static unsafe void CHoverButton_SetPressed(CHoverButton* b, [MarshalAs(UnmanagedType.U1)] bool bPressed)
    {
        *(bool*)((byte*)b + 460) = bPressed;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CHoverButton_IsPressed(CHoverButton* b)
    {
        return *((byte*)b + 460) != 0;
    }


    internal static unsafe void CHoverButton_SetBkData(CHoverButton* b, CDC* pdcBK, CWnd* pwnd)
    {
        *(CDC**)((byte*)b + 464) = pdcBK;
        *(CWnd**)((byte*)b + 464 + 4) = pwnd;
    }


    internal static unsafe void CHoverButton_DrawBtn(CHoverButton* b, int nState, CDC* pDC)
    {
        CHoverButton_DrawBtnImpl(b, nState, pDC);
    }


    internal static unsafe uint CHoverButton_CombineAlphaBK(CHoverButton* b, int nState, uint clrBK)
    {
        // nState picks the bitmap manager with the same 48-byte stride as GetBitmap. A state from
        // GetBtnStatus (0, 1 or 2) therefore selects one of the three managers.
        return CBitmapMan_CombineAlphaBK((CBitmapMan*)((byte*)b + nState * 48 + 316), false, clrBK);
    }


    internal static unsafe int CHoverButton_OnEraseBkgnd(CHoverButton* b, CDC* pDC)
    {
        // Returning zero reports that no background was erased.
        return 0;
    }


    internal static unsafe void RegisterHoverButtonCleanup()
    {
        _atexit_m(&CleanupHoverButton);
    }


    internal static unsafe CHoverButtonMan* CHoverButtonMan_Construct(CHoverButtonMan* b)
    {
        // The constructor does nothing, so a CHoverButtonMan has no state that needs setup here.
        return b;
    }


    internal static unsafe void CHoverButtonMan_Destruct(CHoverButtonMan* b)
    {
    }


    internal static uint CHoverButtonMan_GetBitmapNum()
    {
        // This matches the three per-state slots of CHoverButton.
        return 3U;
    }


    internal static unsafe void CSize_Construct(CSize* b, int CX, int CY)
    {
        *(int*)b = CX;
        *(int*)((byte*)b + 4) = CY;
    }


    internal static unsafe void RegisterHoverButtonManCleanup()
    {
        _atexit_m(&CleanupHoverButtonMan);
    }


    internal static unsafe void GdiplusBase_Delete(void* in_pVoid)
    {
        // Memory from GdiplusBase_New must be freed here or in DeleteArray, since both free it
        // through GdipFree.
        GdipFree(in_pVoid);
    }


    internal static unsafe void* GdiplusBase_New(uint in_size)
    {
        return GdipAlloc(in_size);
    }


    internal static unsafe void GdiplusBase_DeleteArray(void* in_pVoid)
    {
        GdipFree(in_pVoid);
    }


    /// <summary>
    /// All four words are cleared, so a default Rect is an empty rectangle at the origin.
    /// </summary>
    internal static unsafe Rect* Rect_Construct(Rect* b)
    {
        *(int*)((byte*)b + 12) = 0;
        *(int*)((byte*)b + 8) = 0;
        *(int*)((byte*)b + 4) = 0;
        *(int*)b = 0;
        return b;
    }


    /// <summary>
    /// The argb value is stored as its raw 32 bits. Color_GetValue returns the same bits unchanged.
    /// </summary>
    internal static unsafe Color* Color_Construct(Color* b, uint argb)
    {
        *(int*)b = (int)argb;
        return b;
    }


    internal static unsafe uint Color_GetValue(Color* b)
    {
        return (uint)(*(int*)b);
    }


    internal static unsafe Status Image_SetStatus(Image* b, Status status)
    {
        // An Image keeps its last status at offset 8. Only failures are written, so a later
        // success does not clear an earlier error.
        if (status != Status.Ok)
        {
            *(int*)((byte*)b + 8) = (int)status;
            return status;
        }

        return Status.Ok;
    }


    internal static unsafe void Graphics_Destruct(Graphics* b)
    {
        // The native graphics pointer lives at offset 0 of Graphics and is deleted here.
        GdipDeleteGraphics(*(GpGraphics**)b);
    }


    internal static unsafe Status Graphics_DrawImage(Graphics* b, Image* image, Rect* rect)
    {
        GpImage* c;
        // The Rect is read as x, y, width, height at offsets 0, 4, 8 and 12. For example,
        // 10,20,30,40 draws a 30 by 40 image at 10,20.
        int z = *(int*)((byte*)rect + 12);
        int w = *(int*)((byte*)rect + 8);
        int y = *(int*)((byte*)rect + 4);
        int x = *(int*)rect;
        if (image != null)
        {
            // A null image wrapper passes a null native image to GDI+, which then returns a
            // failure status.
            c = *(GpImage**)((byte*)image + 4);
        }
        else
        {
            c = null;
        }

        Status status = GdipDrawImageRectI(*(GpGraphics**)b, c, x, y, w, z);
        // Graphics records failures at offset 4, as Graphics_SetStatus does, and returns the
        // status it got.
        if (status != Status.Ok)
        {
            *(int*)((byte*)b + 4) = (int)status;
            return status;
        }

        return Status.Ok;
    }


    internal static unsafe Status Graphics_DrawImage(Graphics* b, Image* image, int x, int y, int width, int height)
    {
        GpImage* c;
        if (image != null)
        {
            c = *(GpImage**)((byte*)image + 4);
        }
        else
        {
            c = null;
        }

        Status status = GdipDrawImageRectI(*(GpGraphics**)b, c, x, y, width, height);
        if (status != Status.Ok)
        {
            *(int*)((byte*)b + 4) = (int)status;
            return status;
        }

        return Status.Ok;
    }


    internal static unsafe void Graphics_SetNativeGraphics(Graphics* b, GpGraphics* graphics)
    {
        *(GpGraphics**)b = graphics;
    }


    internal static unsafe Status Graphics_SetStatus(Graphics* b, Status status)
    {
        if (status != Status.Ok)
        {
            *(int*)((byte*)b + 4) = (int)status;
            return status;
        }

        return Status.Ok;
    }


    internal static unsafe Status Image_Save(Image* b, char* filename, _GUID* clsidEncoder, EncoderParameters* encoderParams)
    {
        // This uses the same pattern as Image_SetStatus: the native image at offset 4 is saved,
        // and a failure is stored at offset 8 and returned.
        Status status = GdipSaveImageToFile(*(GpImage**)((byte*)b + 4), filename, clsidEncoder, encoderParams);
        if (status != Status.Ok)
        {
            *(int*)((byte*)b + 8) = (int)status;
            return status;
        }

        return Status.Ok;
    }


    internal static unsafe Status Image_RotateFlip(Image* b, RotateFlipType rotateFlipType)
    {
        // The rotation or flip is applied in place to the native image, and failures are recorded
        // at offset 8.
        Status status = GdipImageRotateFlip(*(GpImage**)((byte*)b + 4), rotateFlipType);
        if (status != Status.Ok)
        {
            *(int*)((byte*)b + 8) = (int)status;
            return status;
        }

        return Status.Ok;
    }


    internal static unsafe void Image_SetNativeImage(Image* b, GpImage* nativeImage)
    {
        *(GpImage**)((byte*)b + 4) = nativeImage;
    }


    internal static unsafe Status Bitmap_GetHBITMAP(Bitmap* b, Color* colorBackground, HBITMAP__** hbmReturn)
    {
        // The background colour is passed as its raw ARGB value read from the Color.
        uint c = (uint)(*(int*)colorBackground);
        Status status = GdipCreateHBITMAPFromBitmap(*(GpBitmap**)((byte*)b + 4), hbmReturn, c);
        if (status != Status.Ok)
        {
            *(int*)((byte*)b + 8) = (int)status;
            return status;
        }

        return Status.Ok;
    }


    internal static unsafe Status Gdiplus_GetImageEncodersSize(uint* numEncoders, uint* size)
    {
        // These two helpers are meant to be used in order. The sizes from GdipGetImageEncodersSize
        // tell how large a buffer to pass to Gdiplus_GetImageEncoders.
        return GdipGetImageEncodersSize(numEncoders, size);
    }


    internal static unsafe Status Gdiplus_GetImageEncoders(uint numEncoders, uint size, ImageCodecInfo* encoders)
    {
        return GdipGetImageEncoders(numEncoders, size, encoders);
    }


    internal static unsafe void CImageProcess_EnableConvertion(CImageProcess* b, int bEnable)
    {
    }


    internal static unsafe int DrawText(HDC__* hdc, char* lpchText, int cchText, tagRECT* lprc, uint format)
    {
        return DrawTextW(hdc, lpchText, cchText, lprc, format);
    }


    internal static unsafe CSize* CSize_Construct(CSize* b, uint dwSize)
    {
        *(int*)b = (short)dwSize;
        *(int*)((byte*)b + 4) = (short)(dwSize >> 16);
        return b;
    }


    internal static unsafe void RegisterImageProcessCleanup()
    {
        _atexit_m(&CleanupImageProcess);
    }


    internal static unsafe int CDC_IsPrinting(CDC* b)
    {
        // Offset 12 holds the printing flag, returned as stored.
        return *(int*)((byte*)b + 12);
    }


    internal static unsafe uint CDC_GetBkColor(CDC* b)
    {
        // The attribute queries and conversions here use the HDC at offset 8. The drawing calls
        // below use the one at offset 4.
        return GetBkColor(*(HDC__**)((byte*)b + 8));
    }


    internal static unsafe int CDC_GetMapMode(CDC* b)
    {
        return GetMapMode(*(HDC__**)((byte*)b + 8));
    }


    internal static unsafe void CDC_DPtoLP(CDC* b, tagRECT* lpRect)
    {
        // A RECT is two POINTs, so a count of 2 converts both corners in place.
        DPtoLP(*(HDC__**)((byte*)b + 8), (tagPOINT*)lpRect, 2);
    }


    internal static unsafe void CDC_LPtoDP(CDC* b, tagRECT* lpRect)
    {
        LPtoDP(*(HDC__**)((byte*)b + 8), (tagPOINT*)lpRect, 2);
    }


    internal static unsafe int CDC_PtVisible(CDC* b, int x, int y)
    {
        // Visibility and drawing calls use the output HDC at offset 4.
        return PtVisible(*(HDC__**)((byte*)b + 4), x, y);
    }


    internal static unsafe int CDC_RectVisible(CDC* b, tagRECT* lpRect)
    {
        return RectVisible(*(HDC__**)((byte*)b + 4), lpRect);
    }


    internal static unsafe int CDC_TextOut(CDC* b, int x, int y, char* lpszString, int nCount)
    {
        return TextOutW(*(HDC__**)((byte*)b + 4), x, y, lpszString, nCount);
    }


    internal static unsafe int CDC_ExtTextOut(CDC* b, int x, int y, uint nOptions, tagRECT* lpRect, char* lpszString, uint nCount, int* lpDxWidths)
    {
        return ExtTextOutW(*(HDC__**)((byte*)b + 4), x, y, nOptions, lpRect, lpszString,
            nCount, lpDxWidths);
    }


    internal static unsafe CSize* CDC_TabbedTextOut(CDC* b, CSize* c, int x, int y, char* lpszString, int nCount, int nTabPositions, int* lpnTabStopPositions, int nTabOrigin)
    {
        // The packed result is split the same way as CSize_Construct: a sign-extended low word for
        // cx and a high word for cy. It is written into the caller's CSize c, which is returned.
        uint num = (uint)TabbedTextOutW(*(HDC__**)((byte*)b + 4), x, y, lpszString, nCount, nTabPositions, lpnTabStopPositions, nTabOrigin);
        *(int*)c = (short)num;
        *(int*)((byte*)c + 4) = (short)(num >> 16);
        return c;
    }


    internal static unsafe int CDC_DrawText(CDC* b, char* lpszString, int nCount, tagRECT* lpRect, uint nFormat)
    {
        return DrawTextW(*(HDC__**)((byte*)b + 4), lpszString, nCount, lpRect, nFormat);
    }


    internal static unsafe int CDC_DrawTextEx(CDC* b, char* lpszString, int nCount, tagRECT* lpRect, uint nFormat, tagDRAWTEXTPARAMS* lpDTParams)
    {
        return DrawTextExW(*(HDC__**)((byte*)b + 4), lpszString, nCount, lpRect, nFormat, lpDTParams);
    }


    internal static unsafe int CDC_Escape(CDC* b, int nEscape, int nCount, sbyte* lpszInData, void* lpOutData)
    {
        return Escape(*(HDC__**)((byte*)b + 4), nEscape, nCount, lpszInData, lpOutData);
    }


    internal static unsafe int CMemDCEx_GetBkMode(CMemDCEx* b)
    {
        // Offset 52 holds a stored background mode. This read does not query the device context.
        return *(int*)((byte*)b + 52);
    }


    internal static unsafe void RegisterMemDCExCleanup()
    {
        _atexit_m(&CleanupMemDCEx);
    }


    internal static unsafe void RegisterMenuCleanup()
    {
        _atexit_m(&CleanupMenu);
    }


    internal static unsafe HMENU__* CMenu_GetSafeHmenu(CMenu* b)
    {
        // Like CDC_GetSafeHdc, this accepts a null menu and returns a null handle.
        return b == null ? null : *(HMENU__**)((byte*)b + 4);
    }


    internal static unsafe CMenu* CMenu_GetSubMenu(CMenu* b, int nPos)
    {
        // The submenu handle at nPos is wrapped by CMenu_FromHandle. A missing submenu gives
        // whatever that call returns for a null handle.
        return CMenu_FromHandle(GetSubMenu(*(HMENU__**)((byte*)b + 4), nPos));
    }


    internal static unsafe int CMenu_InsertMenu(CMenu* b, uint nPosition, uint nFlags, uint nIDNewItem, char* lpszNewItem)
    {
        return InsertMenuW(*(HMENU__**)((byte*)b + 4), nPosition, nFlags, nIDNewItem, lpszNewItem);
    }


    internal static unsafe void CDevice_SetOrg(CDevice* b, int nOrg)
    {
        *(short*)((byte*)b + 126) = (short)nOrg;
    }


    internal static unsafe int CDevice_GetRatioUnit(CDevice* b)
    {
        return *(ushort*)((byte*)b + 20);
    }


    internal static unsafe int CDevice_GetOrg(CDevice* b)
    {
        return *(ushort*)((byte*)b + 126);
    }


    internal static unsafe void CDevice_GetClientRect(CDevice* b, tagRECT* lprc)
    {
        // Copies the rectangle stored at offset 160 instead of asking the window.
        CopyRect(lprc, (tagRECT*)((byte*)b + 160));
    }


    internal static unsafe int CActList_GetCount(CActList* b)
    {
        // Offset 32 holds the count and offset 28 holds the value GetAct returns.
        return *(int*)((byte*)b + 32);
    }


    internal static unsafe int CActList_GetAct(CActList* b)
    {
        return *(int*)((byte*)b + 28);
    }


    internal static unsafe void RegisterActListCleanup()
    {
        _atexit_m(&CleanupActList);
    }


    internal static unsafe CDC* CWnd_GetDC(CWnd* b)
    {
        // The returned wrapper comes from CDC_FromHandle on the window's DC. It should be given
        // back through CWnd_ReleaseDC.
        return CDC_FromHandle(GetDC(*(HWND__**)((byte*)b + 32)));
    }


    internal static unsafe int CWnd_ReleaseDC(CWnd* b, CDC* pDC)
    {
        // pDC is read directly, so it must not be null.
        return ReleaseDC(*(HWND__**)((byte*)b + 32), *(HDC__**)((byte*)pDC + 4));
    }


    internal static unsafe void CWnd_OnLButtonUp(CWnd* b, uint nFlags, CPoint point)
    {
        CWnd_Default(b);
    }


    internal static unsafe void CWnd_OnLButtonDblClk(CWnd* b, uint nFlags, CPoint point)
    {
        CWnd_Default(b);
    }


    internal static unsafe CRuntimeClass* CBitButton_GetBaseClass()
    {
        return CWnd_GetThisClass();
    }


    internal static unsafe AFX_MSGMAP* CBitButton_GetMessageMap(CBitButton* b)
    {
        return CBitButton_GetThisMessageMap();
    }


    internal static unsafe void CBitButton_OnLButtonDown(CBitButton* b, uint nFlags, CPoint point)
    {
        // The pressed state is set before default handling runs, so any repaint triggered by the
        // default processing sees it.
        CBitButton_SetPressedState(b, 1);
        CWnd_Default((CWnd*)b);
    }


    internal static unsafe void CBitButton_OnLButtonUp(CBitButton* b, uint nFlags, CPoint point)
    {
        // The pressed state is cleared before default handling, mirroring OnLButtonDown.
        CBitButton_SetPressedState(b, 0);
        CWnd_Default((CWnd*)b);
    }


    internal static unsafe int CBitButton_OnEraseBkgnd(CBitButton* b, CDC* pDC)
    {
        return 0;
    }


    internal static unsafe void CBitButton_SetBKClr(CBitButton* b, uint clrBK)
    {
        *(int*)((byte*)b + 156) = (int)clrBK;
    }


    internal static unsafe void RegisterBitButtonCleanup()
    {
        _atexit_m(&CleanupBitButton);
    }


    internal static unsafe int CreateDirectory(char* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes)
    {
        return CreateDirectoryW(lpPathName, lpSecurityAttributes);
    }


    internal static unsafe void RegisterDirFileCleanup()
    {
        _atexit_m(&CleanupDirFile);
    }


    internal static unsafe void CDirFileMgr_Update(CDirFileMgr* b)
    {
        // The manager itself is passed as the string that UpdateData works on.
        UpdateData((ATL.CString*)b);
    }


    internal static unsafe int CDirFileMgr_GetTopMargin(CDirFileMgr* b)
    {
        return 3;
    }


    internal static unsafe int CDirFileMgr_GetBottomMargin(CDirFileMgr* b)
    {
        return 3;
    }


    internal static unsafe void CPoint_Init(CPoint* b, int X, int Y)
    {
        *(int*)b = X;
        *(int*)((byte*)b + 4) = Y;
    }


    internal static unsafe CRect* CRect_Construct(CRect* c, int l, int t, int r, int b)
    {
        *(int*)c = l;
        *(int*)((byte*)c + 4) = t;
        *(int*)((byte*)c + 8) = r;
        *(int*)((byte*)c + 12) = b;
        return c;
    }


    internal static unsafe void RegisterDirFileMgrCleanup()
    {
        _atexit_m(&CleanupDirFileMgr);
    }


    internal static unsafe void CExpressKeyLoader_Update(CExpressKeyLoader* b)
    {
        // Unlike CDirFileMgr, the string passed to UpdateData starts 16 bytes into this object.
        UpdateData((ATL.CString*)((byte*)b + 16));
    }


    internal static unsafe int CExpressKeyLoader_GetKeyWndNum(CExpressKeyLoader* b)
    {
        // Valid key indices run from 0 to 10, which is what IsValidKey accepts.
        return 11;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CExpressKeyLoader_IsValidKey(CExpressKeyLoader* b, int nIdx)
    {
        // The unsigned cast turns a negative index into a large value, so one comparison covers
        // both ends. For example, -1 becomes 0xFFFFFFFF, which is above 10, so the result is
        // false.
        return (uint)nIdx <= 10U;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CExpressKeyLoader_GetKeyPt(CExpressKeyLoader* b, int nIdx, CPoint* ptCur)
    {
        // Only the point is wanted, so the size output passed to GetKeyRect is null. GetKeySize
        // does the reverse.
        return CExpressKeyLoader_GetKeyRect(b, nIdx, ptCur, null);
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CExpressKeyLoader_GetKeySize(CExpressKeyLoader* b, int nIdx, CSize* pSize)
    {
        return CExpressKeyLoader_GetKeyRect(b, nIdx, null, pSize);
    }


    internal static unsafe void RegisterExpressKeyLoaderCleanup()
    {
        _atexit_m(&CleanupExpressKeyLoader);
    }


    internal static unsafe void CGdiIniter_Construct(CGdiIniter* b, int bWithCom)
    {
        // COM is started only on request. CGdiIniter_Destruct must get the same bWithCom so the
        // initialise and uninitialise calls stay paired.
        if (bWithCom != 0)
        {
            CoInitialize(null);
        }

        // The startup input is read from offset 4 and the token is written at offset 20. Shutdown
        // needs that same token.
        GdiplusStartup((uint*)((byte*)b + 20), (GdiplusStartupInput*)((byte*)b + 4), null);
    }


    internal static unsafe void CGdiIniter_Destruct(CGdiIniter* b, int bWithCom)
    {
        // GDI+ is shut down before COM, the reverse of the startup order.
        GdiplusShutdown(*(uint*)((byte*)b + 20));
        if (bWithCom != 0)
        {
            CoUninitialize();
        }
    }


    internal static unsafe void RegisterGdiIniterCleanup()
    {
        _atexit_m(&CleanupGdiIniter);
    }


    internal static unsafe CPtrList* CGeneralXmlMgr_GetList(CGeneralXmlMgr* b)
    {
        // The manager begins with its pointer list, so the cast returns that list.
        return (CPtrList*)b;
    }


    internal static unsafe CGeneralXmlMgr* CGeneralXmlMgr_GetInstance()
    {
        // The instance is built once and kept in gobjGeneralXmlMgr. If the allocation returns
        // null, the global stays null and the next call tries again.
        if (gobjGeneralXmlMgr == null)
        {
            CGeneralXmlMgr* ptr = (CGeneralXmlMgr*)@new((uint)sizeof(CGeneralXmlMgr));
            CGeneralXmlMgr* created;
            // The flag stays false only if construction throws. In that case the finally block
            // frees the raw block, so a failed construct does not leak it.
            bool flag2 = false;
            try
            {
                if (ptr != null)
                {
                    created = CGeneralXmlMgr_Construct(ptr);
                    flag2 = true;
                }
                else
                {
                    created = null;
                    flag2 = true;
                }
            }
            finally
            {
                if (!flag2)
                {
                    delete(ptr);
                }
            }

            gobjGeneralXmlMgr = created;
        }

        return gobjGeneralXmlMgr;
    }


    internal static unsafe int CGeneralXmlMgr_GetXmlMgrCount(CGeneralXmlMgr* b)
    {
        // Offset 12 is the list's element count. The bounds checks below use the same field.
        return *(int*)((byte*)b + 12);
    }


    internal static unsafe CXmlMgr* CGeneralXmlMgr_GetXmlMgr(CGeneralXmlMgr* b, int nIdx)
    {
        // An out-of-range index returns null rather than throwing.
        if (nIdx < 0 || nIdx >= *(int*)((byte*)b + 12))
        {
            return null;
        }

        CPtrList.CNode* pNode = CPtrList_FindIndex((CPtrList*)b, nIdx);
        if (pNode == null)
        {
            // This only happens if the list holds fewer nodes than its count says, and it throws
            // instead of returning null.
            AfxThrowInvalidArgException();
        }

        // Each list node keeps its stored pointer in its data field, and that pointer is the manager for
        // this index.
        return (CXmlMgr*)pNode->data;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CGeneralXmlMgr_IsValidXmlMgr(CGeneralXmlMgr* b, int nIdx)
    {
        return nIdx >= 0 && nIdx < *(int*)((byte*)b + 12);
    }


    internal static unsafe void CGeneralXmlMgr_DestroyAll(CGeneralXmlMgr* b)
    {
        // Each manager is destroyed and then freed.
        int nSize = *(int*)((byte*)b + 12);
        for (int i = 0; i < nSize; i = i + 1)
        {
            CXmlMgr* pxmlMgr = CGeneralXmlMgr_GetXmlMgr(b, i);
            if (pxmlMgr != null)
            {
                CXmlMgr_Destroy(pxmlMgr);
                delete(pxmlMgr);
            }
        }

        // The list is emptied and the current manager at 28 is cleared, so no pointer to a freed
        // manager is left behind.
        CPtrList_RemoveAll((CPtrList*)b);
        *(CXmlMgr**)((byte*)b + 28) = null;
    }


    internal static unsafe void* CXmlMgr_DeleteThis(CXmlMgr* b, uint flags)
    {
        // Destroy always runs. Bit 0 of flags decides whether the memory is also freed, and the
        // same pointer is returned either way.
        CXmlMgr_Destroy(b);
        if ((flags & 1U) != 0U)
        {
            delete(b);
        }

        return b;
    }


    internal static unsafe CXmlMgr* CGeneralXmlMgr_GetCurMgr(CGeneralXmlMgr* b)
    {
        return *(CXmlMgr**)((byte*)b + 28);
    }


    internal static unsafe CXmlMgr* CGeneralXmlMgr_VarCurMgr(CGeneralXmlMgr* b, [MarshalAs(UnmanagedType.U1)] bool bGet, CXmlMgr* pobjMgr)
    {
        // This uses the same get/set pattern as the other Var methods: it stores when bGet is
        // false and returns the current value in both modes.
        if (!bGet)
        {
            *(CXmlMgr**)((byte*)b + 28) = pobjMgr;
        }

        return *(CXmlMgr**)((byte*)b + 28);
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CGeneralXmlMgr_SetCurMgr(CGeneralXmlMgr* b, int nType)
    {
        // An out-of-range type returns false and leaves the current manager unchanged.
        if (nType < 0 || nType >= *(int*)((byte*)b + 12))
        {
            return false;
        }

        *(CXmlMgr**)((byte*)b + 28) = CGeneralXmlMgr_GetXmlMgr(b, nType);
        return true;
    }


    internal static unsafe void CGeneralXmlMgr_ReloadAll(CGeneralXmlMgr* b)
    {
        // Each manager in index order is reloaded, up to the count read once at the start.
        int nCount = *(int*)((byte*)b + 12);
        for (int i = 0; i < nCount; i = i + 1)
        {
            CXmlMgr_ReloadXml(CGeneralXmlMgr_GetXmlMgr(b, i));
        }
    }


    internal static unsafe void RegisterGeneralXmlMgrCleanup()
    {
        _atexit_m(&CleanupGeneralXmlMgr);
    }


    internal static unsafe void RegisterIniFileCleanup()
    {
        _atexit_m(&CleanupIniFile);
    }


    internal static unsafe void CIniKeyData_Update(CIniKeyData* b)
    {
        UpdateData((ATL.CString*)b);
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CIniKeyData_GetKeySizeDef(CIniKeyData* b, CSize* pSize)
    {
        // A null output returns false. Otherwise the default size written is 0 by 0.
        if (pSize == null)
        {
            return false;
        }

        *(int*)pSize = 0;
        *(int*)((byte*)pSize + 4) = 0;
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CIniKeyData_GetKeyOriDef(CIniKeyData* b, CPoint* pPoint)
    {
        // The default origin is 0,0, with the same null handling as GetKeySizeDef.
        if (pPoint == null)
        {
            return false;
        }

        *(int*)pPoint = 0;
        *(int*)((byte*)pPoint + 4) = 0;
        return true;
    }


    internal static unsafe void RegisterIniKeyDataCleanup()
    {
        _atexit_m(&CleanupIniKeyData);
    }


    internal static unsafe int CLangInfo_GetLangCount(CLangInfo* b)
    {
        // The count is fixed at 2 whatever the object holds.
        return 2;
    }


    internal static unsafe void RegisterLangInfoCleanup()
    {
        _atexit_m(&CleanupLangInfo);
    }


    internal static unsafe void CLangMgr_Term(CLangMgr* b)
    {
        // The parameter is ignored and the global instance is used instead. It is destroyed,
        // freed, then set to null, so a second call does nothing.
        if (gobjLangMgr != null)
        {
            CLangMgr* ptr = gobjLangMgr;
            CLangMgr_Destroy(gobjLangMgr);
            delete(ptr);
            gobjLangMgr = null;
        }
    }


    internal static unsafe void* CLangMgr_DeleteThis(CLangMgr* b, uint flags)
    {
        // This has the same destroy-then-optionally-free pattern as CXmlMgr_DeleteThis, controlled
        // by bit 0 of flags.
        CLangMgr_Destroy(b);
        if ((flags & 1U) != 0U)
        {
            delete(b);
        }

        return b;
    }


    internal static unsafe CLangInfo* CLangMgr_GetCurLang(CLangMgr* b)
    {
        // The current language info sits at the very start of the manager, so the cast alone gives
        // it.
        return (CLangInfo*)b;
    }

    [return: MarshalAs(UnmanagedType.U1)] internal static unsafe bool CLangMgr_VarCreated(CLangMgr* b, [MarshalAs(UnmanagedType.U1)] bool bGet, [MarshalAs(UnmanagedType.U1)] bool bCreated)
    {
        // The created flag is the byte at offset 36. Setting stores bCreated, and both modes
        // return the stored byte.
        if (!bGet)
        {
            *(bool*)((byte*)b + 36) = bCreated;
        }

        return *((byte*)b + 36) != 0;
    }
}
