global using static Module1;

using System;
using System.Runtime.InteropServices;

// The device path: the driver library manager (CWinTabLibMan = CLibInfo) and its entry wrappers, the device manager
// CSysDevMan and the CDevice refresh. The driver library is TabletDriver.dll; the export held by each of the 26 slots
// is listed in s_libExports (the wrappers below call them in the slot order mtl = 0 .. muk = 22).
unsafe partial class Module1
{
    internal static CWinTabLibMan* fwk;

    internal static CSysDevMan* fpy;

    /// <summary>
    /// The working device (x86: the pointer at CSysDevMan+20464, a 4-byte slot). CSysDevMan is the fpy singleton, so
    /// ncd, nce and ncf keep the pointer here.
    /// </summary>
    internal static CDevice* s_pWorkDev;

    /// <summary>
    /// The 16 display-info slots of CDisplayDevMgr (x86: 4-byte slots at its start), held here for mln.
    /// </summary>
    internal static CDisplayInfo*[] s_pDisplayInfo = new CDisplayInfo*[16];

    private const string TabletDriverLib = "TabletDriver.dll";

    /// <summary>
    /// Export name per slot; slots 0..5 are required (mtg), 12..16 gate mtx (muf), 23..25 are unused.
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
    /// mwx as a native callback; kept in a static so the thunk outlives the enumeration.
    /// </summary>
    private static readonly MONITORENUMPROC s_mwx = mwx;

    [DllImport("user32.dll", ExactSpelling = true)]
    internal static extern int EnumDisplayMonitors(HDC__* hdc, tagRECT* lprcClip, MONITORENUMPROC lpfnEnum, MONITORLIST* dwData);

    [DllImport("user32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
    internal static extern int EnumDisplayDevicesW(char* lpDevice, uint iDevNum, _DISPLAY_DEVICEW* lpDisplayDevice, uint dwFlags);

    internal static CWinTabLibMan* nnp()
    {
        return WinTabLibraryManager();
    }

    internal static CLibInfo* nnm(CWinTabLibMan* b)
    {
        return GetLibInfo(b);
    }

    internal static void nnq(CWinTabLibMan* b)
    {
        FreeWinTabLibMan(b);
    }

    /// <summary>
    /// Loads the driver library once and fills the 26 slots from its exports. Returns mtg: 0 when slots 0..5 are
    /// present, 2 otherwise (also when the library cannot be loaded).
    /// </summary>
    internal static int nnn(CWinTabLibMan* manager)
    {
        CLibInfo* b = nnm(manager);
        if (!msy(b))
        {
            void* module = LoadLibraryW(TabletDriverLib);
            if (module != null)
            {
                *(void**)((byte*)b + 26 * sizeof(void*)) = module;
                for (int i = 0; i < 26; i++)
                    ((void**)b)[i] = s_libExports[i] == null ? null : GetProcAddress(module, s_libExports[i]);
            }
        }
        return mtg(b);
    }

    /// <summary>
    /// CLibInfo constructor: clears the 26 slots and the module handle; nothing is loaded yet.
    /// </summary>
    internal static void msv(CLibInfo* b)
    {
        for (int i = 0; i < 28; i++)
            ((void**)b)[i] = null;
    }

    /// <summary>
    /// Frees the loaded library, then clears the slots and the handle.
    /// </summary>
    internal static void mta(CLibInfo* b)
    {
        if (msy(b))
            FreeLibrary(*(void**)((byte*)b + 26 * sizeof(void*)));
        msv(b);
    }

    /// <summary>
    /// Loaded, with the required slots present.
    /// </summary>
    internal static bool mtj(CLibInfo* b)
    {
        return msy(b) && mtg(b) == 0;
    }

    // Entry wrappers: each calls its slot and returns 0 (or does nothing) when the slot is empty.
    internal static void mtl(CLibInfo* b, int h)
    {
        void* f = mtd(b, 0);
        if (f != null)
            ((delegate* unmanaged[Cdecl]<int, void>)f)(h);
    }

    internal static int mtm(CLibInfo* b, int h, tagTABLETINFOEXV2* lpTabletInfoEx)
    {
        void* f = mtd(b, 1);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagTABLETINFOEXV2*, int>)f)(h, lpTabletInfoEx);
    }

    internal static int mtn(CLibInfo* b, int h, tagTABLETINFOEXV2* lpTabletInfoEx)
    {
        void* f = mtd(b, 2);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagTABLETINFOEXV2*, int>)f)(h, lpTabletInfoEx);
    }

    internal static int mto(CLibInfo* b, int h, tagHAREWAREINFOEXV3* lpHwInfoEx)
    {
        void* f = mtd(b, 3);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagHAREWAREINFOEXV3*, int>)f)(h, lpHwInfoEx);
    }

    internal static int mtp(CLibInfo* b, int h, tagHAREWAREINFOEXV3* lpHwInfoExV2)
    {
        void* f = mtd(b, 4);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagHAREWAREINFOEXV3*, int>)f)(h, lpHwInfoExV2);
    }

    internal static int mtq(CLibInfo* b, int h, tagPROTECTDATA* lpProtectData)
    {
        void* f = mtd(b, 5);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagPROTECTDATA*, int>)f)(h, lpProtectData);
    }

    internal static int mtr(CLibInfo* b, int h, uint dwFlag)
    {
        void* f = mtd(b, 6);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, uint, int>)f)(h, dwFlag);
    }

    internal static int mts(CLibInfo* b, int h, TBLFKEYSEXV2* pFKeys, uint dwFlag)
    {
        void* f = mtd(b, 7);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, TBLFKEYSEXV2*, uint, int>)f)(h, pFKeys, dwFlag);
    }

    internal static int mtt(CLibInfo* b, int h, sbyte* lpName)
    {
        void* f = mtd(b, 8);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, sbyte*, int>)f)(h, lpName);
    }

    internal static uint mtu(CLibInfo* b, int h, int nIdx, int bCreate)
    {
        void* f = mtd(b, 9);
        return f == null ? 0u : ((delegate* unmanaged[Cdecl]<int, int, int, uint>)f)(h, nIdx, bCreate);
    }

    internal static int mtv(CLibInfo* b, int h, uint uType, void* pData)
    {
        void* f = mtd(b, 10);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, uint, void*, int>)f)(h, uType, pData);
    }

    internal static int mtw(CLibInfo* b)
    {
        void* f = mtd(b, 11);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int>)f)();
    }

    internal static int mtx(CLibInfo* b, int h)
    {
        void* f = mtd(b, 12);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, int>)f)(h);
    }

    internal static int mtx(CLibInfo* b, void* hTablet)
    {
        return mtx(b, (int)(nint)hTablet);
    }

    internal static int mty(CLibInfo* b, int h, uint* pdwState)
    {
        void* f = mtd(b, 13);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, uint*, int>)f)(h, pdwState);
    }

    internal static int mtz(CLibInfo* b, int h, uint dwState)
    {
        void* f = mtd(b, 14);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, uint, int>)f)(h, dwState);
    }

    internal static int mua(CLibInfo* b, int h, tagRECT* pRect)
    {
        void* f = mtd(b, 15);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagRECT*, int>)f)(h, pRect);
    }

    internal static int mub(CLibInfo* b, int h, tagRECT Rect)
    {
        void* f = mtd(b, 16);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagRECT, int>)f)(h, Rect);
    }

    /// <summary>
    /// System request 257..270 (see the stand-in's list); the int and bool forms pass their value as the pointer.
    /// </summary>
    internal static ushort muc(CLibInfo* b, uint uReq, void* pData, void* pData2)
    {
        void* f = mtd(b, 17);
        return f == null ? (ushort)0 : ((delegate* unmanaged[Cdecl]<uint, void*, void*, ushort>)f)(uReq, pData, pData2);
    }

    internal static ushort muc(CLibInfo* b, uint uReq, int nData, int nData2)
    {
        return muc(b, uReq, (void*)nData, (void*)nData2);
    }

    internal static ushort muc(CLibInfo* b, uint uReq, bool bData, int nData2)
    {
        return muc(b, uReq, bData ? 1 : 0, nData2);
    }

    internal static int mud(CLibInfo* b, int h, uint uType, void* pData, void* pData2)
    {
        void* f = mtd(b, 18);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, uint, void*, void*, int>)f)(h, uType, pData, pData2);
    }

    internal static int mud(CLibInfo* b, void* hTablet, uint uType, void* pData, void* pData2)
    {
        return mud(b, (int)(nint)hTablet, uType, pData, pData2);
    }

    internal static int muf(CLibInfo* b, int hTablet)
    {
        return muf(b, (void*)hTablet);
    }

    internal static void muh(CLibInfo* b, bool bEnabled)
    {
        void* f = mtd(b, 19);
        if (f != null)
            ((delegate* unmanaged[Cdecl]<int, void>)f)(bEnabled ? 1 : 0);
    }

    internal static int mui(CLibInfo* b)
    {
        void* f = mtd(b, 20);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int>)f)();
    }

    internal static void muj(CLibInfo* b, int nType)
    {
        void* f = mtd(b, 21);
        if (f != null)
            ((delegate* unmanaged[Cdecl]<int, void>)f)(nType);
    }

    internal static int muk(CLibInfo* b, void* hTablet, tagHAREWAREINFOEXV3* lpHwInfoExV3)
    {
        void* f = mtd(b, 22);
        return f == null ? 0 : ((delegate* unmanaged[Cdecl]<int, tagHAREWAREINFOEXV3*, int>)f)((int)(nint)hTablet, lpHwInfoExV3);
    }

    internal static int mdz(CDevice* b, uint uType, int nData)
    {
        return mdz(b, uType, (void*)nData);
    }

    /// <summary>
    /// CSysDevMan constructor: clears the block, sets the display search option to "not set" (4), constructs the
    /// embedded lists and the calibration object, and adds the default virtual keys.
    /// </summary>
    internal static CSysDevMan* nau(CSysDevMan* b)
    {
        ZeroBlock(b, 20484);
        *(int*)((byte*)b + 64) = 4;
        lzb(nav(b));
        ConstructPtrList(nay(b));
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
    internal static CDevice* nbz(CSysDevMan* b, int nIdx)
    {
        if (nbb(b, nIdx))
            return nbg(b, nIdx);
        CLibInfo* lib = nnm(nnp());
        if (!msy(lib) || nIdx < 0 || nIdx >= mtw(lib))
            return null;
        ushort hTablet = muc(lib, 264u, nIdx, 0);
        if (hTablet == 0)
            return null;
        CDevice* device = ncc(b, (void*)hTablet, (uint)nIdx);
        if (device != null)
            nbi(b, device);
        return device;
    }

    /// <summary>
    /// Applies the selected device: its flags (mej) and the cached enabled flag and primary (nbs) go to the driver.
    /// Returns 1 for a null device, otherwise 0.
    /// </summary>
    internal static int ndl(CSysDevMan* b, CDevice* pDev)
    {
        if (pDev == null)
            return 1;
        mej(pDev);
        nbs(b);
        return 0;
    }

    /// <summary>
    /// Monitor count, after a fresh enumeration.
    /// </summary>
    internal static int nfj(CSysDevMan* b)
    {
        mww(naz(b));
        return *(int*)ncg(b);
    }

    /// <summary>
    /// Refills the monitor list (mwx per monitor) and stores at +4 the rectangle that holds them all (monitor 0 of mep).
    /// </summary>
    internal static void mww(CMonitorMgr* b)
    {
        MONITORLIST* list = mwv(b);
        *(int*)list = 0;
        EnumDisplayMonitors(null, null, s_mwx, list);
        int* all = (int*)((byte*)list + 4);
        for (int i = 0; i < *(int*)list; i++)
        {
            int* rc = (int*)((byte*)list + 20 + i * 104 + 4);
            for (int k = 0; k < 4; k++)
                all[k] = i == 0 ? rc[k] : k < 2 ? Math.Min(all[k], rc[k]) : Math.Max(all[k], rc[k]);
        }
    }

    /// <summary>
    /// Fills the display slots with the display devices that pass search option nSearchOption (mma) and keeps the option.
    /// </summary>
    internal static void mlz(CDisplayDevMgr* b, int nSearchOption)
    {
        mlv(b);
        int slot = 0;
        for (uint i = 0; slot < 16; i++)
        {
            CDisplayInfo* info = mnn((CDisplayInfo*)@new(1100u));
            if (EnumDisplayDevicesW(null, i, mnq(info), 0) == 0)
            {
                delete(info);
                break;
            }
            if (mma(b, info, nSearchOption))
                mln(b, slot++, false, info);
            else
                delete(info);
        }
        mlp(b, false, nSearchOption);
    }

    /// <summary>
    /// Clears the DISPLAY_DEVICEW part (840 bytes, cb set) and the flags after it.
    /// </summary>
    internal static void mnp(CDisplayInfo* b)
    {
        ZeroBlock(b, 844);
        *(int*)b = 840;
    }

    /// <summary>
    /// CDevice constructor: clears the 8032 bytes, keeps the driver handle at +0 (32-bit, as every forwarder reads it)
    /// and the driver index at +4.
    /// </summary>
    internal static CDevice* mdm(CDevice* b, void* hTablet, uint nID)
    {
        ZeroBlock(b, 8032);
        *(int*)b = (int)(nint)hTablet;
        *(uint*)((byte*)b + 4) = nID;
        return b;
    }

    /// <summary>
    /// CDevice destructor: the device owns no memory of its own.
    /// </summary>
    internal static void mdn(CDevice* b)
    {
    }

    /// <summary>
    /// Copies the source device into the working device.
    /// </summary>
    internal static void mdo(CDevice* pDst, CDevice* pSrc)
    {
        if (pDst != null && pSrc != null && pDst != pSrc)
            Buffer.MemoryCopy(pSrc, pDst, 8032, 8032);
    }

    /// <summary>
    /// Re-reads the device from the driver: tablet info (+8), hardware info (+960) and the key tables (+1016, with
    /// the extra table), then the properties (+6908, with the saved ones). Returns 0 when the driver does not report
    /// the device present.
    /// </summary>
    internal static int mgb(CDevice* b)
    {
        if (mea(b) == 0)
            return 0;
        mdq(b, (tagTABLETINFOEXV2*)((byte*)b + 8));
        mhl(b);
        mdw(b, (TBLFKEYSEXV2*)((byte*)b + 1016), 1u);
        CDevDataObj_Load(mfm(b), b);
        return 1;
    }

    /// <summary>
    /// Maps the device to monitor nMonitor (0 = all monitors, see mep).
    /// </summary>
    internal static int mgn(CDevice* b, int nMonitor)
    {
        mep(b, (uint)nMonitor, null);
        return (int)mff(b);
    }

    /// <summary>
    /// Re-reads the hardware info block (+960) from the driver.
    /// </summary>
    internal static int mhl(CDevice* b)
    {
        return mhk(b, (tagHAREWAREINFOEXV3*)((byte*)b + 960));
    }

    /// <summary>
    /// The dial (wheel) API needs Windows 10 version 1607 (build 14393) or later.
    /// </summary>
    internal static bool req()
    {
        OperatingSystem os = Environment.OSVersion;
        return os.Platform == PlatformID.Win32NT && os.Version >= new Version(10, 0, 14393);
    }
}

public partial struct CWinTabLibMan
{
    public unsafe int nnn() { fixed (CWinTabLibMan* p = &this) return Module1.nnn(p); }
    public unsafe int nnq() { fixed (CWinTabLibMan* p = &this) Module1.nnq(p); return 0; }
    internal unsafe CLibInfo* nnm() { fixed (CWinTabLibMan* p = &this) return Module1.nnm(p); }
}

internal partial struct CLibInfo
{
    public unsafe int mui() { fixed (CLibInfo* p = &this) return Module1.mui(p); }
}

public partial struct CSysDevMan
{
    public unsafe CDevice* nbu() { fixed (CSysDevMan* p = &this) return Module1.nbu(p); }
    public unsafe void ncf(CDevice* pDev) { fixed (CSysDevMan* p = &this) Module1.ncf(p, pDev); }
    public unsafe void nci() { fixed (CSysDevMan* p = &this) Module1.nci(p); }
    public unsafe int nbr() { fixed (CSysDevMan* p = &this) Module1.nbr(p); return 0; }
    public unsafe int nbn() { fixed (CSysDevMan* p = &this) return Module1.nbn(p); }
    public unsafe CDevice* nbz(int nIdx) { fixed (CSysDevMan* p = &this) return Module1.nbz(p, nIdx); }
    public unsafe int ncj(CDevice* pDev) { fixed (CSysDevMan* p = &this) return Module1.UpdateSysDevMan(p, pDev); }
    public unsafe int ncv() { fixed (CSysDevMan* p = &this) Module1.UpdateCursorActList(p); return 0; }
    public unsafe int ndl(CDevice* pDev) { fixed (CSysDevMan* p = &this) return Module1.ndl(p, pDev); }
    public unsafe int nfj() { fixed (CSysDevMan* p = &this) return Module1.nfj(p); }
    public unsafe bool nde(bool bGet, bool bOn) { fixed (CSysDevMan* p = &this) return Module1.AutoScroll(p, bGet, bOn); }
    public unsafe bool ndf() { fixed (CSysDevMan* p = &this) return Module1.RestoreRemap(p); }
}

public partial struct CDevice
{
    public unsafe CDevice* mdm(void* hTablet, uint nID) { fixed (CDevice* p = &this) return Module1.mdm(p, hTablet, nID); }
    public unsafe int mgb() { fixed (CDevice* p = &this) return Module1.mgb(p); }
    public unsafe int mgn(int nMonitor) { fixed (CDevice* p = &this) return Module1.mgn(p, nMonitor); }
    public unsafe bool mhg() { fixed (CDevice* p = &this) return Module1.mhg(p); }
    public unsafe int mhl() { fixed (CDevice* p = &this) return Module1.mhl(p); }
}
