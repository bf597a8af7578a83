// Teardown: the CSysDevMan destructor, and the exit handlers that each file's initializer registers
// with _atexit_m. Each handler destroys what the static of its file holds; where the file keeps no
// static with anything to release, the handler has nothing to do.
internal unsafe partial class Module1 {
    /// <summary>
    /// CSysDevMan destructor: releases what CSysDevMan_ReleaseAll releases, then empties the embedded lists that own
    /// their items (virtual keys, pen-button functions) and the device-event list, and frees the
    /// file names of the directory manager and the express-key loader.
    /// </summary>
    internal static void CSysDevMan_Destruct(CSysDevMan* b)
    {
        CSysDevMan_ReleaseAll(b);
        CVKeyMan_RemoveAll(GetVKeyMan(b));
        CPenBtnFunMgr_RemoveAll(GetPenWinListMgrUsed(b));
        CString_Destruct((ATL.CString*)CSysDevMan_GetDirFileMgr(b));
        CString_Destruct((ATL.CString*)((byte*)GetExpressKeysLoaded(b) + 16));
        CPtrList_RemoveAll(CSysDevMan_GetListDeviceEvent(b));
        CCalibrationObj_Destruct(CSysDevMan_GetCalibrationObj(b));
    }

    /// <summary>
    /// Releases what the manager has taken from the driver and the system: the action lists, the
    /// devices and the working one, the display slots and the monitor list. The embedded objects stay
    /// constructed, so the next update fills them again.
    /// </summary>
    internal static void CSysDevMan_ReleaseAll(CSysDevMan* b)
    {
        ResetCursorActList(b);
        CSysDevMan_DeleteAllDevices(b);
        CSysDevMan_SetWorkDev(b, null);
        CDisplayDevMgr_Reset((CDisplayDevMgr*)b);
        *(int*)CSysDevMan_GetMonitorList(b) = 0;
    }

    internal static void CleanupDevice() { }
    internal static void CleanupDevDataObj() { }
    internal static void CleanupDisplayDevMgr() { }
    internal static void CleanupDisplayInfo() { }
    internal static void CleanupTabletApiEx() { }
    internal static void CleanupLibInfo() { }
    internal static void CleanupMonitorMgr() { }
    internal static void CleanupActListManager() { }
    internal static void CleanupCalibrationObj() { }
    internal static void CleanupBKData() { }
    internal static void CleanupBufferImage() { }
    internal static void CleanupHoverButton() { }
    internal static void CleanupHoverButtonMan() { }
    internal static void CleanupImageProcess() { }
    internal static void CleanupMemDCEx() { }
    internal static void CleanupMenu() { }
    internal static void CleanupActList() { }
    internal static void CleanupBitButton() { }
    internal static void CleanupDirFile() { }
    internal static void CleanupDirFileMgr() { }
    internal static void CleanupExpressKeyLoader() { }
    internal static void CleanupGdiIniter() { }
    internal static void CleanupIniFile() { }
    internal static void CleanupIniKeyData() { }
    internal static void CleanupLangInfo() { }
    internal static void CPenBtnFunction_AtExit() { }
    internal static void CPenBtnFunMgr_AtExit() { }
    internal static void CPropAttrb_AtExit() { }
    internal static void CPropInf_AtExit() { }
    internal static void CPropItem_AtExit() { }
    internal static void CPropNode_AtExit() { }
    internal static void ResourceHandle_AtExit() { }
    internal static void CVKeyItem_AtExit() { }
    internal static void CVKeyMan_AtExit() { }

    /// <summary>
    /// The general XML manager is the one singleton that nothing else frees: at exit its managers
    /// are destroyed and the instance freed, and the static is cleared.
    /// </summary>
    internal static void CleanupGeneralXmlMgr()
    {
        if (gobjGeneralXmlMgr != null)
        {
            CGeneralXmlMgr* instance = gobjGeneralXmlMgr;
            CGeneralXmlMgr_DestroyAll(instance);
            delete(instance);
            gobjGeneralXmlMgr = null;
        }
    }
}
