global using static Module1;

using System;
using System.Runtime.InteropServices;

// The device path: the driver library manager (CWinTabLibMan = CLibInfo) and its entry wrappers, the device manager
// CSysDevMan and the CDevice refresh. The driver library is TabletDriver.dll; the export held by each of the 26 slots
// is listed in s_libExports (the wrappers below call them in the slot order CLibInfo_TabletReset = 0 .. CLibInfo_TabletGetHwInfoV3 = 22).
unsafe partial class Module1
{
    internal static CWinTabLibMan* s_pWinTabLibMan;

    internal static CSysDevMan* s_pSysDevMan;

    /// <summary>
    /// The working device (x86: the pointer at CSysDevMan+20464, a 4-byte slot). CSysDevMan is the s_pSysDevMan singleton, so
    /// CSysDevMan_WorkDev, CSysDevMan_GetWorkDev and CSysDevMan_SetWorkDev keep the pointer here.
    /// </summary>
    internal static CDevice* s_pWorkDev;

    /// <summary>
    /// The 16 display-info slots of CDisplayDevMgr (x86: 4-byte slots at its start), held here for CDisplayDevMgr_DisplayInfo.
    /// </summary>
    internal static CDisplayInfo*[] s_pDisplayInfo = new CDisplayInfo*[16];

    private const string TabletDriverLib = "TabletDriver.dll";

    /// <summary>
    /// Export name per slot; slots 0..5 are required (CLibInfo_CheckRequiredFunctions), 12..16 gate CLibInfo_TabletIsPresent (CLibInfo_CheckTabletPresent), 23..25 are unused.
    /// </summary>
    private static readonly string[] s_libExports =
    {
        "TabletReset", "TabletGetInfo", "TabletSetInfo", "TabletGetHwInfo", "TabletGetHwInfoV2", "TabletGetProtectData",
        "TabletSetFlags", "TabletGetKeys", "TabletGetName", "TabletGetValue", "TabletCommand", "TabletGetDeviceCount",
        "TabletIsPresent", "TabletGetState", "TabletSetState", "TabletGetArea", "TabletSetArea", "TabletSysRequest",
        "TabletCommandEx", "TabletEnableCursor", "TabletGetStatus", "TabletSetMode", "TabletGetHwInfoV3", null, null, null,
    };

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
    internal static extern void* LoadLibraryW(string lpLibFileName);

    [DllImport("kernel32.dll", CharSet = CharSet.Ansi, ExactSpelling = true)]
    internal static extern void* GetProcAddress(void* hModule, string lpProcName);

    [DllImport("kernel32.dll", ExactSpelling = true)]
    internal static extern int FreeLibrary(void* hLibModule);

    internal delegate int MONITORENUMPROC(HMONITOR__* hMonitor, HDC__* hdc, tagRECT* lprc, MONITORLIST* pMonList);

    /// <summary>
    /// MonitorEnumProc as a native callback; kept in a static so the thunk outlives the enumeration.
    /// </summary>
    private static readonly MONITORENUMPROC s_monitorEnumProc = MonitorEnumProc;

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int EnumDisplayMonitors(HDC__* hdc, tagRECT* lprcClip, MONITORENUMPROC lpfnEnum, MONITORLIST* dwData);

    [DllImport("user32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
    internal static extern int EnumDisplayDevicesW(char* lpDevice, uint iDevNum, _DISPLAY_DEVICEW* lpDisplayDevice, uint dwFlags);

    internal static CWinTabLibMan* CWinTabLibMan_GetInstance()
    {
        return WinTabLibraryManager();
    }

    internal static CLibInfo* CWinTabLibMan_GetLibInfo(CWinTabLibMan* b)
    {
        return GetLibInfo(b);
    }

    internal static void CWinTabLibMan_ReleaseInstance(CWinTabLibMan* b)
    {
        FreeWinTabLibMan(b);
    }

    /// <summary>
    /// Loads the driver library once and fills the 26 slots from its exports. Returns CLibInfo_CheckRequiredFunctions: 0 when slots 0..5 are
    /// present, 2 otherwise (also when the library cannot be loaded).
    /// </summary>
    internal static int CWinTabLibMan_LoadLibrary(CWinTabLibMan* manager)
    {
        CLibInfo* b = CWinTabLibMan_GetLibInfo(manager);
        if (!CLibInfo_IsLoaded(b))
        {
            void* module = LoadLibraryW(TabletDriverLib);
            if (module != null)
            {
                *(void**)((byte*)b + 26 * sizeof(void*)) = module;
                for (int i = 0; i < 26; i++)
                    ((void**)b)[i] = s_libExports[i] == null ? null : GetProcAddress(module, s_libExports[i]);
            }
        }
        return CLibInfo_CheckRequiredFunctions(b);
    }

    /// <summary>
    /// CLibInfo constructor: clears the 26 slots and the module handle; nothing is loaded yet.
    /// </summary>
    internal static void CLibInfo_Construct(CLibInfo* b)
    {
        for (int i = 0; i < 28; i++)
            ((void**)b)[i] = null;
    }

    /// <summary>
    /// Frees the loaded library, then clears the slots and the handle.
    /// </summary>
    internal static void CLibInfo_UnloadLibrary(CLibInfo* b)
    {
        if (CLibInfo_IsLoaded(b))
            FreeLibrary(*(void**)((byte*)b + 26 * sizeof(void*)));
        CLibInfo_Construct(b);
    }

    /// <summary>
    /// Loaded, with the required slots present.
    /// </summary>
    internal static bool CLibInfo_IsLibLoaded(CLibInfo* b)
    {
        return CLibInfo_IsLoaded(b) && CLibInfo_CheckRequiredFunctions(b) == 0;
    }

    // Entry wrappers: each calls its slot and returns 0 (or does nothing) when the slot is empty.
    internal static void CLibInfo_TabletReset(CLibInfo* b, int h)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 0);
        if (f != null)
            ((delegate* unmanaged[Cdecl]<int, void>)f)(h);
    }

    internal static int CLibInfo_TabletGetInfo(CLibInfo* b, int h, tagTABLETINFOEXV2* lpTabletInfoEx)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 1);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagTABLETINFOEXV2*, int>)f)(h, lpTabletInfoEx);
    }

    internal static int CLibInfo_TabletSetInfo(CLibInfo* b, int h, tagTABLETINFOEXV2* lpTabletInfoEx)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 2);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagTABLETINFOEXV2*, int>)f)(h, lpTabletInfoEx);
    }

    internal static int CLibInfo_TabletGetHwInfo(CLibInfo* b, int h, tagHAREWAREINFOEXV3* lpHwInfoEx)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 3);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagHAREWAREINFOEXV3*, int>)f)(h, lpHwInfoEx);
    }

    internal static int CLibInfo_TabletGetHwInfoV2(CLibInfo* b, int h, tagHAREWAREINFOEXV3* lpHwInfoExV2)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 4);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagHAREWAREINFOEXV3*, int>)f)(h, lpHwInfoExV2);
    }

    internal static int CLibInfo_TabletGetProtectData(CLibInfo* b, int h, tagPROTECTDATA* lpProtectData)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 5);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagPROTECTDATA*, int>)f)(h, lpProtectData);
    }

    internal static int CLibInfo_TabletSetFlags(CLibInfo* b, int h, uint dwFlag)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 6);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, uint, int>)f)(h, dwFlag);
    }

    internal static int CLibInfo_TabletGetKeys(CLibInfo* b, int h, TBLFKEYSEXV2* pFKeys, uint dwFlag)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 7);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, TBLFKEYSEXV2*, uint, int>)f)(h, pFKeys, dwFlag);
    }

    internal static int CLibInfo_TabletGetName(CLibInfo* b, int h, sbyte* lpName)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 8);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, sbyte*, int>)f)(h, lpName);
    }

    internal static uint CLibInfo_TabletGetValue(CLibInfo* b, int h, int nIdx, int bCreate)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 9);
        return f == null ? 0u : ((delegate* unmanaged[Cdecl]<int, int, int, uint>)f)(h, nIdx, bCreate);
    }

    internal static int CLibInfo_TabletCommand(CLibInfo* b, int h, uint uType, void* pData)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 10);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, uint, void*, int>)f)(h, uType, pData);
    }

    internal static int CLibInfo_TabletGetDeviceCount(CLibInfo* b)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 11);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int>)f)();
    }

    internal static int CLibInfo_TabletIsPresent(CLibInfo* b, int h)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 12);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, int>)f)(h);
    }

    internal static int CLibInfo_TabletIsPresent(CLibInfo* b, void* hTablet)
    {
        return CLibInfo_TabletIsPresent(b, (int)(nint)hTablet);
    }

    internal static int CLibInfo_TabletGetState(CLibInfo* b, int h, uint* pdwState)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 13);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, uint*, int>)f)(h, pdwState);
    }

    internal static int CLibInfo_TabletSetState(CLibInfo* b, int h, uint dwState)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 14);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, uint, int>)f)(h, dwState);
    }

    internal static int CLibInfo_TabletGetArea(CLibInfo* b, int h, tagRECT* pRect)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 15);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagRECT*, int>)f)(h, pRect);
    }

    internal static int CLibInfo_TabletSetArea(CLibInfo* b, int h, tagRECT Rect)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 16);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagRECT, int>)f)(h, Rect);
    }

    /// <summary>
    /// System request 257..270 (see the stand-in's list); the int and bool forms pass their value as the pointer.
    /// </summary>
    internal static ushort CLibInfo_TabletSysRequest(CLibInfo* b, uint uReq, void* pData, void* pData2)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 17);
        return f == null ? (ushort)0 : ((delegate* unmanaged[Cdecl]<uint, void*, void*, ushort>)f)(uReq, pData, pData2);
    }

    internal static ushort CLibInfo_TabletSysRequest(CLibInfo* b, uint uReq, int nData, int nData2)
    {
        return CLibInfo_TabletSysRequest(b, uReq, (void*)nData, (void*)nData2);
    }

    internal static ushort CLibInfo_TabletSysRequest(CLibInfo* b, uint uReq, bool bData, int nData2)
    {
        return CLibInfo_TabletSysRequest(b, uReq, bData ? 1 : 0, nData2);
    }

    internal static int CLibInfo_TabletCommandEx(CLibInfo* b, int h, uint uType, void* pData, void* pData2)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 18);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, uint, void*, void*, int>)f)(h, uType, pData, pData2);
    }

    internal static int CLibInfo_TabletCommandEx(CLibInfo* b, void* hTablet, uint uType, void* pData, void* pData2)
    {
        return CLibInfo_TabletCommandEx(b, (int)(nint)hTablet, uType, pData, pData2);
    }

    internal static int CLibInfo_CheckTabletPresent(CLibInfo* b, int hTablet)
    {
        return CLibInfo_CheckTabletPresent(b, (void*)hTablet);
    }

    internal static void CLibInfo_TabletEnableCursor(CLibInfo* b, bool bEnabled)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 19);
        if (f != null)
            ((delegate* unmanaged[Cdecl]<int, void>)f)(bEnabled ? 1 : 0);
    }

    internal static int CLibInfo_TabletGetStatus(CLibInfo* b)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 20);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int>)f)();
    }

    internal static void CLibInfo_TabletSetMode(CLibInfo* b, int nType)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 21);
        if (f != null)
            ((delegate* unmanaged[Cdecl]<int, void>)f)(nType);
    }

    internal static int CLibInfo_TabletGetHwInfoV3(CLibInfo* b, void* hTablet, tagHAREWAREINFOEXV3* lpHwInfoExV3)
    {
        void* f = CLibInfo_GetFunctionPointer(b, 22);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagHAREWAREINFOEXV3*, int>)f)((int)(nint)hTablet, lpHwInfoExV3);
    }

    internal static int CDevice_TabletCommand(CDevice* b, uint uType, int nData)
    {
        return CDevice_TabletCommand(b, uType, (void*)nData);
    }

    /// <summary>
    /// CSysDevMan constructor: clears the block, sets the display search option to "not set" (4), constructs the
    /// embedded lists and the calibration object, and adds the default virtual keys.
    /// </summary>
    internal static CSysDevMan* CSysDevMan_Construct(CSysDevMan* b)
    {
        ZeroBlock(b, 20484);
        *(int*)((byte*)b + 64) = 4;
        CCalibrationObj_Construct(CSysDevMan_GetCalibrationObj(b));
        ConstructPtrList(CSysDevMan_GetListDeviceEvent(b));
        ConstructPtrList((CPtrList*)GetPenWinListMgrUsed(b));
        ConstructPtrList(CVKeyMan_GetList(GetVKeyMan(b)));
        ConstructPtrList((CPtrList*)GetActListManager(b));
        ConstructPtrList(GetListActMenuMgr(b));
        CVKeyMan_AddDefaults(GetVKeyMan(b));
        return b;
    }

    /// <summary>
    /// Device of driver index nIdx: the listed one, else (library loaded, nIdx below the driver's count) a new device
    /// on the handle that request 264 gives for the index, added to the list. Null when there is no such device.
    /// </summary>
    internal static CDevice* CSysDevMan_GetOrCreateDevice(CSysDevMan* b, int nIdx)
    {
        if (CSysDevMan_IsValidDeviceIndex(b, nIdx))
            return CSysDevMan_GetDeviceAt(b, nIdx);
        CLibInfo* lib = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
        if (!CLibInfo_IsLoaded(lib) || nIdx < 0 || nIdx >= CLibInfo_TabletGetDeviceCount(lib))
            return null;
        ushort hTablet = CLibInfo_TabletSysRequest(lib, 264u, nIdx, 0);
        if (hTablet == 0)
            return null;
        CDevice* device = CSysDevMan_CreateDevice(b, (void*)hTablet, (uint)nIdx);
        if (device != null)
            CSysDevMan_AddDevice(b, device);
        return device;
    }

    /// <summary>
    /// Applies the selected device: its flags (CDevice_ApplyFlags) and the cached enabled flag and primary (CSysDevMan_ApplyEnabledPrimary) go to the driver.
    /// Returns 1 for a null device, otherwise 0.
    /// </summary>
    internal static int CSysDevMan_ApplyDevice(CSysDevMan* b, CDevice* pDev)
    {
        if (pDev == null)
            return 1;
        CDevice_ApplyFlags(pDev);
        CSysDevMan_ApplyEnabledPrimary(b);
        return 0;
    }

    /// <summary>
    /// Monitor count, after a fresh enumeration.
    /// </summary>
    internal static int CSysDevMan_GetMonitorCount(CSysDevMan* b)
    {
        CMonitorMgr_EnumMonitors(CSysDevMan_GetMonitorMgr(b));
        return *(int*)CSysDevMan_GetMonitorList(b);
    }

    /// <summary>
    /// Refills the monitor list (MonitorEnumProc per monitor) and stores at +4 the rectangle that holds them all (monitor 0 of CDevice_SetClientMonitor).
    /// </summary>
    internal static void CMonitorMgr_EnumMonitors(CMonitorMgr* b)
    {
        MONITORLIST* list = CMonitorMgr_GetMonitorList(b);
        *(int*)list = 0;
        EnumDisplayMonitors(null, null, s_monitorEnumProc, list);
        int* all = (int*)((byte*)list + 4);
        for (int i = 0; i < *(int*)list; i++)
        {
            int* rc = (int*)((byte*)list + 20 + i * 104 + 4);
            for (int k = 0; k < 4; k++)
                all[k] = i == 0 ? rc[k] : k < 2 ? Math.Min(all[k], rc[k]) : Math.Max(all[k], rc[k]);
        }
    }

    /// <summary>
    /// Fills the display slots with the display devices that pass search option nSearchOption (CDisplayDevMgr_MatchesSearchOption) and keeps the option.
    /// </summary>
    internal static void CDisplayDevMgr_EnumDisplayDevices(CDisplayDevMgr* b, int nSearchOption)
    {
        CDisplayDevMgr_Reset(b);
        int slot = 0;
        for (uint i = 0; slot < 16; i++)
        {
            CDisplayInfo* info = CDisplayInfo_Construct((CDisplayInfo*)@new(1100u));
            if (EnumDisplayDevicesW(null, i, CDisplayInfo_GetDisplayDevice(info), 0) == 0)
            {
                delete(info);
                break;
            }
            if (CDisplayDevMgr_MatchesSearchOption(b, info, nSearchOption))
                CDisplayDevMgr_DisplayInfo(b, slot++, false, info);
            else
                delete(info);
        }
        CDisplayDevMgr_SearchOption(b, false, nSearchOption);
    }

    /// <summary>
    /// Clears the DISPLAY_DEVICEW part (840 bytes, cb set) and the flags after it.
    /// </summary>
    internal static void CDisplayInfo_ClearDisplayDevice(CDisplayInfo* b)
    {
        ZeroBlock(b, 844);
        *(int*)b = 840;
    }

    /// <summary>
    /// CDevice constructor: clears the 8032 bytes, keeps the driver handle at +0 (32-bit, as every forwarder reads it)
    /// and the driver index at +4.
    /// </summary>
    internal static CDevice* CDevice_Construct(CDevice* b, void* hTablet, uint nID)
    {
        ZeroBlock(b, 8032);
        *(int*)b = (int)(nint)hTablet;
        *(uint*)((byte*)b + 4) = nID;
        return b;
    }

    /// <summary>
    /// CDevice destructor: the device owns no memory of its own.
    /// </summary>
    internal static void CDevice_Destruct(CDevice* b)
    {
    }

    /// <summary>
    /// Copies the source device into the working device.
    /// </summary>
    internal static void CDevice_CopyFrom(CDevice* pDst, CDevice* pSrc)
    {
        if (pDst != null && pSrc != null && pDst != pSrc)
            Buffer.MemoryCopy(pSrc, pDst, 8032, 8032);
    }

    /// <summary>
    /// Re-reads the device from the driver: tablet info (+8), hardware info (+960) and the key tables (+1016, with
    /// the extra table), then the properties (+6908, with the saved ones). Returns 0 when the driver does not report
    /// the device present.
    /// </summary>
    internal static int CDevice_Refresh(CDevice* b)
    {
        if (CDevice_IsPresent(b) == 0)
            return 0;
        CDevice_TabletGetInfo(b, (tagTABLETINFOEXV2*)((byte*)b + 8));
        CDevice_UpdateHardwareInfo(b);
        CDevice_TabletGetKeys(b, (TBLFKEYSEXV2*)((byte*)b + 1016), 1u);
        CDevDataObj_Load(CDevice_GetDevDataObj(b), b);
        return 1;
    }

    /// <summary>
    /// Maps the device to monitor nMonitor (0 = all monitors, see CDevice_SetClientMonitor).
    /// </summary>
    internal static int CDevice_MapToMonitor(CDevice* b, int nMonitor)
    {
        CDevice_SetClientMonitor(b, (uint)nMonitor, null);
        return (int)CDevice_GetClientMonitor(b);
    }

    /// <summary>
    /// Re-reads the hardware info block (+960) from the driver.
    /// </summary>
    internal static int CDevice_UpdateHardwareInfo(CDevice* b)
    {
        return CDevice_GetHwInfoV3(b, (tagHAREWAREINFOEXV3*)((byte*)b + 960));
    }

    /// <summary>
    /// The dial (wheel) API needs Windows 10 version 1607 (build 14393) or later.
    /// </summary>
    internal static bool IsDialApiAvailable()
    {
        OperatingSystem os = Environment.OSVersion;
        return os.Platform == PlatformID.Win32NT && os.Version >= new Version(10, 0, 14393);
    }
}

public partial struct CWinTabLibMan
{
    public unsafe int CWinTabLibMan_LoadLibrary() { fixed (CWinTabLibMan* p = &this) return Module1.CWinTabLibMan_LoadLibrary(p); }
    public unsafe int CWinTabLibMan_ReleaseInstance() { fixed (CWinTabLibMan* p = &this) Module1.CWinTabLibMan_ReleaseInstance(p); return 0; }
    internal unsafe CLibInfo* CWinTabLibMan_GetLibInfo() { fixed (CWinTabLibMan* p = &this) return Module1.CWinTabLibMan_GetLibInfo(p); }
}

internal partial struct CLibInfo
{
    public unsafe int CLibInfo_TabletGetStatus() { fixed (CLibInfo* p = &this) return Module1.CLibInfo_TabletGetStatus(p); }
}

public partial struct CSysDevMan
{
    public unsafe CDevice* CSysDevMan_GetCurDevice() { fixed (CSysDevMan* p = &this) return Module1.CSysDevMan_GetCurDevice(p); }
    public unsafe void CSysDevMan_SetWorkDev(CDevice* pDev) { fixed (CSysDevMan* p = &this) Module1.CSysDevMan_SetWorkDev(p, pDev); }
    public unsafe void CSysDevMan_RefreshMonitorsAndDisplays() { fixed (CSysDevMan* p = &this) Module1.CSysDevMan_RefreshMonitorsAndDisplays(p); }
    public unsafe int CSysDevMan_LoadEnabledPrimary() { fixed (CSysDevMan* p = &this) Module1.CSysDevMan_LoadEnabledPrimary(p); return 0; }
    public unsafe int CSysDevMan_UpdateDevCount() { fixed (CSysDevMan* p = &this) return Module1.CSysDevMan_UpdateDevCount(p); }
    public unsafe CDevice* CSysDevMan_GetOrCreateDevice(int nIdx) { fixed (CSysDevMan* p = &this) return Module1.CSysDevMan_GetOrCreateDevice(p, nIdx); }
    public unsafe int UpdateSysDevMan(CDevice* pDev) { fixed (CSysDevMan* p = &this) return Module1.UpdateSysDevMan(p, pDev); }
    public unsafe int UpdateCursorActList() { fixed (CSysDevMan* p = &this) Module1.UpdateCursorActList(p); return 0; }
    public unsafe int CSysDevMan_ApplyDevice(CDevice* pDev) { fixed (CSysDevMan* p = &this) return Module1.CSysDevMan_ApplyDevice(p, pDev); }
    public unsafe int CSysDevMan_GetMonitorCount() { fixed (CSysDevMan* p = &this) return Module1.CSysDevMan_GetMonitorCount(p); }
    public unsafe bool AutoScroll(bool bGet, bool bOn) { fixed (CSysDevMan* p = &this) return Module1.AutoScroll(p, bGet, bOn); }
    public unsafe bool RestoreRemap() { fixed (CSysDevMan* p = &this) return Module1.RestoreRemap(p); }
}

public partial struct CDevice
{
    public unsafe CDevice* CDevice_Construct(void* hTablet, uint nID) { fixed (CDevice* p = &this) return Module1.CDevice_Construct(p, hTablet, nID); }
    public unsafe int CDevice_Refresh() { fixed (CDevice* p = &this) return Module1.CDevice_Refresh(p); }
    public unsafe int CDevice_MapToMonitor(int nMonitor) { fixed (CDevice* p = &this) return Module1.CDevice_MapToMonitor(p, nMonitor); }
    public unsafe bool CDevice_IsProDevice() { fixed (CDevice* p = &this) return Module1.CDevice_IsProDevice(p); }
    public unsafe int CDevice_UpdateHardwareInfo() { fixed (CDevice* p = &this) return Module1.CDevice_UpdateHardwareInfo(p); }
}
