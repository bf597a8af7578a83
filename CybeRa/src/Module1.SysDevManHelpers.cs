// CSysDevMan's entry points, and the helpers the pages and managers share: rectangles, paths, the library
// manager CWinTabLibMan, CPropPageExt and the bitmap managers.
using System.Runtime.InteropServices;
using System;

internal partial class Module1
{
    /// <summary>
    /// Returns 1 and leaves the working device untouched when pDev is null. Otherwise it copies
    /// pDev into the working device from CSysDevMan_GetWorkDev and returns 0.
    /// </summary>
    internal static unsafe int UpdateSysDevMan(CSysDevMan* sysDevMan, CDevice* pDev)
    {
        if (pDev == null)
        {
            return 1;
        }
        CDevice_CopyFrom(CSysDevMan_GetWorkDev(sysDevMan), pDev);
        return 0;
    }

    /// <summary>
    /// Monitors and display devices are refreshed before a device is looked up. With no device, the
    /// list at 20436 (the action-menu list) is reset. Otherwise the device is updated and copied into
    /// the working device (CSysDevMan_GetWorkDev).
    /// </summary>
    internal static unsafe void UpdateActSettings(CSysDevMan* sysDevMan)
    {
        CMonitorMgr_EnumMonitors((CMonitorMgr*)((nint)sysDevMan + 880));
        CDisplayDevMgr_EnumDisplayDevices((CDisplayDevMgr*)sysDevMan, 2);
        CSysDevMan_LoadEnabledPrimary(sysDevMan);
        // Device index 0 is fetched, or created, only after the monitor, display and
        // primary-device state above is reloaded. UpdateDevCount runs whether or not a device came
        // back.
        CDevice* device = CSysDevMan_GetOrCreateDevice(sysDevMan, 0);
        CSysDevMan_UpdateDevCount(sysDevMan);
        if (device == null)
        {
            // With no device, the device objects are deleted before the action-menu list is
            // emptied. GetCountActMenu reads that list's count, so it reports 0 afterwards.
            CSysDevMan_DeleteDeviceObjects(sysDevMan);
            CPtrList_RemoveAll((CPtrList*)((nint)sysDevMan + 20436));
        }
        else
        {
            CDevice_IsPass(device, false, true);
            CDevice_Refresh(device);
            // The copy comes after Refresh, so the working device gets the refreshed state rather
            // than the state at lookup time.
            CDevice_CopyFrom(CSysDevMan_GetWorkDev(sysDevMan), device);
        }
    }

    /// <summary>
    /// A null pActList is ignored. Every other action-list call in this group goes to the
    /// CActListManager embedded 840 bytes into the object.
    /// </summary>
    internal static unsafe void UpdateActList(CSysDevMan* sysDevMan, int nFKey, CActList* pActList)
    {
        if (pActList != null)
        {
            CActListManager_UpdateActList((CActListManager*)((nint)sysDevMan + 840), nFKey, pActList);
        }
    }

    /// <summary>
    /// The tail count is always read first. When bAll is true, the manager's full count replaces
    /// it.
    /// </summary>
    internal static unsafe int GetCountActList(CSysDevMan* sysDevMan, [MarshalAs(UnmanagedType.U1)] bool bAll)
    {
        CActListManager* manager = (CActListManager*)((nint)sysDevMan + 840);
        int count = CActListManager_GetTailCount(manager);
        if (bAll)
        {
            count = CActListManager_GetCount(manager);
        }
        return count;
    }

    internal static unsafe CActListManager* GetActListManager(CSysDevMan* sysDevMan)
    {
        return (CActListManager*)((nint)sysDevMan + 840);
    }

    /// <summary>
    /// Searches only the tail entries by key. GetActListCtrlID searches the ordinary entries
    /// instead.
    /// </summary>
    internal static unsafe CActList* GetActList(CSysDevMan* sysDevMan, int nFKey)
    {
        return CActListManager_FindTailByKey((CActListManager*)((nint)sysDevMan + 840), nFKey);
    }

    /// <summary>
    /// Forwards to RemoveTail, so only tail entries are affected. RemoveAllActList forwards to
    /// RemoveOrdinary.
    /// </summary>
    internal static unsafe void RemoveActList(CSysDevMan* sysDevMan)
    {
        CActListManager_RemoveTail((CActListManager*)((nint)sysDevMan + 840));
    }

    internal static unsafe void RemoveAllActList(CSysDevMan* sysDevMan)
    {
        CActListManager_RemoveOrdinary((CActListManager*)((nint)sysDevMan + 840));
    }

    internal static unsafe CActList* GetCursorActList(CSysDevMan* sysDevMan, [MarshalAs(UnmanagedType.U1)] bool bGet, CActList* pList)
    {
        return CActListManager_CursorActList((CActListManager*)((nint)sysDevMan + 840), bGet, pList);
    }

    /// <summary>
    /// The manager is rebuilt from the current working device, so this should follow
    /// UpdateSysDevMan or UpdateActSettings. The pen-button function manager at offset 780 is then
    /// reloaded.
    /// </summary>
    internal static unsafe void UpdateCursorActList(CSysDevMan* sysDevMan)
    {
        CActListManager_Rebuild((CActListManager*)((nint)sysDevMan + 840), CSysDevMan_GetWorkDev(sysDevMan));
        CPenBtnFunMgr_Load((CPenBtnFunMgr*)((nint)sysDevMan + 780));
    }

    internal static unsafe void ResetCursorActList(CSysDevMan* sysDevMan)
    {
        CActListManager_Reset((CActListManager*)((nint)sysDevMan + 840));
    }

    /// <summary>
    /// Looks up an ordinary entry by key. Tail entries are not searched here.
    /// </summary>
    internal static unsafe CActList* GetActListCtrlID(CSysDevMan* sysDevMan, int nFKeyID)
    {
        return CActListManager_FindOrdinaryByKey((CActListManager*)((nint)sysDevMan + 840), nFKeyID);
    }

    /// <summary>
    /// Returns whatever AnyTailKeyUsed reports for the tail entries. No counting happens here.
    /// </summary>
    internal static unsafe int GetCntActListKeysUsed(CSysDevMan* sysDevMan)
    {
        return CActListManager_AnyTailKeyUsed((CActListManager*)((nint)sysDevMan + 840));
    }

    internal static unsafe CActList* GetActListAt(CSysDevMan* sysDevMan, int nIdx)
    {
        return CActListManager_GetAt((CActListManager*)((nint)sysDevMan + 840), nIdx);
    }

    internal static unsafe void RestoreActList(CSysDevMan* sysDevMan)
    {
        CActListManager_RestoreTail((CActListManager*)((nint)sysDevMan + 840));
    }

    /// <summary>
    /// Counts ordinary entries only. GetCountActList counts tail entries, or all entries when bAll
    /// is true.
    /// </summary>
    internal static unsafe int GetNCountActList(CSysDevMan* sysDevMan)
    {
        return CActListManager_GetOrdinaryCount((CActListManager*)((nint)sysDevMan + 840));
    }

    /// <summary>
    /// sysDevMan is not used. The shared library manager is returned, and it is created on the
    /// first call to WinTabLibraryManager.
    /// </summary>
    internal static unsafe CLibInfo* GetWinTabLibraryInfo(CSysDevMan* sysDevMan)
    {
        return GetLibInfo(WinTabLibraryManager());
    }

    /// <summary>
    /// When bGet is false, request 258 carries bEnabled to the library, but only if the library is
    /// loaded. The state is then always read back with request 257. The result is true when that
    /// request returns 1 or more, and false when the library is not loaded.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TouchTest(CSysDevMan* sysDevMan, [MarshalAs(UnmanagedType.U1)] bool bGet, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
    {
        if (!bGet)
        {
            CLibInfo* setInfo = GetLibInfo(WinTabLibraryManager());
            if (CLibInfo_IsLoaded(setInfo))
            {
                CLibInfo_TabletSysRequest(setInfo, 258u, bEnabled, 0);
            }
        }
        CLibInfo* info = GetLibInfo(WinTabLibraryManager());
        // The comparison is unsigned, so any nonzero reply counts as enabled.
        return CLibInfo_IsLoaded(info) && CLibInfo_TabletSysRequest(info, 257u, 0, 0) >= 1u;
    }

    /// <summary>
    /// Same set-then-read pattern as TouchTest: a reported state of 1 or more returns true, and 0 or an
    /// unavailable library returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AutoScroll(CSysDevMan* sysDevMan, [MarshalAs(UnmanagedType.U1)] bool bGet, [MarshalAs(UnmanagedType.U1)] bool bOn)
    {
        if (!bGet)
        {
            CLibInfo* setInfo = GetLibInfo(WinTabLibraryManager());
            if (CLibInfo_IsLoaded(setInfo))
            {
                // Request 266 sets the state. Request 265 below reads it back whether or not the
                // set was sent.
                CLibInfo_TabletSysRequest(setInfo, 266u, bOn, 0);
            }
        }
        CLibInfo* info = GetLibInfo(WinTabLibraryManager());
        return CLibInfo_IsLoaded(info) && CLibInfo_TabletSysRequest(info, 265u, 0, 0) >= 1u;
    }

    /// <summary>
    /// Sends request 267 once, with no set step. Returns true only if the library is loaded and the
    /// reply is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool RestoreRemap(CSysDevMan* sysDevMan)
    {
        CLibInfo* info = GetLibInfo(WinTabLibraryManager());
        return CLibInfo_IsLoaded(info) && CLibInfo_TabletSysRequest(info, 267u, 0, 0) != 0;
    }

    /// <summary>
    /// Request 269 sets the state, passing bShow and -1. Request 268 reads it back, and a reply of
    /// 1 or more returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BarrowMenu(CSysDevMan* sysDevMan, [MarshalAs(UnmanagedType.U1)] bool bGet, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        if (!bGet)
        {
            CLibInfo* setInfo = GetLibInfo(WinTabLibraryManager());
            if (CLibInfo_IsLoaded(setInfo))
            {
                CLibInfo_TabletSysRequest(setInfo, 269u, bShow, -1);
            }
        }
        CLibInfo* info = GetLibInfo(WinTabLibraryManager());
        return CLibInfo_IsLoaded(info) && CLibInfo_TabletSysRequest(info, 268u, 0, 0) >= 1u;
    }

    /// <summary>
    /// Returns the embedded action-menu list at offset 20436, the same list UpdateActSettings
    /// empties when no device is found.
    /// </summary>
    internal static unsafe CPtrList* GetListActMenuMgr(CSysDevMan* sysDevMan)
    {
        return (CPtrList*)((nint)sysDevMan + 20436);
    }

    /// <summary>
    /// Offset 20448 lies 12 bytes into the list at 20436. CastOutMessage reads a list's element
    /// count at that same relative offset, so this value is the action-menu list's count.
    /// </summary>
    internal static unsafe int GetCountActMenu(CSysDevMan* sysDevMan)
    {
        return *(int*)((nint)sysDevMan + 20448);
    }

    /// <summary>
    /// Ignores both arguments and returns 0.
    /// </summary>
    internal static unsafe int UpdateCoordMapping(CSysDevMan* sysDevMan, CDevice* pDev)
    {
        return 0;
    }

    /// <summary>
    /// When bGet is 0, pwndEdit is stored at offset 20480, truncated to 32 bits. Every call returns
    /// whatever is stored there. SetVisible and IsVisible use this slot to mark which property page
    /// is shown.
    /// </summary>
    internal static unsafe CWnd* MonitorMappingWnd(CSysDevMan* sysDevMan, int bGet, CWnd* pwndEdit)
    {
        if (bGet == 0)
        {
            *(int*)((nint)sysDevMan + 20480) = (int)pwndEdit;
        }
        return (CWnd*)*(int*)((nint)sysDevMan + 20480);
    }

    /// <summary>
    /// Storing 0 makes IsVisible return 0 for every non-null page until SetVisible runs again.
    /// </summary>
    internal static unsafe void ResetMonitorMappingWnd(CSysDevMan* sysDevMan)
    {
        *(int*)((nint)sysDevMan + 20480) = 0;
    }

    /// <summary>
    /// sysDevMan is not used here; the general XML manager selects by nType. LoadGmFile makes an
    /// entry current, and GetXmlMgrAppearance returns the current one.
    /// </summary>
    internal static unsafe CXmlMgr* GetXmlMgr(CSysDevMan* sysDevMan, int nType)
    {
        return GetXmlMgrAt(GetGeneralXmlMgr(), nType);
    }

    internal static unsafe CVKeyMan* GetVKeyMan(CSysDevMan* sysDevMan)
    {
        return (CVKeyMan*)((nint)sysDevMan + 808);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool LoadGmFile(CSysDevMan* sysDevMan, int nType)
    {
        return SetCurXmlMgr(GetGeneralXmlMgr(), nType);
    }

    internal static unsafe CXmlMgr* GetXmlMgrAppearance(CSysDevMan* sysDevMan)
    {
        return GetCurXmlMgr(GetGeneralXmlMgr());
    }

    /// <summary>
    /// Nothing happens if either pointer is null. Otherwise command 2 with pobjData is sent only
    /// when command 0 with argument 1 returns nonzero.
    /// </summary>
    internal static unsafe void SetAdjustData(CSysDevMan* sysDevMan, DISTORTDATA* pobjData)
    {
        CDevice* device = CSysDevMan_GetDeviceAt(sysDevMan, 0);
        if (device != null && pobjData != null && CDevice_TabletCommand(device, 0u, 1) != 0)
        {
            CDevice_TabletCommand(device, 2u, pobjData);
        }
    }

    internal static unsafe CPenBtnFunMgr* GetPenWinListMgrUsed(CSysDevMan* sysDevMan)
    {
        return (CPenBtnFunMgr*)((nint)sysDevMan + 780);
    }

    /// <summary>
    /// Reads one byte at offset 85 + nBtnIdx in device 0; for example, nBtnIdx 2 reads byte 87.
    /// That byte is the item-data key, so the result matches GetPenWinMenuByBtnItemData called with
    /// the same value.
    /// </summary>
    internal static unsafe CPenBtnFunction* GetPenWinMenuByDeviceNIdx(CSysDevMan* sysDevMan, int nBtnIdx)
    {
        CDevice* device = CSysDevMan_GetDeviceAt(sysDevMan, 0);
        byte itemData = *(byte*)(nBtnIdx + (nint)device + 85);
        return CPenBtnFunMgr_GetByItemData((CPenBtnFunMgr*)((nint)sysDevMan + 780), itemData);
    }

    internal static unsafe CPenBtnFunction* GetPenWinMenuByID(CSysDevMan* sysDevMan, int nMenuID)
    {
        return CPenBtnFunMgr_GetByMenuID((CPenBtnFunMgr*)((nint)sysDevMan + 780), nMenuID);
    }

    internal static unsafe CPenBtnFunction* GetPenWinMenuByBtnItemData(CSysDevMan* sysDevMan, int nItemData)
    {
        return CPenBtnFunMgr_GetByItemData((CPenBtnFunMgr*)((nint)sysDevMan + 780), nItemData);
    }

    internal static unsafe CExpressKeyLoader* GetExpressKeysLoaded(CSysDevMan* sysDevMan)
    {
        return (CExpressKeyLoader*)((nint)sysDevMan + 756);
    }

    /// <summary>
    /// A null pData is rejected with false. Otherwise the pointer is appended to the device-event
    /// list at offset 728, which CastOutMessage walks.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AppendListDeviceEvent(CSysDevMan* sysDevMan, void* pData)
    {
        if (pData == null)
        {
            return false;
        }
        CPtrList_AddTail((CPtrList*)((nint)sysDevMan + 728), pData);
        return true;
    }

    /// <summary>
    /// Messages each live window registered through AppendListDeviceEvent, except pobjExclude, and
    /// returns how many were messaged. For example, three entries where one is excluded and one has
    /// a dead window give 1.
    /// </summary>
    internal static unsafe int CastOutMessage(CSysDevMan* sysDevMan, uint dwMsgInfo, void* pobjExclude, [MarshalAs(UnmanagedType.U1)] bool bPost)
    {
        CPtrList* list = (CPtrList*)((nint)sysDevMan + 728);
        int sent = 0;
        // The count is read once, before the loop, so entries added while a sent message is being
        // handled are not visited in this pass.
        int count = *(int*)((nint)list + 12);
        for (int index = 0; index < count; index++)
        {
            CPtrList.CNode* node = CPtrList_FindIndex(list, index);
            if (node == null)
            {
                // A missing node at an index below the count raises an MFC invalid-argument
                // exception.
                AfxThrowInvalidArgException();
                break;
            }
            // A node's data pointer sits at offset 8. It is treated as a window object whose
            // handle is at offset 32.
            void* target = (void*)*(int*)((nint)node + 8);
            if (target != null && pobjExclude != target && IsWindow(*(int*)((nint)target + 32)) != 0)
            {
                sent = sent + 1;
                if (bPost)
                {
                    // Message 2024 goes out with wParam 0 and dwMsgInfo as lParam. Posting returns
                    // at once; SendMessageW waits for each window's handler.
                    PostMessageW(*(int*)((nint)target + 32), 2024u, 0u, (int)dwMsgInfo);
                }
                else
                {
                    SendMessageW(*(int*)((nint)target + 32), 2024u, 0u, (int)dwMsgInfo);
                }
            }
        }
        return sent;
    }

    /// <summary>
    /// Each call allocates a new buffer through NewArray and fills it from a counter running from
    /// 65 to 81. Nothing here frees the buffer.
    /// </summary>
    internal static unsafe char* GetSchedule(CSysDevMan* sysDevMan)
    {
        char* text = (char*)NewArray(22u);
        int index = 1;
        text[0] = (char)84;
        int code = 65;
        do
        {
            if (code < 68)
            {
                text[index] = (char)code;
            }
            else if (code == 68 || code == 69)
            {
                index = index - 1;
            }
            else if (index == (code & 5) || index == 5)
            {
                text[index] = (char)code;
            }
            else if (code == 72)
            {
                text[index] = (char)46;
            }
            else if (code == 74)
            {
                text[index] = (char)88;
                text[index + 1] = (char)(text[index - 5] + 2);
                text[index - 1] = (char)(text[index - 4] - 1);
            }
            else if (index == 10)
            {
                text[10] = (char)0;
            }
            code = code + 1;
            index = index + 1;
        } while (code <= 81);
        return text;
    }

    /// <summary>
    /// Both constants are shifted right 6 and masked to bit 0: 38176 gives 0 and 21824 gives 1. The
    /// net effect stores 0 when the byte at offset 960 and the int at 964 are both zero, and 1
    /// otherwise.
    /// </summary>
    internal static unsafe void PropagateApplyingScheduleChanged(CSysDevMan* sysDevMan)
    {
        CDevice* device = CSysDevMan_GetDeviceAt(sysDevMan, 0);
        int* state = (int*)((nint)device + 964);
        if (*(byte*)((nint)device + 960) == 0 && *state == 0)
        {
            *state = 38176;
        }
        else
        {
            *state = 21824;
        }
        *state = *state >> 6 & 1;
    }

    /// <summary>
    /// A null pDev does nothing. sysDevMan is ignored, and the mapping update runs on the instance
    /// from CSysDevMan_GetInstance.
    /// </summary>
    internal static unsafe void SetCurDevIdApplying(CSysDevMan* sysDevMan, CDevice* pDev)
    {
        if (pDev != null)
        {
            CSysDevMan_UpdateCoordMapping(CSysDevMan_GetInstance(), pDev);
        }
    }

    /// <summary>
    /// Returns false only for a null pobjCalib. Otherwise it returns true even when the commands
    /// were skipped.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool SetCalibrationObj(CSysDevMan* sysDevMan, CCalibrationObj* pobjCalib)
    {
        if (pobjCalib == null)
        {
            return false;
        }
        CDevice* device = CSysDevMan_GetDeviceAt(sysDevMan, 0);
        if (CDevice_TabletCommand(device, 0u, 1) != 0)
        {
            CDevice_TabletCommand(device, 1u, pobjCalib);
            // Command 9 is sent a pointer 232 bytes into the calibration object, and only when
            // command 0 with argument 9 returns nonzero.
            if (CDevice_TabletCommand(device, 0u, 9) != 0)
            {
                CDevice_TabletCommand(device, 9u, (void*)((nint)pobjCalib + 232));
            }
        }
        return true;
    }

    /// <summary>
    /// Request 270 is sent with bEnabled and -1, and nothing is read back. An unloaded library
    /// makes this a no-op.
    /// </summary>
    internal static unsafe void EnableBtnMultiMonitor(CSysDevMan* sysDevMan, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
    {
        CLibInfo* info = GetLibInfo(WinTabLibraryManager());
        if (CLibInfo_IsLoaded(info))
        {
            CLibInfo_TabletSysRequest(info, 270u, bEnabled, -1);
        }
    }

    /// <summary>
    /// Returns the display-device count from the CDisplayDevMgr at the start of the object. Nothing
    /// is configured here.
    /// </summary>
    internal static unsafe int ConfigureScreenArea(CSysDevMan* sysDevMan)
    {
        return CDisplayDevMgr_GetCount((CDisplayDevMgr*)sysDevMan);
    }

    /// <summary>
    /// Uses the same gate as SetAdjustData, but sends command 16. SetAdjustDataNewUV sends command
    /// 15.
    /// </summary>
    internal static unsafe void SetAdjustDataNew(CSysDevMan* sysDevMan, DISTORTDATANew* pobjData)
    {
        CDevice* device = CSysDevMan_GetDeviceAt(sysDevMan, 0);
        if (device != null && pobjData != null && CDevice_TabletCommand(device, 0u, 1) != 0)
        {
            CDevice_TabletCommand(device, 16u, pobjData);
        }
    }

    internal static unsafe void SetAdjustDataNewUV(CSysDevMan* sysDevMan, DISTORTDATANew* pobjData)
    {
        CDevice* device = CSysDevMan_GetDeviceAt(sysDevMan, 0);
        if (device != null && pobjData != null && CDevice_TabletCommand(device, 0u, 1) != 0)
        {
            CDevice_TabletCommand(device, 15u, pobjData);
        }
    }

    internal static unsafe int GetObject(void* h, int c, void* pv)
    {
        return GetObjectW(h, c, pv);
    }

    /// <summary>
    /// Returns 0 when the int at 1564 is zero, or when the ints at 4 and 1560 are both zero.
    /// Otherwise it returns 114 if the int at 1560 is zero and 108 if not. For example, 1564 = 1, 4
    /// = 1 and 1560 = 0 give 114.
    /// </summary>
    internal static unsafe ushort DriverServiceName(CTabletPmtInfo* info)
    {
        if (*(int*)((nint)info + 1564) == 0)
        {
            return 0;
        }
        if (*(int*)((nint)info + 4) == 0 && *(int*)((nint)info + 1560) == 0)
        {
            return 0;
        }
        return *(int*)((nint)info + 1560) == 0 ? (ushort)114 : (ushort)108;
    }

    /// <summary>
    /// Returns 1 when the path stored at offset 528 names an existing file system entry.
    /// </summary>
    internal static unsafe int DriverIsInstalled(CTabletPmtInfo* info)
    {
        return FileExists((char*)((nint)info + 528)) == 0 ? 0 : 1;
    }

    /// <summary>
    /// Copies at most 260 wide characters, counting the terminator. wcscpy_s returns 0 on success
    /// and an error code when the source is too long.
    /// </summary>
    internal static unsafe int CopyPathString(WideChars260* _Dest, char* _Source)
    {
        return wcscpy_s((char*)_Dest, 260u, _Source);
    }

    /// <summary>
    /// Same as CopyPathString, with a 255-character limit.
    /// </summary>
    internal static unsafe int CopyNameString(WideChars255* _Dest, char* _Source)
    {
        return wcscpy_s((char*)_Dest, 255u, _Source);
    }

    internal static unsafe uint GetPrivateProfileSectionNames(char* lpszReturnBuffer, uint nSize, char* lpFileName)
    {
        return GetPrivateProfileSectionNamesW(lpszReturnBuffer, nSize, lpFileName);
    }

    internal static unsafe void OffsetRectangle(CRect* rect, int x, int y)
    {
        OffsetRect((tagRECT*)rect, x, y);
    }

    /// <summary>
    /// Reads the instance handle from offset 8 of the MFC module state. GetInstanceHandle does the
    /// same.
    /// </summary>
    internal static unsafe HINSTANCE__* AfxGetInstanceHandle()
    {
        return (HINSTANCE__*)*(int*)((nint)AfxGetModuleState() + 8);
    }

    /// <summary>
    /// Converts a RECT's left, top, right and bottom into x, y, width and height. For example, {10,
    /// 20, 110, 70} becomes a move to 10, 20 at size 100 × 50.
    /// </summary>
    internal static unsafe void MoveWindow(CWnd* wnd, tagRECT* lpRect, int bRepaint)
    {
        int top = *(int*)((nint)lpRect + 4);
        int left = *(int*)lpRect;
        CWnd_MoveWindow(wnd, left, top, *(int*)((nint)lpRect + 8) - left, *(int*)((nint)lpRect + 12) - top, bRepaint);
    }

    /// <summary>
    /// Both rect helpers pass the HWND stored at offset 32 of the CWnd.
    /// </summary>
    internal static unsafe void GetWndWindowRect(CWnd* wnd, tagRECT* lpRect)
    {
        GetWindowRect(*(int*)((nint)wnd + 32), lpRect);
    }

    internal static unsafe void GetWndClientRect(CWnd* wnd, tagRECT* lpRect)
    {
        GetClientRect(*(int*)((nint)wnd + 32), lpRect);
    }

    internal static unsafe CUtilHelper* ConstructUtilHelper(CUtilHelper* helper)
    {
        return helper;
    }

    internal static unsafe void DestroyUtilHelper(CUtilHelper* helper)
    {
    }

    /// <summary>
    /// GetFileAttributesW returns 0xFFFFFFFF when the path cannot be queried, which gives 0. A
    /// directory still yields 1.
    /// </summary>
    internal static unsafe int FileExists(char* pszPathName)
    {
        return GetFileAttributesW(pszPathName) == uint.MaxValue ? 0 : 1;
    }

    /// <summary>
    /// Mirrors the rectangle vertically inside a span of the given height; left and right stay
    /// unchanged. With height 100, top 10 and bottom 30 become top 70 and bottom 90. The old top is
    /// saved first because its slot is overwritten.
    /// </summary>
    internal static unsafe void ReverseRect(int height, tagRECT* lprc)
    {
        int bottom = height - *(int*)((nint)lprc + 4);
        *(int*)((nint)lprc + 4) = height - *(int*)((nint)lprc + 12);
        *(int*)((nint)lprc + 12) = bottom;
    }

    internal static unsafe HINSTANCE__* GetInstanceHandle()
    {
        return (HINSTANCE__*)*(int*)((nint)AfxGetModuleState() + 8);
    }

    /// <summary>
    /// Shrinks the rectangle to the largest xRate:yRate box that fits, centred in the original. For
    /// example, {0, 0, 200, 100} at 4:3 keeps height 100 and gets width 400 / 3 = 133, giving {33,
    /// 0, 166, 100}. Divisions truncate, and a zero rate divides by zero.
    /// </summary>
    internal static unsafe void GetRatioRect(tagRECT* lprc, int xRate, int yRate)
    {
        int bottom = *(int*)((nint)lprc + 12);
        int height = bottom - *(int*)((nint)lprc + 4);
        int heightScaled = height * xRate;
        int right = *(int*)((nint)lprc + 8);
        int width = right - *(int*)lprc;
        int widthScaled = width * yRate;
        int newWidth, newHeight;
        if (widthScaled < heightScaled)
        {
            newHeight = widthScaled / xRate;
            newWidth = width;
        }
        else
        {
            newWidth = heightScaled / yRate;
            newHeight = height;
        }
        int left = *(int*)lprc;
        int newLeft = left + (right - left - newWidth) / 2;
        *(int*)lprc = newLeft;
        int top = *(int*)((nint)lprc + 4);
        int newTop = top + (bottom - top - newHeight) / 2;
        *(int*)((nint)lprc + 4) = newTop;
        *(int*)((nint)lprc + 8) = newLeft + newWidth;
        *(int*)((nint)lprc + 12) = newTop + newHeight;
    }

    /// <summary>
    /// Linearly maps xIn from lpFrom's horizontal span onto lpTo's. For example, from 0..100 onto
    /// 0..1000, 25 maps to 250. Multiplying before dividing keeps precision. A zero-width lpFrom
    /// divides by zero.
    /// </summary>
    internal static unsafe int MapXOntoRatio(tagRECT* lpTo, tagRECT* lpFrom, int xIn)
    {
        int toLeft = *(int*)lpTo;
        int fromLeft = *(int*)lpFrom;
        return (*(int*)((nint)lpTo + 8) - toLeft) * (xIn - fromLeft) / (*(int*)((nint)lpFrom + 8) - fromLeft) + toLeft;
    }

    internal static unsafe int MapYOntoRatio(tagRECT* lpTo, tagRECT* lpFrom, int yIn)
    {
        int toTop = *(int*)((nint)lpTo + 4);
        int fromTop = *(int*)((nint)lpFrom + 4);
        return (*(int*)((nint)lpTo + 12) - toTop) * (yIn - fromTop) / (*(int*)((nint)lpFrom + 12) - fromTop) + toTop;
    }

    /// <summary>
    /// Maps both coordinates of the point in place, using the same formula as MapXOntoRatio and
    /// MapYOntoRatio.
    /// </summary>
    internal static unsafe void PointOnRatio(tagRECT* lpTo, tagRECT* lpFrom, tagPOINT* lppt)
    {
        int toLeft = *(int*)lpTo;
        int fromLeft = *(int*)lpFrom;
        *(int*)lppt = (*(int*)((nint)lpTo + 8) - toLeft) * (*(int*)lppt - fromLeft) / (*(int*)((nint)lpFrom + 8) - fromLeft) + toLeft;
        int toTop = *(int*)((nint)lpTo + 4);
        int fromTop = *(int*)((nint)lpFrom + 4);
        *(int*)((nint)lppt + 4) = (*(int*)((nint)lpTo + 12) - toTop) * (*(int*)((nint)lppt + 4) - fromTop) / (*(int*)((nint)lpFrom + 12) - fromTop) + toTop;
    }

    /// <summary>
    /// Treats the RECT as two POINTs, left-top at offset 0 and right-bottom at offset 8, so both
    /// corners are mapped.
    /// </summary>
    internal static unsafe void RectOnRatio(tagRECT* lpTo, tagRECT* lpFrom, tagRECT* lprc)
    {
        PointOnRatio(lpTo, lpFrom, (tagPOINT*)lprc);
        PointOnRatio(lpTo, lpFrom, (tagPOINT*)((nint)lprc + 8));
    }

    /// <summary>
    /// Returns 0 if either rect is null. Otherwise it returns 1, including for an nType outside 0
    /// to 2, which leaves the rect unchanged.
    /// </summary>
    internal static unsafe int Align(CRect* prcCtrl, CRect* prcBase, int nType)
    {
        if (prcCtrl != null && prcBase != null)
        {
            switch (nType)
            {
                case 0:
                    int left = *(int*)prcCtrl;
                    // The control lands at (base width − control width) / 2, measured from 0
                    // rather than from the base's left. For example, base 100..300 and control
                    // 10..60 give an offset of 65, so the new left is 75.
                    OffsetRect((tagRECT*)prcCtrl, (*(int*)((nint)prcBase + 8) - *(int*)((nint)prcCtrl + 8) - *(int*)prcBase + left) / 2 - left, 0);
                    break;
                case 1:
                    int top = *(int*)((nint)prcCtrl + 4);
                    // Applies the vertical form of the case-0 formula: the new top is (base height
                    // − control height) / 2.
                    OffsetRect((tagRECT*)prcCtrl, 0, (*(int*)((nint)prcBase + 12) - *(int*)((nint)prcCtrl + 12) - *(int*)((nint)prcBase + 4) + top) / 2 - top);
                    break;
                case 2:
                    Align(prcCtrl, prcBase, 0);
                    Align(prcCtrl, prcBase, 1);
                    break;
            }
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Returns 0 when the parent or rect is null. Otherwise it aligns the dialog item with ID
    /// nCtrlID.
    /// </summary>
    internal static unsafe int AlignVert(int nCtrlID, CWnd* pwndParent, CRect* pRect)
    {
        if (pwndParent != null && pRect != null)
        {
            return AlignCtrlVert(CWnd_GetDlgItem(pwndParent, nCtrlID), pwndParent, pRect);
        }
        return 0;
    }

    /// <summary>
    /// True only when the string is exactly one character long and that character is ch2. "A"
    /// matches 'A'; "AB" does not.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StartCharEqual(ATL.CString* str1, [MarshalAs(UnmanagedType.U2)] char ch2)
    {
        return CSimpleString_GetLength((ATL.CSimpleString*)str1) == 1 && CSimpleString_GetAt((ATL.CSimpleString*)str1, 0) == ch2;
    }

    /// <summary>
    /// CWinTabLibMan is handled as a CLibInfo at the same address. GetLibInfo and the forwarding
    /// methods below rely on that cast.
    /// </summary>
    internal static unsafe CWinTabLibMan* ConstructWinTabLibMan(CWinTabLibMan* manager)
    {
        CLibInfo_Construct((CLibInfo*)manager);
        return manager;
    }

    internal static unsafe void DestroyWinTabLibMan(CWinTabLibMan* manager)
    {
        CLibInfo_Destruct((CLibInfo*)manager);
    }

    internal static unsafe CLibInfo* GetLibInfo(CWinTabLibMan* manager)
    {
        return (CLibInfo*)manager;
    }

    /// <summary>
    /// Returns true only for 0 and reports nothing.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ErrorReport(CWinTabLibMan* manager, int nErr)
    {
        return nErr == 0;
    }

    /// <summary>
    /// Creates the shared manager on first use. If the constructor throws, the finally
    /// block frees the memory and s_pWinTabLibMan stays null, so the next call tries again.
    /// </summary>
    internal static unsafe CWinTabLibMan* WinTabLibraryManager()
    {
        if (s_pWinTabLibMan == null)
        {
            // Allocates room for 28 pointers.
            CWinTabLibMan* memory = (CWinTabLibMan*)@new((uint)(28 * sizeof(void*)));
            bool constructed = false;
            CWinTabLibMan* instance;
            try
            {
                if (memory != null)
                {
                    // A failed allocation skips construction and stores null, so the next call
                    // tries again.
                    CLibInfo_Construct((CLibInfo*)memory);
                }
                instance = memory;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(memory);
                }
            }
            s_pWinTabLibMan = instance;
        }
        return s_pWinTabLibMan;
    }

    /// <summary>
    /// The argument is not used. This always tears down and frees the shared instance and clears
    /// s_pWinTabLibMan, so a later WinTabLibraryManager call builds a new one.
    /// </summary>
    internal static unsafe void FreeWinTabLibMan(CWinTabLibMan* manager)
    {
        if (s_pWinTabLibMan != null)
        {
            CWinTabLibMan* instance = s_pWinTabLibMan;
            CLibInfo_Destruct((CLibInfo*)s_pWinTabLibMan);
            delete(instance);
            s_pWinTabLibMan = null;
        }
    }

    /// <summary>
    /// Always destructs. The memory is freed only when bit 0 of flags is set, and the pointer is
    /// returned either way. s_pWinTabLibMan is left as it is; FreeWinTabLibMan is the path that
    /// clears it.
    /// </summary>
    internal static unsafe void* DeleteWinTabLibMan(CWinTabLibMan* manager, uint flags)
    {
        CLibInfo_Destruct((CLibInfo*)manager);
        if ((flags & 1u) != 0u)
        {
            delete(manager);
        }
        return manager;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsLibLoaded(CWinTabLibMan* manager)
    {
        return CLibInfo_IsLibLoaded((CLibInfo*)manager);
    }

    internal static unsafe void* GetFunctionPointer(CWinTabLibMan* manager, int nIdx)
    {
        return CLibInfo_GetFunctionPointer((CLibInfo*)manager, nIdx);
    }

    internal static unsafe void EnableCursor(CWinTabLibMan* manager, [MarshalAs(UnmanagedType.U1)] bool bEnabled)
    {
        CLibInfo_TabletEnableCursor((CLibInfo*)manager, bEnabled);
    }

    internal static unsafe ATL.IAtlStringMgr* GetStringManager()
    {
        return AfxGetStringManager();
    }

    internal static unsafe CXmlProfileMgr* ConstructXmlProfileMgr(CXmlProfileMgr* manager)
    {
        return manager;
    }

    internal static unsafe void DestroyXmlProfileMgr(CXmlProfileMgr* manager)
    {
    }

    /// <summary>
    /// Builds the list with a node block size of 10.
    /// </summary>
    internal static unsafe void ConstructPtrList(CPtrList* list)
    {
        CPtrList_Construct(list, 10);
    }

    /// <summary>
    /// The size arguments are ignored; CWnd_OnSize gets only the window.
    /// </summary>
    internal static unsafe void WndOnSize(CWnd* wnd, uint nType, int cx, int cy)
    {
        CWnd_OnSize(wnd);
    }

    internal static unsafe void WndDoDataExchange(CWnd* wnd, CDataExchange* pDX)
    {
    }

    internal static unsafe void DisableWnd(CWnd* wnd)
    {
        EnableWindow(*(int*)((nint)wnd + 32), 0);
    }

    internal static unsafe void EnableWnd(CWnd* wnd)
    {
        EnableWindow(*(int*)((nint)wnd + 32), 1);
    }

    /// <summary>
    /// The template ID is truncated to 16 bits before being passed on.
    /// </summary>
    internal static unsafe int CreateDialog(CDialog* dialog, uint nIDTemplate, CWnd* pParentWnd)
    {
        return CDialog_Create(dialog, (ushort)nIDTemplate, pParentWnd);
    }

    internal static unsafe CRuntimeClass* GetRuntimeClassPropPageExt()
    {
        return CPropertyPage_GetThisClass();
    }

    internal static unsafe void PropPageExtDoDataExchange(CPropPageExt* page, CDataExchange* pDX)
    {
    }

    internal static unsafe AFX_MSGMAP* PropPageExtGetMessageMap(CPropPageExt* page)
    {
        return CPropPageExt_GetThisMessageMap();
    }

    /// <summary>
    /// Packs wCmd into the high word and wIdx into the low word of lParam; wCmd 3 and wIdx 5 give
    /// 0x30005. The source window pointer travels as wParam. Returns -1 for a null source, and -2
    /// when no target is given and the source's parent has no CWnd.
    /// </summary>
    internal static unsafe int PostMessage2AncestorWnd(CPropPageExt* page, CWnd* pwndSource, ushort wIdx, ushort wCmd, int bPost, CWnd* pwndTarget, uint nMsg)
    {
        if (pwndSource == null)
        {
            return -1;
        }
        int lParam = wCmd << 16 | wIdx;
        CWnd* target = pwndTarget;
        if (pwndTarget == null)
        {
            // With no explicit target, the message goes to the source window's parent.
            target = CWnd_FromHandle(GetParent(*(int*)((nint)pwndSource + 32)));
            if (target == null)
            {
                return -2;
            }
        }
        if (bPost != 0)
        {
            return PostMessageW(*(int*)((nint)target + 32), nMsg, pwndSource, lParam);
        }
        return SendMessageW(*(int*)((nint)target + 32), nMsg, pwndSource, lParam);
    }

    internal static unsafe void LoadAct(CPropPageExt* page)
    {
    }

    /// <summary>
    /// The page argument is not used. The cursor action list comes from the CSysDevMan instance.
    /// </summary>
    internal static unsafe CActList* PropPageGetActList(CPropPageExt* page)
    {
        return GetCursorActList(CSysDevMan_GetInstance(), true, null);
    }

    /// <summary>
    /// Returns 1 when a cursor action list is present and 0 otherwise.
    /// </summary>
    internal static unsafe int PropPageIsValid(CPropPageExt* page)
    {
        return GetCursorActList(CSysDevMan_GetInstance(), true, null) == null ? 0 : 1;
    }

    internal static unsafe CDevice* PropPageGetDevice(CPropPageExt* page)
    {
        return CSysDevMan_GetWorkDev(CSysDevMan_GetInstance());
    }

    internal static unsafe void LoadScheduleMgr(CPropPageExt* page)
    {
    }

    internal static unsafe int PropPageOnApply(CPropPageExt* page)
    {
        return 1;
    }

    /// <summary>
    /// Notifies the parent window: message 1128 when applying, 1133 otherwise. The page's own HWND
    /// is passed as wParam, and handle 0 is used when the parent has no CWnd.
    /// </summary>
    internal static unsafe void PropagateNotifyPropApply(CPropPageExt* page, int bApplyOn)
    {
        if (bApplyOn != 0)
        {
            HWND__* hwnd = page == null ? null : (HWND__*)*(int*)((nint)page + 32);
            CWnd* parent = CWnd_FromHandle(GetParent(*(int*)((nint)page + 32)));
            SendMessageW(parent == null ? 0 : *(int*)((nint)parent + 32), 1128u, hwnd, 0);
        }
        else
        {
            HWND__* hwnd = page == null ? null : (HWND__*)*(int*)((nint)page + 32);
            CWnd* parent = CWnd_FromHandle(GetParent(*(int*)((nint)page + 32)));
            SendMessageW(parent == null ? 0 : *(int*)((nint)parent + 32), 1133u, hwnd, 0);
        }
    }

    /// <summary>
    /// Desktop and tablet levels are kept at offsets 172 and 176 of the page.
    /// </summary>
    internal static unsafe int GetDesktopBackLightLevel(CPropPageExt* page)
    {
        return *(int*)((nint)page + 172);
    }

    internal static unsafe int GetTabletBackLightLevel(CPropPageExt* page)
    {
        return *(int*)((nint)page + 176);
    }

    /// <summary>
    /// When bGet is 0, bApply is stored as the tablet level. The stored level is returned in every
    /// case.
    /// </summary>
    internal static unsafe int ApplyTabletBackLightLevel(CPropPageExt* page, int bGet, int bApply)
    {
        if (bGet == 0)
        {
            *(int*)((nint)page + 176) = bApply;
        }
        return *(int*)((nint)page + 176);
    }

    /// <summary>
    /// A nonzero bEnabled registers this page as the monitor-mapping window. Zero does not clear
    /// it; ResetMonitorMappingWnd does that.
    /// </summary>
    internal static unsafe void SetVisible(CPropPageExt* page, int bEnabled)
    {
        if (bEnabled != 0)
        {
            MonitorMappingWnd(CSysDevMan_GetInstance(), 0, (CWnd*)page);
        }
    }

    /// <summary>
    /// Returns 1 only while this page is the one registered through SetVisible.
    /// </summary>
    internal static unsafe int IsVisible(CPropPageExt* page)
    {
        return page == MonitorMappingWnd(CSysDevMan_GetInstance(), 1, null) ? 1 : 0;
    }

    internal static unsafe void SetPropResource(CPropPageExt* page, int nLangID)
    {
    }

    /// <summary>
    /// Always leaves strText empty; nCtrlID is not used.
    /// </summary>
    internal static unsafe void LoadText(CPropPageExt* page, int nCtrlID, ATL.CString* strText)
    {
        CString_Empty(strText);
    }

    internal static unsafe CSize* ConstructSize(CSize* size)
    {
        *(int*)size = 0;
        *(int*)((nint)size + 4) = 0;
        return size;
    }

    /// <summary>
    /// A null object gives null. Otherwise it returns the handle stored at offset 4.
    /// </summary>
    internal static unsafe void* GetSafeHandle(CGdiObject* gdiObject)
    {
        return gdiObject == null ? null : (void*)*(int*)((nint)gdiObject + 4);
    }

    internal static unsafe int GetBitmapObject(CBitmap* bitmap, tagBITMAP* pBitMap)
    {
        // 24 is the size of a BITMAP structure in this 32-bit layout.
        return GetObjectW(*(int*)((nint)bitmap + 4), 24, pBitMap);
    }

    internal static unsafe int GetImageCount(CImageList* imageList)
    {
        return ImageList_GetImageCount(*(int*)((nint)imageList + 4));
    }

    /// <summary>
    /// A null bitmap passes a null handle to ImageList_AddMasked.
    /// </summary>
    internal static unsafe int AddMaskedImage(CImageList* imageList, CBitmap* pbmImage, uint crMask)
    {
        HBITMAP__* bitmapHandle = pbmImage == null ? null : (HBITMAP__*)*(int*)((nint)pbmImage + 4);
        return ImageList_AddMasked(*(int*)((nint)imageList + 4), bitmapHandle, crMask);
    }

    /// <summary>
    /// When bGet is false, nStateCount is stored at offset 24. The stored value is always returned.
    /// </summary>
    internal static unsafe int StateCount(CBitmapMan* bitmapMan, [MarshalAs(UnmanagedType.U1)] bool bGet, int nStateCount)
    {
        if (!bGet)
        {
            *(int*)((nint)bitmapMan + 24) = nStateCount;
        }
        return *(int*)((nint)bitmapMan + 24);
    }

    /// <summary>
    /// Stores the handle at offset 32, truncated to 32 bits, when bGet is false, then returns the
    /// stored handle. FreeBkGndBitmap deletes it and zeroes this slot.
    /// </summary>
    internal static unsafe HBITMAP__* BitmapHandle(CBitmapMan* bitmapMan, [MarshalAs(UnmanagedType.U1)] bool bGet, HBITMAP__* hBmp)
    {
        if (!bGet)
        {
            *(int*)((nint)bitmapMan + 32) = (int)hBmp;
        }
        return (HBITMAP__*)*(int*)((nint)bitmapMan + 32);
    }

    /// <summary>
    /// Same set-then-read pattern as StateCount, with the colour kept at offset 44.
    /// </summary>
    internal static unsafe uint ColorBk(CBitmapMan* bitmapMan, [MarshalAs(UnmanagedType.U1)] bool bGet, uint clrBK)
    {
        if (!bGet)
        {
            *(int*)((nint)bitmapMan + 44) = (int)clrBK;
        }
        return (uint)(*(int*)((nint)bitmapMan + 44));
    }

    internal static unsafe CBitmap* BmBkGround(CBitmapMan* bitmapMan)
    {
        return (CBitmap*)((nint)bitmapMan + 36);
    }

    /// <summary>
    /// Frees the CBitmap at 36, deletes and zeroes the handle at 32, then deletes the image list at
    /// 16. Afterwards BitmapHandle returns null.
    /// </summary>
    internal static unsafe void FreeBkGndBitmap(CBitmapMan* bitmapMan)
    {
        CGdiObject_DeleteObject((CGdiObject*)((nint)bitmapMan + 36));
        DeleteObject(*(int*)((nint)bitmapMan + 32));
        *(int*)((nint)bitmapMan + 32) = 0;
        CImageList_DeleteImageList((CImageList*)((nint)bitmapMan + 16));
    }

    internal static unsafe CImageList* PmyImageList(CBitmapMan* bitmapMan)
    {
        return (CImageList*)((nint)bitmapMan + 16);
    }

    /// <summary>
    /// The image processor sits at the start of the bitmap manager, so the same address is
    /// returned.
    /// </summary>
    internal static unsafe CImageProcess* GetProcessor(CBitmapMan* bitmapMan)
    {
        return (CImageProcess*)bitmapMan;
    }
}
