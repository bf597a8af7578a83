// The managers' native members: CDevice's settings, CDevDataObj, CDisplayDevMgr and CDisplayInfo, the tablet
// library (CLibInfo), CMonitorMgr, the MFC window calls they use, and CSysDevMan's device list.
unsafe partial class Module1
{
    /// <summary>
    /// Combined getter and setter. With bGet false the value is written first, and in both modes
    /// the int at the settings block (offset 6908) plus 1044 is read back, so a set returns what it
    /// just stored. The HandOrientation and Style members below follow the same pattern at offsets
    /// 1076 through 1088.
    /// </summary>
    internal static uint CDevice_ModuleCPB(CDevice* b, bool bGet, uint ModuleCPB)
    {
        if (!bGet) {
            *(int*)((byte*)b + 6908 + 1044) = (int)ModuleCPB;
        }
        return (uint)(*(int*)((byte*)b + 6908 + 1044));
    }

    /// <summary>
    /// The uint is stored through an int cast, so values above int.MaxValue come back bit for bit
    /// unchanged.
    /// </summary>
    internal static uint CDevice_HandOrientation(CDevice* b, bool bGet, uint dwHandOrientation)
    {
        if (!bGet) {
            *(int*)((byte*)b + 6908 + 1076) = (int)dwHandOrientation;
        }
        return (uint)(*(int*)((byte*)b + 6908 + 1076));
    }

    /// <summary>
    /// Style1, Style2 and Style3 sit at 1080, 1084 and 1088, so the three style words are
    /// consecutive ints.
    /// </summary>
    internal static uint CDevice_Style1(CDevice* b, bool bGet, uint dwStyle)
    {
        if (!bGet) {
            *(int*)((byte*)b + 6908 + 1080) = (int)dwStyle;
        }
        return (uint)(*(int*)((byte*)b + 6908 + 1080));
    }

    /// <summary>
    /// Routes through the shared tablet library object and does not read the device pointer. Unlike
    /// CDevice_SetMode, it makes no loaded check here.
    /// </summary>
    internal static void CDevice_EnableCursor(CDevice* b, bool bEnabled)
    {
        CLibInfo_TabletEnableCursor(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), bEnabled);
    }

    /// <summary>
    /// The count comes from an enum constant, so it is the same for every device; b is not read.
    /// </summary>
    internal static int CDevice_GetPenButtonCount(CDevice* b)
    {
        return (int)CybeRa.WIN8THW_PEN_BTN_COUNT.PEN_BTN_COUNT;
    }

    internal static void CDevice_SetMode(CDevice* b, int nType)
    {
        // The mode is sent only when the library is loaded; otherwise the call does nothing.
        if (CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            CLibInfo_TabletSetMode(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), nType);
        }
    }

    internal static uint CDevice_Style2(CDevice* b, bool bGet, uint dwStyle)
    {
        if (!bGet) {
            *(int*)((byte*)b + 6908 + 1084) = (int)dwStyle;
        }
        return (uint)(*(int*)((byte*)b + 6908 + 1084));
    }

    internal static uint CDevice_Style3(CDevice* b, bool bGet, uint dwStyle)
    {
        if (!bGet) {
            *(int*)((byte*)b + 6908 + 1088) = (int)dwStyle;
        }
        return (uint)(*(int*)((byte*)b + 6908 + 1088));
    }

    internal static bool CDevice_IsProDevice(CDevice* b)
    {
        // Tests bit 7 (mask 0x80) of the single byte at offset 67.
        return (*((byte*)b + 67) & 0x80) != 0;
    }

    internal static int CDevice_GetHwInfoV3(CDevice* b, tagHAREWAREINFOEXV3* lpHwInfoExV3)
    {
        // Without a loaded library the hardware info buffer is left untouched and 0 is returned.
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }

        // The tablet handle passed to the driver is the device's first 4-byte field, sign-extended
        // to a pointer through nint.
        return CLibInfo_TabletGetHwInfoV3(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), (void*)(nint)(*(int*)b), lpHwInfoExV3);
    }

    internal static int CopyString30(WideChars30* _Dest, char* _Source)
    {
        // 0x1E gives a destination capacity of 30 wide characters, terminator included. The result
        // is the wcscpy_s error code, which is 0 on success.
        return wcscpy_s((char*)_Dest, 0x1Eu, _Source);
    }

    internal static void RegisterDeviceCleanup()
    {
        // Registers CleanupDevice with _atexit_m so it runs at exit. The other Register...Cleanup
        // methods in this file do the same for their own cleanup routines.
        _atexit_m(&CleanupDevice);
    }
    internal static bool CDevPropInfo_IsDword(CDevPropInfo* b)
    {
        // The type field sits at offset 12 of a 24-byte property entry. Type 4 marks a DWORD
        // value, which is stored at offset 16, where CDevDataObj_GetDword reads it.
        return (*(int*)((byte*)b + 12) == 4);
    }

    internal static bool CDevDataObj_IsValidIndex(CDevDataObj* b, int nIdx)
    {
        // The unsigned cast turns any negative index into a large number, so one compare rejects
        // both negatives and indexes of 40 (0x28) or more.
        return (uint)nIdx < 0x28u;
    }

    internal static int CDevDataObj_GetCount(CDevDataObj* b)
    {
        // A fixed capacity that matches the 40-entry bound in CDevDataObj_IsValidIndex.
        return 40;
    }

    /// <summary>
    /// No range check is made here; callers should test the index with CDevDataObj_IsValidIndex first.
    /// </summary>
    internal static CDevPropInfo* CDevDataObj_GetAt(CDevDataObj* b, int nIdx)
    {
        // Entries are 24 bytes apart from the start of the object, so index 3 lands at byte 72.
        return (CDevPropInfo*)((nint)nIdx * 24 + (nint)b);
    }

    internal static bool CDevDataObj_GetDword(CDevDataObj* b, int nIdx, uint* pdwVal)
    {
        // Each of the three checks returns false and leaves *pdwVal unchanged. Only an in-range,
        // DWORD-typed entry writes the output.
        if ((uint)nIdx >= 0x28u)
            return false;
        if (pdwVal == null)
            return false;
        CDevPropInfo* info = (CDevPropInfo*)((nint)nIdx * 24 + (nint)b);
        if (*(int*)((byte*)info + 12) != 4)
            return false;
        *(int*)pdwVal = *(int*)((byte*)info + 16);
        return true;
    }
    internal static void RegisterDevDataObjCleanup()
    {
        _atexit_m(&CleanupDevDataObj);
    }

    /// <summary>
    /// Frees every slot by calling the setter with a null pointer. The slot table is static, so
    /// this clears the entries for every manager, not only b.
    /// </summary>
    internal static void CDisplayDevMgr_Destruct(CDisplayDevMgr* b)
    {
        int i = 0;
        do
        {
            CDisplayDevMgr_DisplayInfo(b, i, false, null);
            i = i + 1;
        }
        while (i < 16);
    }

    /// <summary>
    /// Slot table of 16 display-info pointers (s_pDisplayInfo). Storing into a slot
    /// destroys and frees whatever the slot held before, so passing null clears the slot and
    /// storing the same pointer again frees it. An index outside 0..15 returns null without
    /// storing.
    /// </summary>
    internal static CDisplayInfo* CDisplayDevMgr_DisplayInfo(CDisplayDevMgr* b, int nIdx, bool bGet, CDisplayInfo* pobjInfo)
    {
        // The unsigned compare rejects negatives and indexes above 15 in one test. b is never
        // read, because s_pDisplayInfo is static and shared.
        if ((uint)nIdx <= 0xFu)
        {
            if (!bGet)
            {
                CDisplayInfo* oldInfo = s_pDisplayInfo[nIdx];
                if (oldInfo != null)
                {
                    CDisplayInfo_Destruct(oldInfo);
                    delete(oldInfo);
                }
                // Once the old entry has been freed, the new pointer, which may be null, takes the
                // slot.
                s_pDisplayInfo[nIdx] = pobjInfo;
            }
            return s_pDisplayInfo[nIdx];
        }
        return null;
    }

    /// <summary>
    /// Destruction always runs, and bit 0 of flags decides whether the memory is also freed. b is
    /// returned either way.
    /// </summary>
    internal static void* CDisplayInfo_Delete(CDisplayInfo* b, uint flags)
    {
        CDisplayInfo_Destruct(b);
        if ((flags & 1) != 0)
            delete(b);
        return b;
    }

    internal static int CDisplayDevMgr_SearchOption(CDisplayDevMgr* b, bool bGet, int nSearchOption)
    {
        // The search option is an int at offset 64. A set stores the value without validating it,
        // so check it with CDisplayDevMgr_IsValidSearchOption first.
        if (!bGet)
        {
            *(int*)&((byte*)b)[64] = nSearchOption;
        }
        return *(int*)&((byte*)b)[64];
    }

    /// <summary>
    /// Works exactly like CDisplayDevMgr_Destruct: all 16 shared slots are freed and set to null.
    /// </summary>
    internal static void CDisplayDevMgr_RemoveAll(CDisplayDevMgr* b)
    {
        int i = 0;
        do
        {
            CDisplayDevMgr_DisplayInfo(b, i, false, null);
            i = i + 1;
        }
        while (i < 16);
    }

    internal static int CDisplayDevMgr_GetMaxCount(CDisplayDevMgr* b)
    {
        return 16;
    }

    internal static int CDisplayDevMgr_GetCount(CDisplayDevMgr* b)
    {
        int i;
        int count = 0;
        i = 0;
        // Counts filled slots from index 0 up to the first empty one, stopping at 16. With slots 0
        // and 1 filled, slot 2 empty and slot 3 filled, the count is 2 and slot 3 is not counted.
        while (CDisplayDevMgr_DisplayInfo(b, i, true, null) != null)
        {
            count = count + 1;
            i = i + 1;
            if (i >= 16)
                break;
        }
        return count;
    }

    internal static CDisplayInfo* CDisplayDevMgr_GetAt(CDisplayDevMgr* b, int nIdx)
    {
        return CDisplayDevMgr_DisplayInfo(b, nIdx, true, null);
    }

    /// <summary>
    /// Validity is judged against the contiguous count from CDisplayDevMgr_GetCount, not the 16-slot capacity.
    /// </summary>
    internal static bool CDisplayDevMgr_IsValidIndex(CDisplayDevMgr* b, int nIdx)
    {
        // In the gap example, index 3 is reported invalid even though CDisplayDevMgr_GetAt(3)
        // returns an entry.
        int count = CDisplayDevMgr_GetCount(b);
        return nIdx >= 0 && nIdx < count;
    }

    /// <summary>
    /// Resets the search option to 4, which CDisplayDevMgr_IsSearchOptionSet treats as "not set", and then frees all 16 slots.
    /// </summary>
    internal static void CDisplayDevMgr_Reset(CDisplayDevMgr* b)
    {
        *(int*)&((byte*)b)[64] = 4;
        int i = 0;
        do
        {
            CDisplayDevMgr_DisplayInfo(b, i, false, null);
            i = i + 1;
        }
        while (i < 16);
    }

    internal static bool CDisplayDevMgr_IsSearchOptionSet(CDisplayDevMgr* b)
    {
        // 4 serves as the unset marker because it lies outside the valid range 0..3.
        return *(int*)&((byte*)b)[64] != 4;
    }

    internal static int CDisplayDevMgr_GetSearchOption(CDisplayDevMgr* b)
    {
        return *(int*)&((byte*)b)[64];
    }

    internal static bool CDisplayDevMgr_IsValidSearchOption(CDisplayDevMgr* b, int nSearchOption)
    {
        // The unsigned cast rejects negatives in the same test as values above 3.
        return (uint)nSearchOption <= 3;
    }

    /// <summary>
    /// Search options 0..3 (see CDisplayDevMgr_IsValidSearchOption). 0 matches any entry. 1 requires property 0. 2 requires
    /// property 0 without property 1. 3 excludes property 1. Any other option and a null info both
    /// yield false.
    /// </summary>
    internal static bool CDisplayDevMgr_MatchesSearchOption(CDisplayDevMgr* b, CDisplayInfo* pInfo, int nSearchOption)
    {
        bool matches = false;

        if (pInfo == null)
        {
            return false;
        }

        // The properties tested are bits of the DISPLAY_DEVICEW StateFlags field; see
        // CDisplayInfo_HasProperty for which bit each number selects.
        switch (nSearchOption)
        {
            case 0:
                {
                    matches = true;
                }
                break;

            case 1:
                {
                    matches = CDisplayInfo_HasProperty(pInfo, 0);
                }
                break;

            case 2:
                {
                    if (CDisplayInfo_HasProperty(pInfo, 0) && !CDisplayInfo_HasProperty(pInfo, 1))
                    {
                        matches = true;
                    }
                }
                break;

            case 3:
                {
                    matches = !CDisplayInfo_HasProperty(pInfo, 1);
                }
                break;
        }

        return matches;
    }

    /// <summary>
    /// Returns the first entry, in slot order, that has property 2 (see CDisplayInfo_IsPrimary), or null if none does
    /// or the table is empty.
    /// </summary>
    internal static CDisplayInfo* CDisplayDevMgr_GetPrimary(CDisplayDevMgr* b)
    {
        int i;
        CDisplayInfo* info;
        int count;
        CDisplayInfo* found = null;

        count = CDisplayDevMgr_GetCount(b);
        i = 0;

        // Only the contiguous run counted by CDisplayDevMgr_GetCount is searched, so an entry
        // after an empty slot is never returned.
        if (0 < count)
        {
            do
            {
                info = CDisplayDevMgr_DisplayInfo(b, i, true, null);
                if (info != null && CDisplayInfo_HasProperty(info, 2))
                {
                    found = info;
                    break;
                }
                i = i + 1;
            }
            while (i < count);
        }

        return found;
    }
    internal static void RegisterDisplayDevMgrCleanup()
    {
        _atexit_m(&CleanupDisplayDevMgr);
    }

    /// <summary>
    /// The handle holds a single pointer, which starts out null.
    /// </summary>
    internal static CMonitorHandle* CMonitorHandle_Construct(CMonitorHandle* b)
    {
        *(void**)b = null;
        return b;
    }

    internal static void CMonitorHandle_Clear(CMonitorHandle* b)
    {
        *(void**)b = null;
    }

    /// <summary>
    /// Copies the stored pointer and returns b, so assignments can be chained.
    /// </summary>
    internal static CMonitorHandle* CMonitorHandle_operatorEqual(CMonitorHandle* b, CMonitorHandle* info)
    {
        *(void**)b = *(void**)info;
        return b;
    }

    /// <summary>
    /// Clears the 32 monitor handle slots at offset 844, which sit 8 bytes apart. The count runs
    /// from 31 down to 0, which gives 32 passes, the same as CDisplayInfo_RemoveAllMonitors.
    /// </summary>
    internal static CDisplayInfo* CDisplayInfo_Construct(CDisplayInfo* b)
    {
        int remaining;
        int* handle;

        // The handle slots lie beyond the 840-byte DISPLAY_DEVICEW structure held at offset 0.
        handle = (int*)&((byte*)b)[844];
        remaining = 31;
        do
        {
            *(void**)handle = null;
            handle = (int*)&((byte*)handle)[8];

            --remaining;
        }
        while (remaining >= 0);
        // The display-device part is reset after the handle slots have been cleared.
        CDisplayInfo_ClearDisplayDevice(b);
        return b;
    }

    internal static void CDisplayInfo_Destruct(CDisplayInfo* b)
    {
    }

    internal static _DISPLAY_DEVICEW* CDisplayInfo_GetDisplayDevice(CDisplayInfo* b)
    {
        // The object begins with a DISPLAY_DEVICEW, so the same pointer serves as both.
        return (_DISPLAY_DEVICEW*)b;
    }

    internal static bool CDisplayInfo_HasProperty(CDisplayInfo* b, int nProp)
    {
        bool isSet = false;

        // Offset 324 of a DISPLAY_DEVICEW is StateFlags. Property 0 tests 0x1 (attached to
        // desktop), 1 tests 0x8 (mirroring driver), 2 tests 0x4 (primary device), 3 tests 0x20
        // (removable) and 4 tests 0x10 (VGA compatible). Any other number returns false.
        switch (nProp)
        {
            case 0:
                {
                    isSet = (*((byte*)b + 324) & 1) != 0;
                }
                break;

            case 1:
                {
                    isSet = (*(uint*)((byte*)b + 324) >> 3 & 1) != 0;
                }
                break;

            case 2:
                {
                    isSet = (*(uint*)((byte*)b + 324) >> 2 & 1) != 0;
                }
                break;

            case 3:
                {
                    isSet = (*(uint*)((byte*)b + 324) >> 5 & 1) != 0;
                }
                break;

            case 4:
                {
                    isSet = (*(uint*)((byte*)b + 324) >> 4 & 1) != 0;
                }
                break;
        }

        return isSet;
    }

    internal static void CDisplayInfo_Reset(CDisplayInfo* b)
    {
        // Calls only CDisplayInfo_ClearDisplayDevice; the handle-clearing loop that construction
        // runs is not repeated here.
        CDisplayInfo_ClearDisplayDevice(b);
    }

    /// <summary>
    /// Appends at the current count from CDisplayInfo_GetMonitorCount with no check against the 32-slot capacity. A full
    /// list, with count 32, writes past the last slot.
    /// </summary>
    internal static int CDisplayInfo_AddMonitor(CDisplayInfo* b, HMONITOR__* hMon)
    {

        // Example: with handles in slots 0 and 1 and slot 2 null, the count is 2, so hMon is
        // written at byte 844 + 16.
        int index = CDisplayInfo_GetMonitorCount(b);
        *(HMONITOR__**)((nint)index * 8 + (nint)b + 844) = hMon;
        return index;
    }

    internal static void CDisplayInfo_RemoveAllMonitors(CDisplayInfo* b)
    {
        uint remaining;
        int* handle;

        // Walks the same 32 slots, 8 bytes apart, as construction does, counting down from 32.
        handle = (int*)&((byte*)b)[844];
        remaining = 0x20u;
        do
        {
            *handle = 0;
            handle = (int*)&((byte*)handle)[8];

            --remaining;
        }
        while (remaining > 0);
    }

    internal static int CDisplayInfo_GetMaxMonitorCount(CDisplayInfo* b)
    {
        return 32;
    }

    /// <summary>
    /// The index is used as given; it is not checked against the 32 slots reported by CDisplayInfo_GetMaxMonitorCount.
    /// </summary>
    internal static HMONITOR__* CDisplayInfo_Monitor(CDisplayInfo* b, int nIdx, bool bGet, HMONITOR__* hMon)
    {
        if (!bGet)
        {
            *(HMONITOR__**)((byte*)b + 844 + 8 * (nint)nIdx) = hMon;
        }
        return *(HMONITOR__**)((byte*)b + 844 + 8 * (nint)nIdx);
    }

    /// <summary>
    /// Counts handles up to the first null, capped at 32. That count is also the next free index
    /// used by CDisplayInfo_AddMonitor.
    /// </summary>
    internal static int CDisplayInfo_GetMonitorCount(CDisplayInfo* b)
    {
        int index;
        void** handle;
        int count = 0;

        index = 0;
        handle = (void**)((byte*)b + 844);
        while (*handle != null)
        {
            count = count + 1;

            index = index + 1;
            handle = (void**)((byte*)handle + 8);
            if (index >= 32)
                break;
        }
        return count;
    }

    /// <summary>
    /// Prefers the value from CDisplayInfo_GetMonitorScaleFactor and uses the DPI-derived scale only when CDisplayInfo_GetMonitorScaleFactor reports exactly 100.
    /// </summary>
    internal static int CDisplayInfo_GetScale(CDisplayInfo* b)
    {
        int scale = CDisplayInfo_GetMonitorScaleFactor(b);
        return scale != 100 ? scale : CDisplayInfo_GetDpiScale(b);
    }

    internal static bool CDisplayInfo_IsPrimary(CDisplayInfo* b)
    {
        return CDisplayInfo_HasProperty(b, 2);
    }

    /// <summary>
    /// Snaps a scale percentage to a multiple of 25, starting from 100 and stepping upward. An
    /// input within 12 of any step it passes (for example 112, which is within 12 of 100) returns
    /// 100, not the nearest step. An exact step such as 150 returns itself. Inputs up to 100
    /// return 100 without stepping, since no step lies within 12 of an input below 88.
    /// </summary>
    internal static int CDisplayInfo_SnapScale(CDisplayInfo* b, int nInputPercent)
    {
        int step, offset;
        int result = 100;

        if (nInputPercent > 100)
        {
            step = 100;
            offset = -100;
            do
            {
                // Example with 137: the first pass tests |137 - 100| = 37. The next tests |137 -
                // 125| = 12, which is below 13, so 100 is returned rather than 125. Every integer
                // above 100 lies within 12 of some step or equals one, so the loop always ends.
                if (System.Math.Abs(offset + nInputPercent) < 13)
                {
                    return 100;
                }
                offset = offset - 25;
                step = step + 25;
                result = step;
            } while (nInputPercent != step);
        }

        return result;
    }

    internal static int CDisplayInfo_GetEffectiveScale(CDisplayInfo* b)
    {
        int scale;

        // Gives the same result as CDisplayInfo_GetScale: a monitor scale factor of 100 triggers
        // the DPI fallback, and any other value is returned directly.
        scale = CDisplayInfo_GetMonitorScaleFactor(b);
        if (scale != 100)
        {
            return scale;
        }

        return CDisplayInfo_GetDpiScale(b);
    }

    internal static int CDisplayInfo_GetDpiScale(CDisplayInfo* b)
    {
        HDC__* dc;
        int dpi;
        // Stays at 100 when no device context can be created.
        int percent = 100;
        if ((nint)b + 328 != 0)
        {
            // Opens a device context on the adapter named at offset 4, which is the DeviceName
            // field of the DISPLAY_DEVICEW.
            dc = CreateDCW((char*)((byte*)b + 4), null, null, null);
            if (dc != null)
            {
                // Index 88 is LOGPIXELSX, the horizontal pixels per logical inch. The DC is
                // deleted before the value is used.
                dpi = GetDeviceCaps(dc, 88);
                DeleteDC(dc);
                // 96 DPI counts as 100 percent, so 120 gives 125 and 144 gives 150. Integer
                // division truncates, so 110 gives 114.
                percent = dpi * 100 / 96;
            }
        }
        return percent;
    }

    internal static void CDisplayInfo_DoNothing(CDisplayInfo* b)
    {
    }

    internal static int CDisplayInfo_GetThree(CDisplayInfo* b)
    {
        return 3;
    }

    internal static int CDisplayInfo_GetName(CDisplayInfo* b, char* szName)
    {
        char* end;

        // Copies the adapter name into szName with a limit of 128 characters.
        CDisplayInfo_CopyDeviceName(b, (_DISPLAY_DEVICEW*)b, szName, 128);
        end = szName;
        // An empty name gives 0. Otherwise the end pointer walks 2 bytes at a time to the
        // terminator, and the byte distance is halved to give a character count.
        if (*(short*)szName != 0)
        {
            do
            {
                end = (char*)((nint)end + 2);
            } while (*(short*)end != 0);
        }
        return (int)(((nint)end - (nint)szName) >> 1);
    }

    internal static bool CStringEquals(ATL.CString* str1, ATL.CString* str2)
    {
        // Returns true only when CString_Compare reports 0 against the second string's text.
        return (CString_Compare(str1, CSimpleString_GetString((ATL.CSimpleString*)str2)) == 0);
    }

    internal static void RegisterDisplayInfoCleanup()
    {
        _atexit_m(&CleanupDisplayInfo);
    }

    /// <summary>
    /// Maps a zero result from CWinTabLibMan_LoadLibrary to 1 and any other result to 0.
    /// </summary>
    internal static int InitTabletApiEx()
    {
        return CWinTabLibMan_LoadLibrary(CWinTabLibMan_GetInstance()) == 0 ? 1 : 0;
    }

    internal static int FreeTabletApiEx()
    {
        // Always returns 0 after releasing the shared library manager.
        CWinTabLibMan_ReleaseInstance(CWinTabLibMan_GetInstance());
        return 0;
    }
    internal static int GetSliderDefaultItemCount()
    {
        return 12;
    }
    internal static void RegisterTabletApiExCleanup()
    {
        _atexit_m(&CleanupTabletApiEx);
    }

    internal static void CLibInfo_Destruct(CLibInfo* b)
    {
        // Destroying a library object unloads the library it holds.
        CLibInfo_UnloadLibrary(b);
    }

    internal static bool CLibInfo_IsLoaded(CLibInfo* b)
    {
        // The 26 function slots occupy the start of the object. The pointer just past them, slot
        // 26, is the field tested for a loaded library, and every tablet call in this file checks
        // it first.
        return *(void**)((byte*)b + 26 * sizeof(void*)) != null;
    }

    internal static void* CLibInfo_GetFunctionPointer(CLibInfo* b, int nIdx)
    {
        // Out-of-range indexes give null, and so does an in-range slot whose pointer is null, so a
        // null result does not tell the two cases apart.
        return (uint)nIdx >= 0x1Au ? null : *(void**)((nint)nIdx * sizeof(void*) + (nint)b);
    }

    internal static bool CLibInfo_IsValidIndex(CLibInfo* b, int nIdx)
    {
        return (uint)nIdx < 0x1Au;
    }

    /// <summary>
    /// A slot counts as present only when the index is within 0..25 and its function pointer is
    /// non-null. Pointers are sizeof(void*) bytes apart.
    /// </summary>
    internal static bool CLibInfo_HasFunction(CLibInfo* b, int nIdx)
    {
        if ((uint)nIdx >= 0x1Au)
            return false;
        return *(void**)((nint)nIdx * sizeof(void*) + (nint)b) != null;
    }

    internal static int CLibInfo_CheckRequiredFunctions(CLibInfo* b)
    {
        // Slots 0 through 5 must all be present. The first missing slot makes the method return 2;
        // if all are present it returns 0.
        if (!CLibInfo_HasFunction(b, 0))
            return 2;
        if (!CLibInfo_HasFunction(b, 1))
            return 2;

        if (!CLibInfo_HasFunction(b, 2))
            return 2;

        if (!CLibInfo_HasFunction(b, 3))
            return 2;

        if (!CLibInfo_HasFunction(b, 4))
            return 2;

        return CLibInfo_HasFunction(b, 5) ? 0 : 2;
    }

    /// <summary>
    /// Slots 12 through 16 must all be present before CLibInfo_TabletIsPresent is called. Otherwise it returns 0 without
    /// calling the driver.
    /// </summary>
    internal static int CLibInfo_CheckTabletPresent(CLibInfo* b, void* hTablet)
    {
        int index;

        index = 12;
        do
        {
            if (!CLibInfo_HasFunction(b, index))
            {
                return 0;
            }
            index = index + 1;
        } while (index <= 16);

        return CLibInfo_TabletIsPresent(b, hTablet) != 0 ? 1 : 0;
    }

    internal static void RegisterLibInfoCleanup()
    {
        _atexit_m(&CleanupLibInfo);
    }

    internal static MONITORLIST* CMonitorMgr_GetMonitorList(CMonitorMgr* b)
    {
        // The monitor list sits at offset 0 of the manager.
        return (MONITORLIST*)b;
    }

    /// <summary>
    /// Callback for monitor enumeration. The list starts with an int count, and its entries are 104
    /// bytes each from byte 20. Each call sets the next entry's size field to 104, the size of
    /// MONITORINFOEXW, hands the entry to GetMonitorInfoUC and bumps the count. With a count of 2
    /// the entry goes at 20 + 208 = 228.
    /// </summary>
    internal static int MonitorEnumProc(HMONITOR__* hMonitor, HDC__* hdc, tagRECT* lprc, MONITORLIST* pMonList)
    {
        *(int*)((nint)pMonList + (nint)(*(int*)pMonList) * 104 + 20) = 104;
        int count = *(int*)pMonList;
        MONITORLIST* entry = (MONITORLIST*)((nint)pMonList + (nint)count * 104 + 20);
        *(int*)pMonList = count + 1;
        GetMonitorInfoUC(hMonitor, (tagMONITORINFO*)entry);

        // A nonzero return tells the enumerator to continue with the next monitor.
        return 1;
    }

    internal static int CopyFile(char* lpExistingFileName, char* lpNewFileName, int bFailIfExists)
    {
        return CopyFileW(lpExistingFileName, lpNewFileName, bFailIfExists);
    }

    internal static int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }
    internal static int CStringList_GetCount(CStringList* b)
    {
        // Reads the list's element count at offset 12. CSysDevMan reads its device count the same
        // way, at 20436 + 12.
        return *(int*)((byte*)b + 12);
    }

    internal static ATL.CString* CStringList_GetAt(CStringList* b, __POSITION* position)
    {
        // A null position throws instead of returning. Otherwise the string sits at offset 8 of
        // the node the position points to.
        if (position == null)
            AfxThrowInvalidArgException();
        return (ATL.CString*)((byte*)position + 8);
    }

    internal static void RegisterMonitorMgrCleanup()
    {
        _atexit_m(&CleanupMonitorMgr);
    }

    internal static HWND__* CWnd_GetSafeHwnd(CWnd* b)
    {
        // The window handle is stored at offset 32. Only this accessor tolerates a null object;
        // the message helpers below dereference b directly.
        return b == null ? null : *(HWND__**)((byte*)b + 32);
    }
    internal static int CWnd_SendMessage(CWnd* b, uint message, uint wParam, int lParam)
    {
        return SendMessageW(*(HWND__**)((byte*)b + 32), message, wParam, lParam);
    }
    internal static int CWnd_SendMessageW(CWnd* b, uint message, uint wParam, int lParam)
    {
        return SendMessageW(*(HWND__**)((byte*)b + 32), message, wParam, lParam);
    }

    internal static int CWnd_PostMessage(CWnd* b, uint message, uint wParam, int lParam)
    {
        return PostMessageW(*(HWND__**)((byte*)b + 32), message, wParam, lParam);
    }

    internal static CWnd* CWnd_GetParent(CWnd* b)
    {
        return CWnd_FromHandle(GetParent(*(HWND__**)((byte*)b + 32)));
    }

    internal static CTabCtrl* CPropertySheet_GetTabControl(CPropertySheet* b)
    {
        // 0x474 is PSM_GETTABCONTROL. The returned HWND is wrapped through CWnd_FromHandle.
        return (CTabCtrl*)CWnd_FromHandle((HWND__*)SendMessageW(*(HWND__**)((byte*)b + 32), 0x474u, 0, 0));
    }

    internal static int CTabCtrl_SetItem(CTabCtrl* b, int nItem, tagTCITEMW* pTabCtrlItem)
    {
        // 0x133D is TCM_SETITEMW. The item pointer is passed as an int lParam.
        return SendMessageW(*(HWND__**)((byte*)b + 32), 0x133Du, (uint)nItem, (int)pTabCtrlItem);
    }
    internal static byte CDevice_GetPenBtnFunc(CDevice* b, int nIdx)
    {
        // Button settings are single bytes starting at offset 84, and nIdx is not range-checked.
        return ((byte*)b)[nIdx + 84];
    }
    internal static CCalibrationObj* CSysDevMan_GetCalibrationObj(CSysDevMan* b)
    {
        // These sub-objects are embedded at fixed offsets in the manager, so the accessors return
        // interior pointers that own no separate memory.
        return (CCalibrationObj*)((byte*)b + 72);
    }

    internal static CPtrList* CSysDevMan_GetListDeviceEvent(CSysDevMan* b)
    {
        return (CPtrList*)((byte*)b + 728);
    }

    internal static CMonitorMgr* CSysDevMan_GetMonitorMgr(CSysDevMan* b)
    {
        return (CMonitorMgr*)((byte*)b + 880);
    }

    internal static CDirFileMgr* CSysDevMan_GetDirFileMgr(CSysDevMan* b)
    {
        return (CDirFileMgr*)((byte*)b + 776);
    }

    internal static bool CSysDevMan_IsValidDeviceIndex(CSysDevMan* b, int nIdx)
    {
        // Offset 20448 is the count field of the device list at 20436.
        return nIdx >= 0 && nIdx < *(int*)((byte*)b + 20448);
    }

    /// <summary>
    /// Creates the shared 20484-byte instance on first use. The memory is freed if the constructor
    /// throws, because constructed is then still false, and s_pSysDevMan stays null so that a later call
    /// retries.
    /// </summary>
    internal static CSysDevMan* CSysDevMan_GetInstance()
    {
        if (s_pSysDevMan == null)
        {
            CSysDevMan* memory = (CSysDevMan*)@new(20484u);
            bool constructed = false;
            CSysDevMan* instance;

            try
            {
                if (memory != null)
                {
                    instance = CSysDevMan_Construct(memory);
                }
                else
                {
                    instance = null;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                    delete(memory);
            }
            s_pSysDevMan = instance;
        }

        return s_pSysDevMan;
    }

    /// <summary>
    /// The parameter is ignored. This always tears down the shared instance and clears s_pSysDevMan, so CSysDevMan_GetInstance
    /// will build a new one afterwards.
    /// </summary>
    internal static void CSysDevMan_FreeInstance(CSysDevMan* b)
    {
        CSysDevMan* instance;

        if (s_pSysDevMan != null)
        {
            instance = s_pSysDevMan;
            CSysDevMan_Destruct(s_pSysDevMan);
            delete(instance);
            s_pSysDevMan = null;
        }
    }

    internal static void* CSysDevMan_Delete(CSysDevMan* b, uint flags)
    {
        CSysDevMan_Destruct(b);
        if ((flags & 1) != 0)
            delete(b);
        return b;
    }

    internal static int CSysDevMan_GetDeviceCount(CSysDevMan* b)
    {
        return *(int*)((byte*)b + 20448);
    }

    internal static CDevice* CSysDevMan_GetDeviceAt(CSysDevMan* b, int nIdx)
    {
        CPtrList.CNode* node;

        // Out-of-range indexes return null, while an in-range index that the list cannot find
        // throws.
        if (nIdx < 0 || nIdx >= *(int*)((byte*)b + 20448))
        {
            return null;
        }
        node = CPtrList_FindIndex((CPtrList*)((nint)b + 0x4FD4), nIdx);
        if (node == null)
            AfxThrowInvalidArgException();
        return (CDevice*)node->data;
    }

    /// <summary>
    /// The cached enabled flag at 20468 is also written by CSysDevMan_LoadEnabledPrimary and
    /// compared in CSysDevMan_IsEnabledPrimaryChanged.
    /// </summary>
    internal static int CSysDevMan_Enabled(CSysDevMan* b, bool bGet, int bEnabled)
    {
        if (!bGet)
        {
            *(int*)&((byte*)b)[20468] = bEnabled;
        }
        return *(int*)&((byte*)b)[20468];
    }

    internal static void CSysDevMan_AddDevice(CSysDevMan* b, CDevice* pDevice)
    {
        // The list stores only the pointer. Devices added here are destroyed by
        // CSysDevMan_DeleteAllDevices, not by the removal methods.
        CPtrList_AddTail((CPtrList*)((nint)b + 20436), pDevice);
    }

    internal static void CSysDevMan_Clear(CSysDevMan* b)
    {
        CSysDevMan_ReleaseAll(b);
    }

    /// <summary>
    /// Removes the first node holding pDev without destroying the device, so the caller then owns
    /// it. A null or absent device does nothing; CSysDevMan_RemoveDevice behaves the same way.
    /// </summary>
    internal static void CSysDevMan_DetachDevice(CSysDevMan* b, CDevice* pDev)
    {
        if (pDev != null)
        {
            __POSITION* position;
            var list = (CPtrList*)((nint)b + 20436);
            position = CPtrList_Find(list, pDev, null);
            if (position != null)
            {
                CPtrList_RemoveAt(list, position);
            }
        }
    }

    /// <summary>
    /// The primary value is held in a 4-byte slot that CSysDevMan_IsEnabledPrimaryChanged and CSysDevMan_LoadEnabledPrimary also read and write as an int.
    /// </summary>
    internal static void* CSysDevMan_Primary(CSysDevMan* b, bool bGet, void* hPrimary)
    {
        if (!bGet)
            *(void**)((byte*)b + 20472) = hPrimary;
        return *(void**)((byte*)b + 20472);
    }

    internal static int CSysDevMan_DevCount(CSysDevMan* b, bool bGet, int nDevCount)
    {
        // The device count cached at 20476 is separate from the list count at 20448.
        if (!bGet)
            *(int*)((byte*)b + 20476) = nDevCount;
        return *(int*)((byte*)b + 20476);
    }

    internal static int CSysDevMan_UpdateDevCount(CSysDevMan* b)
    {
        int count;
        CLibInfo* lib;

        // A missing library, or a zero count from the driver, leaves the cache unchanged and
        // returns 0.
        lib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
        if (!CLibInfo_IsLoaded(lib))
        {
            return 0;
        }
        count = CLibInfo_TabletGetDeviceCount(lib);
        if (count != 0)
        {
            *(int*)((byte*)b + 20476) = count;
            return count;
        }
        return 0;
    }

    internal static int CSysDevMan_IsEnabledPrimaryChanged(CSysDevMan* b)
    {
        ushort currentPrimary;
        CLibInfo* primaryLib;
        ushort currentEnabled;
        CLibInfo* enabledLib;
        int enabled = *(int*)((byte*)b + 20468);
        enabledLib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());

        if (!CLibInfo_IsLoaded(enabledLib))
        {
            currentEnabled = 0;
        }
        else
        {
            currentEnabled = CLibInfo_TabletSysRequest(enabledLib, 259, null, null);
        }

        // A differing enabled flag reports a change at once. Example: cached 1 and driver 1 gives
        // 0 without querying the primary, because the primary is compared only when the cached
        // flag is 0.
        if (enabled != currentEnabled)
        {
            return 1;
        }

        if (enabled == 0)
        {
            int primary = *(int*)((byte*)b + 20472);
            primaryLib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
            if (!CLibInfo_IsLoaded(primaryLib))
            {
                currentPrimary = 0;
            }
            else
            {
                currentPrimary = CLibInfo_TabletSysRequest(primaryLib, 261, null, null);
            }

            if (primary != currentPrimary)
            {
                return 1;
            }
        }
        return 0;
    }

    internal static int CSysDevMan_IsDevCountChanged(CSysDevMan* b)
    {
        int count;
        var lib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
        if (!CLibInfo_IsLoaded(lib))
        {
            return 0;
        }
        count = CLibInfo_TabletGetDeviceCount(lib);
        if (count == 0)
        {
            return 0;
        }
        // Compares against the count cached on the shared instance from CSysDevMan_GetInstance, not on b, so the
        // result reflects that singleton even when b is another object. A zero count from the
        // library always reports "no change".
        return *(int*)((byte*)CSysDevMan_GetInstance() + 20476) == count ? 0 : 1;
    }

    /// <summary>
    /// Returns 0 when no library is loaded, which callers cannot tell apart from a driver answer of
    /// 0.
    /// </summary>
    internal static ushort CSysDevMan_TabletSysRequest(CSysDevMan* b, uint uReq, void* pData, void* pData2)
    {
        CLibInfo* lib;

        lib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
        if (!CLibInfo_IsLoaded(lib))
        {
            return 0;
        }
        return CLibInfo_TabletSysRequest(lib, uReq, pData, pData2);
    }

    /// <summary>
    /// Refreshes the cached enabled flag (request 259) and primary (request 261) from the driver.
    /// Each falls back to 0 when the library is not loaded, the same fallback CSysDevMan_IsEnabledPrimaryChanged uses, so a call
    /// to CSysDevMan_LoadEnabledPrimary followed by CSysDevMan_IsEnabledPrimaryChanged reports no change.
    /// </summary>
    internal static void CSysDevMan_LoadEnabledPrimary(CSysDevMan* b)
    {
        ushort primary;
        ushort enabled;
        CLibInfo* enabledLib;
        CLibInfo* primaryLib;

        enabledLib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
        if (!CLibInfo_IsLoaded(enabledLib))
            enabled = 0;
        else
            enabled = CLibInfo_TabletSysRequest(enabledLib, 259, null, null);
        *(int*)((byte*)b + 20468) = enabled;
        primaryLib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
        if (!CLibInfo_IsLoaded(primaryLib))
            primary = 0;
        else
            primary = CLibInfo_TabletSysRequest(primaryLib, 261, null, null);
        *(int*)((byte*)b + 20472) = primary;
    }

    /// <summary>
    /// Pushes the cached values back to the driver. The enabled flag is sent with request 260. When
    /// it is 0 and a primary is cached, request 263 asks about that primary, and a nonzero answer
    /// stops here; otherwise request 262 sends the primary. Each request is skipped when the
    /// library is not loaded.
    /// </summary>
    internal static void CSysDevMan_ApplyEnabledPrimary(CSysDevMan* b)
    {
        // The primary is stored as an int and widened to a pointer by sign extension.
        void* primary = (void*)(nint)(*(int*)((byte*)b + 20472));
        int enabled = *(int*)((byte*)b + 20468);
        CLibInfo* lib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
        if (CLibInfo_IsLoaded(lib))
            CLibInfo_TabletSysRequest(lib, 260, (void*)enabled, null);
        if (enabled == 0 && primary != null)
        {
            CLibInfo* checkLib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
            if (CLibInfo_IsLoaded(checkLib))
            {
                ushort state = CLibInfo_TabletSysRequest(checkLib, 263, primary, null);
                if (state != 0)
                    return;
            }
            CLibInfo* setLib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
            if (CLibInfo_IsLoaded(setLib))
                CLibInfo_TabletSysRequest(setLib, 262, primary, null);
        }
    }

    internal static void CSysDevMan_RemoveDevice(CSysDevMan* b, CDevice* pDevice)
    {
        __POSITION* position;
        var list = (CPtrList*)((nint)b + 20436);

        if (pDevice != null)
        {
            position = CPtrList_Find(list, pDevice, null);
            if (position != null)
            {
                CPtrList_RemoveAt(list, position);
            }
        }
    }

    internal static CDevice* CSysDevMan_GetCurDevice(CSysDevMan* b)
    {
        // Returns the first device in the list, or null when the list is empty.
        return CSysDevMan_GetDeviceAt(b, 0);
    }

    /// <summary>
    /// Destroys and frees every device in the list but leaves the nodes in place, so the list then
    /// holds dangling pointers until CPtrList_RemoveAll empties it, as CSysDevMan_DeleteAllDevices does.
    /// </summary>
    internal static void CSysDevMan_DeleteDeviceObjects(CSysDevMan* b)
    {
        int index;
        CDevice* device;
        int count;
        CPtrList* list;
        CPtrList.CNode* node;

        list = (CPtrList*)((nint)b + 20436);
        // The count is read once before the loop, and destruction does not change it because the
        // nodes stay in place.
        count = *(int*)((byte*)b + 20448);
        index = 0;

        if (0 < count)
        {
            do
            {
                node = CPtrList_FindIndex(list, index);
                if (node == null)
                {
                    AfxThrowInvalidArgException();
                    return;
                }
                device = (CDevice*)node->data;
                if (device != null)
                {
                    // Null entries are skipped.
                    CDevice_Destruct(device);
                    delete(device);
                }
                index = index + 1;
            } while (index < count);
        }
    }

    /// <summary>
    /// Destruction always runs, and bit 0 of flags decides whether the memory is also freed.
    /// </summary>
    internal static void* CDevice_Delete(CDevice* b, uint flags)
    {
        CDevice_Destruct(b);
        if ((flags & 1) != 0)
            delete(b);
        return b;
    }

    /// <summary>
    /// The order matters: the objects are freed while the nodes still point at them, and only then
    /// are the nodes removed.
    /// </summary>
    internal static void CSysDevMan_DeleteAllDevices(CSysDevMan* b)
    {
        CSysDevMan_DeleteDeviceObjects(b);
        CPtrList_RemoveAll((CPtrList*)((nint)b + 20436));
    }

    internal static void CSysDevMan_RemoveAllDevices(CSysDevMan* b)
    {
        // Empties the list without destroying the devices.
        CPtrList_RemoveAll((CPtrList*)((nint)b + 20436));
    }

    /// <summary>
    /// Returns 0 when no library is loaded.
    /// </summary>
    internal static int CSysDevMan_TabletCommandEx(CSysDevMan* b, void* hTablet, uint uType, void* pData, void* pData2)
    {
        CLibInfo* lib;

        lib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
        if (!CLibInfo_IsLoaded(lib))
        {
            return 0;
        }
        return CLibInfo_TabletCommandEx(lib, hTablet, uType, pData, pData2);
    }

    /// <summary>
    /// Allocates 8032 bytes and constructs the device in place. If the constructor throws, the
    /// finally block frees the memory, and a null allocation returns null. The new device is not
    /// added to the list; use CSysDevMan_AddDevice for that.
    /// </summary>
    internal static CDevice* CSysDevMan_CreateDevice(CSysDevMan* b, void* hTablet, uint nID)
    {
        CDevice* device;
        var memory = (CDevice*)@new(8032u);
        bool constructed = false;
        try
        {
            if (memory != null)
            {
                device = CDevice_Construct(memory, hTablet, nID);
            }
            else
            {
                device = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
                delete(memory);
        }

        return device;
    }

    /// <summary>
    /// The work device is a static pointer shared by every manager. b is ignored, and the pointer
    /// is not owned here.
    /// </summary>
    internal static CDevice* CSysDevMan_WorkDev(CSysDevMan* b, bool bGet, CDevice* pDev)
    {
        if (!bGet)
            s_pWorkDev = pDev;
        return s_pWorkDev;
    }

    internal static CDevice* CSysDevMan_GetWorkDev(CSysDevMan* b)
    {
        return s_pWorkDev;
    }

    internal static void CSysDevMan_SetWorkDev(CSysDevMan* b, CDevice* pDev)
    {
        s_pWorkDev = pDev;
    }

    internal static MONITORLIST* CSysDevMan_GetMonitorList(CSysDevMan* b)
    {
        // Reaches the list through the monitor manager at 880, whose list starts at its own offset
        // 0.
        return CMonitorMgr_GetMonitorList((CMonitorMgr*)((nint)b + 880));
    }

    /// <summary>
    /// Passes the whole manager to CDisplayDevMgr_EnumDisplayDevices as a display manager, so the display manager (its search
    /// option at offset 64) is expected to sit at offset 0.
    /// </summary>
    internal static void CSysDevMan_RefreshMonitorsAndDisplays(CSysDevMan* b)
    {
        // Monitors are enumerated into the monitor manager (0x370 is 880) before the display
        // devices are enumerated with argument 2.
        CMonitorMgr_EnumMonitors((CMonitorMgr*)((nint)b + 0x370));
        CDisplayDevMgr_EnumDisplayDevices((CDisplayDevMgr*)b, 2);
    }
}
