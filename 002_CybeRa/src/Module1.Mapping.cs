using Microsoft.Win32;

unsafe partial class Module1
{
    /// <summary>
    /// Saved device properties (mhi with bSave): one REG_DWORD per property, named Prop plus its index.
    /// </summary>
    internal const string DevDataRegKey = "Software\\CybeRa\\DeviceData";

    /// <summary>
    /// Fills the 40 properties from the driver (value nIdx of the device), then lets a saved value win, so what
    /// mhi saved survives a new start. Every property the driver answers is a 32-bit value (type 4).
    /// </summary>
    internal static void CDevDataObj_Load(CDevDataObj* b, CDevice* pDev)
    {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(DevDataRegKey);
        for (int i = 0; i < mjx(b); i++)
        {
            CDevPropInfo* info = mka(b, i);
            uint value = mdy(pDev, i, 0);
            object saved = key?.GetValue("Prop" + i);
            if (saved is int)
            {
                value = (uint)(int)saved;
            }
            *(int*)((byte*)info + 12) = 4;
            *(int*)((byte*)info + 16) = (int)value;
        }
        key?.Close();
    }

    /// <summary>
    /// Hands the pressure origin (+126, inside the tablet-info block at +8) back to the driver.
    /// </summary>
    internal static int mgo(CDevice* b)
    {
        return mdr(b, (tagTABLETINFOEXV2*)((byte*)b + 8));
    }

    /// <summary>
    /// Stores dwVal as property nProp (type 4, the shape mkc reads) and, with bSave, saves it for the next start.
    /// Returns 0 for an index outside 0..39.
    /// </summary>
    internal static int mhi(CDevice* b, int nProp, uint dwVal, bool bSave)
    {
        CDevDataObj* data = mfm(b);
        if (!mjw(data, nProp))
        {
            return 0;
        }
        CDevPropInfo* info = mka(data, nProp);
        *(int*)((byte*)info + 12) = 4;
        *(int*)((byte*)info + 16) = (int)dwVal;
        if (bSave)
        {
            RegistryKey key = Registry.CurrentUser.CreateSubKey(DevDataRegKey);
            key.SetValue("Prop" + nProp, (int)dwVal, RegistryValueKind.DWord);
            key.Close();
        }
        return 1;
    }

    /// <summary>
    /// The pressure curve value: property 23, or 0 when it is not set.
    /// </summary>
    internal static uint mhj(CDevice* b)
    {
        uint value;
        if (!mkc(mfm(b), 23, &value))
        {
            return 0;
        }
        return value;
    }

    /// <summary>
    /// Calibration can be sent when there is a calibration object and the first device knows command 1 (query 0
    /// with 1, the gate of SetCalibrationObj).
    /// </summary>
    internal static bool nfb(CSysDevMan* b, CCalibrationObj* pobjCalib)
    {
        CDevice* device = nbg(b, 0);
        return pobjCalib != null && device != null && mdz(device, 0u, 1) != 0;
    }

    /// <summary>
    /// Asks the first device which calibration it holds: command 1 without a block answers the method of the
    /// enabled calibration (1 = 4 points, 2 = other counts, 0 = none). The answer sets the per-method flags at
    /// 6784/6785 (mfc); true when either is set.
    /// </summary>
    internal static bool nfg(CSysDevMan* b)
    {
        CDevice* device = nbg(b, 0);
        if (device == null)
        {
            return false;
        }
        int method = mdz(device, 1u, null);
        mfc(device, 1, method == 1 ? 1 : 0);
        mfc(device, 2, method == 2 ? 1 : 0);
        return mfb(device, 1) != 0 || mfb(device, 2) != 0;
    }
}

public partial struct CSysDevMan
{
    public unsafe CCalibrationObj* nav() { fixed (CSysDevMan* p = &this) return Module1.nav(p); }
    public unsafe bool nfb(CCalibrationObj* pobjCalib) { fixed (CSysDevMan* p = &this) return Module1.nfb(p, pobjCalib); }
    public unsafe bool nfg() { fixed (CSysDevMan* p = &this) return Module1.nfg(p); }
}

public partial struct CDevice
{
    internal unsafe CDevDataObj* mfm() { fixed (CDevice* p = &this) return Module1.mfm(p); }
    public unsafe int mgo() { fixed (CDevice* p = &this) return Module1.mgo(p); }
    public unsafe int mhi(int nProp, uint dwVal, bool bSave) { fixed (CDevice* p = &this) return Module1.mhi(p, nProp, dwVal, bSave); }
    public unsafe uint mhj() { fixed (CDevice* p = &this) return Module1.mhj(p); }
}

internal partial struct CDevDataObj
{
    public unsafe CDevPropInfo* mka(int nIdx) { fixed (CDevDataObj* p = &this) return Module1.mka(p, nIdx); }
}
