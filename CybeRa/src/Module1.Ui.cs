using System.Runtime.InteropServices;

// Window and drawing members: the bitmap and hover buttons, the buffer image, the message maps,
// vertical alignment of a control, and the display name and scale of a CDisplayInfo.
internal unsafe partial class Module1 {
    [DllImport("user32.dll", ExactSpelling = true)]
    private static extern HWND__* CreateWindowExW(uint dwExStyle, char* lpClassName, char* lpWindowName, uint dwStyle, int X, int Y, int nWidth, int nHeight, HWND__* hWndParent, HMENU__* hMenu, HINSTANCE__* hInstance, void* lpParam);

    [DllImport("user32.dll", ExactSpelling = true)]
    private static extern int MapWindowPoints(HWND__* hWndFrom, HWND__* hWndTo, tagPOINT* lpPoints, uint cPoints);

    [DllImport("kernel32.dll", ExactSpelling = true)]
    private static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    [DllImport("kernel32.dll", ExactSpelling = true)]
    private static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection);

    [DllImport("shcore.dll", ExactSpelling = true)]
    private static extern int GetScaleFactorForMonitor(HMONITOR__* hMon, int* pScale);

    internal static uint CBitmapMan_CombineAlphaBK(CBitmapMan* b, bool bGet, uint clrBK) => ColorBk(b, bGet, clrBK);

    internal static CBitmap* CBitmapMan_GetBitmap(CBitmapMan* b) => BmBkGround(b);

    /// <summary>
    /// Stores the pressed flag (offset 160, after the background colour) and repaints the button.
    /// </summary>
    internal static void CBitButton_SetPressedState(CBitButton* b, int bPressed)
    {
        *(int*)((byte*)b + 160) = bPressed;
        CWnd_Invalidate((CWnd*)b, 1);
    }

    /// <summary>
    /// Frees the buffer: the memory DC at offset 4 and the bitmap kept right after it in the same
    /// block. The stored rect and the created flag stay, so a same-size request rebuilds nothing.
    /// </summary>
    internal static void CBufferImage_Release(CBufferImage* b)
    {
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)b + 32));
        CDC* dc = *(CDC**)((byte*)b + 4);
        if (dc != null)
        {
            DeleteDC((HDC__*)(nint)(*(int*)((byte*)dc + 4)));
            CGdiObject_DeleteObject((CGdiObject*)((byte*)dc + sizeof(CDC)));
            delete(dc);
            *(CDC**)((byte*)b + 4) = null;
        }
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)b + 32));
    }

    /// <summary>
    /// Replaces the buffer with a memory DC compatible with pDC holding a bitmap of pRect's size, and
    /// stores pRect at offset 16. The DC and its bitmap share one block, whose address is at offset 4.
    /// </summary>
    internal static void CBufferImage_CreateBitmap(CBufferImage* b, CDC* pDC, CRect* pRect)
    {
        CBufferImage_Release(b);
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)b + 32));
        CDC* dc = (CDC*)@new((uint)(sizeof(CDC) + sizeof(CBitmap)));
        CBitmap* bitmap = (CBitmap*)((byte*)dc + sizeof(CDC));
        CDC_CreateCompatibleDC(dc, pDC);
        CBitmap_CreateCompatibleBitmap(bitmap, pDC, CRect_Width(pRect), CRect_Height(pRect));
        CDC_SelectBitmap(dc, bitmap);
        *(CDC**)((byte*)b + 4) = dc;
        CopyRect((tagRECT*)((byte*)b + 16), (tagRECT*)pRect);
        LeaveCriticalSection((_RTL_CRITICAL_SECTION*)((byte*)b + 32));
    }

    /// <summary>
    /// Creates the tooltip control at offset 172 once (its window handle lands at 204), owned by the
    /// button, and leaves it inactive: ActivateTooltip turns it on once it has a tool.
    /// </summary>
    internal static void CHoverButton_InitToolTip(CHoverButton* b)
    {
        if (*(HWND__**)((byte*)b + 204) != null)
        {
            return;
        }

        const int CW_USEDEFAULT = unchecked((int)0x80000000);
        fixed (char* className = "tooltips_class32")
        {
            // WS_POPUP | TTS_ALWAYSTIP
            *(HWND__**)((byte*)b + 204) = CreateWindowExW(0u, className, null, 0x80000001u, CW_USEDEFAULT, CW_USEDEFAULT, CW_USEDEFAULT, CW_USEDEFAULT, (HWND__*)(nint)(*(int*)((byte*)b + 32)), null, null, null);
        }
        CToolTipCtrl_Activate((CToolTipCtrl*)((byte*)b + 172), 0);
    }

    /// <summary>
    /// Draws state nState's bitmap (the manager at 316 + 48 * nState: its bitmap combined with the
    /// background at offset 36, else its loaded bitmap at offset 32) at the button's origin, in the
    /// button size kept at offset 152.
    /// </summary>
    internal static void CHoverButton_DrawBtnImpl(CHoverButton* b, int nState, CDC* pDC)
    {
        CBitmapMan* man = CHoverButton_GetBitmapMan(b, nState);
        void* hBitmap = GetSafeHandle((CGdiObject*)BmBkGround(man));
        if (hBitmap == null)
        {
            hBitmap = BitmapHandle(man, true, null);
        }
        HDC__* hdc = pDC == null ? null : (HDC__*)(nint)(*(int*)((byte*)pDC + 4));
        if (hBitmap == null || hdc == null)
        {
            return;
        }

        HDC__* memDC = CreateCompatibleDC(hdc);
        CDC_SelectGdiObject(memDC, hBitmap);
        BitBlt(hdc, 0, 0, *(int*)((byte*)b + 152), *(int*)((byte*)b + 156), memDC, 0, 0, 0x00CC0020u);
        DeleteDC(memDC);
    }

    private static AFX_MSGMAP* s_hoverButtonMsgMap, s_bitButtonMsgMap, s_propPageExtMsgMap;

    /// <summary>
    /// Builds a message map: the base-map getter at offset 0 (the base classes are MFC's, outside this
    /// module, so it stays null) and the entry table at offset 8. Each 32-byte entry (AFX_MSGMAP_ENTRY)
    /// holds its message at offset 0 and its handler at offset 24; a zeroed entry ends the table.
    /// </summary>
    private static AFX_MSGMAP* BuildMessageMap(uint[] messages, void*[] handlers)
    {
        byte* entries = (byte*)@new((uint)(32 * (messages.Length + 1)));
        for (int i = 0; i < messages.Length; i++)
        {
            *(uint*)(entries + 32 * i) = messages[i];
            *(void**)(entries + 32 * i + 24) = handlers[i];
        }
        AFX_MSGMAP* map = (AFX_MSGMAP*)@new(16u);
        *(byte**)((byte*)map + 8) = entries;
        return map;
    }

    /// <summary>
    /// WM_ERASEBKGND, WM_MOUSEHOVER and WM_MOUSELEAVE.
    /// </summary>
    internal static AFX_MSGMAP* CHoverButton_GetThisMessageMap()
    {
        if (s_hoverButtonMsgMap == null)
        {
            s_hoverButtonMsgMap = BuildMessageMap(new uint[] { 0x0014u, 0x02A1u, 0x02A3u }, new void*[] {
                (delegate*<CHoverButton*, CDC*, int>)&CHoverButton_OnEraseBkgnd,
                (delegate*<CHoverButton*, uint, int, int>)&CHoverButton_OnMouseHover,
                (delegate*<CHoverButton*, uint, int, int>)&CHoverButton_OnMouseLeave });
        }
        return s_hoverButtonMsgMap;
    }

    /// <summary>
    /// WM_LBUTTONDOWN, WM_LBUTTONUP and WM_ERASEBKGND.
    /// </summary>
    internal static AFX_MSGMAP* CBitButton_GetThisMessageMap()
    {
        if (s_bitButtonMsgMap == null)
        {
            s_bitButtonMsgMap = BuildMessageMap(new uint[] { 0x0201u, 0x0202u, 0x0014u }, new void*[] {
                (delegate*<CBitButton*, uint, CPoint, void>)&CBitButton_OnLButtonDown,
                (delegate*<CBitButton*, uint, CPoint, void>)&CBitButton_OnLButtonUp,
                (delegate*<CBitButton*, CDC*, int>)&CBitButton_OnEraseBkgnd });
        }
        return s_bitButtonMsgMap;
    }

    /// <summary>
    /// CPropPageExt message map: the page handles no message itself.
    /// </summary>
    internal static AFX_MSGMAP* CPropPageExt_GetThisMessageMap()
    {
        if (s_propPageExtMsgMap == null)
        {
            s_propPageExtMsgMap = BuildMessageMap(new uint[0], new void*[0]);
        }
        return s_propPageExtMsgMap;
    }

    /// <summary>
    /// Centres the control vertically in pRect (parent client coordinates) and keeps its horizontal
    /// place and size. Returns 0 when there is no control.
    /// </summary>
    internal static int AlignCtrlVert(CWnd* pwndCtrl, CWnd* pwndParent, CRect* pRect)
    {
        if (pwndCtrl == null)
        {
            return 0;
        }

        CRect rc;
        GetWndWindowRect(pwndCtrl, (tagRECT*)&rc);
        MapWindowPoints(null, (HWND__*)(nint)(*(int*)((byte*)pwndParent + 32)), (tagPOINT*)&rc, 2u);
        Align(&rc, pRect, 1);
        MoveWindow(pwndCtrl, (tagRECT*)&rc, 1);
        return 1;
    }

    /// <summary>
    /// Scale percentage the system sets for the display's first monitor (offset 844), for example
    /// 150. 100 when the display has no monitor or the scale cannot be read.
    /// </summary>
    internal static int CDisplayInfo_GetMonitorScaleFactor(CDisplayInfo* b)
    {
        int scale;
        HMONITOR__* hMon = CDisplayInfo_Monitor(b, 0, true, null);
        if (hMon != null && GetScaleFactorForMonitor(hMon, &scale) == 0 && scale > 0)
        {
            return scale;
        }
        return 100;
    }

    /// <summary>
    /// Copies the device name (offset 4 of the DISPLAY_DEVICEW) into szName: at most cchMax - 1
    /// characters, always terminated.
    /// </summary>
    internal static void CDisplayInfo_CopyDeviceName(CDisplayInfo* b, _DISPLAY_DEVICEW* pDevice, char* szName, int cchMax)
    {
        char* name = (char*)((byte*)pDevice + 4);
        int i = 0;
        while (i < cchMax - 1 && i < 32 && name[i] != '\0')
        {
            szName[i] = name[i];
            i++;
        }
        szName[i] = '\0';
    }
}
