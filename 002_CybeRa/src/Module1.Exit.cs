// Teardown: the CSysDevMan destructor, and the exit handlers that each file's initializer registers
// with _atexit_m. Each handler destroys what the static of its file holds; where the file keeps no
// static with anything to release, the handler has nothing to do.
internal unsafe partial class Module1 {
    /// <summary>
    /// CSysDevMan destructor: releases what nax releases, then empties the embedded lists that own
    /// their items (virtual keys, pen-button functions) and the device-event list, and frees the
    /// file names of the directory manager and the express-key loader.
    /// </summary>
    internal static void naw(CSysDevMan* b)
    {
        nax(b);
        CVKeyMan_RemoveAll(GetVKeyMan(b));
        CPenBtnFunMgr_RemoveAll(GetPenWinListMgrUsed(b));
        CString_Destruct((ATL.CString*)nba(b));
        CString_Destruct((ATL.CString*)((byte*)GetExpressKeysLoaded(b) + 16));
        rvn(nay(b));
        lzc(nav(b));
    }

    /// <summary>
    /// Releases what the manager has taken from the driver and the system: the action lists, the
    /// devices and the working one, the display slots and the monitor list. The embedded objects stay
    /// constructed, so the next update fills them again.
    /// </summary>
    internal static void nax(CSysDevMan* b)
    {
        ResetCursorActList(b);
        nbx(b);
        ncf(b, null);
        mlv((CDisplayDevMgr*)b);
        *(int*)ncg(b) = 0;
    }

    internal static void miv() { }
    internal static void mlk() { }
    internal static void mnj() { }
    internal static void mqk() { }
    internal static void msg() { }
    internal static void mvs() { }
    internal static void myh() { }
    internal static void lyr() { }
    internal static void map() { }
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
            delete((void*)instance);
            gobjGeneralXmlMgr = null;
        }
    }
}
