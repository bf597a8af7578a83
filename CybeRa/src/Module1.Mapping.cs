using Microsoft.Win32;

unsafe partial class Module1
{
    /// <summary>
    /// Saved device properties (CDevice_SetProp with bSave): one REG_DWORD per property, named Prop plus its index.
    /// </summary>
    internal const string DevDataRegKey = "Software\\CybeRa\\DeviceData";

    /// <summary>
    /// Fills the 40 properties from the driver (value nIdx of the device), then lets a saved value win, so what
    /// CDevice_SetProp saved survives a new start. Every property the driver answers is a 32-bit value (type 4).
    /// </summary>
    internal static void CDevDataObj_Load(CDevDataObj* b, CDevice* pDev)
    {
        RegistryKey key = Registry.CurrentUser.OpenSubKey(DevDataRegKey);
        for (int i = 0; i < CDevDataObj_GetCount(b); i++)
        {
            CDevPropInfo* info = CDevDataObj_GetAt(b, i);
            uint value = CDevice_TabletGetValue(pDev, i, 0);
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
    internal static int CDevice_SetPressureOrg(CDevice* b)
    {
        return CDevice_TabletSetInfo(b, (tagTABLETINFOEXV2*)((byte*)b + 8));
    }

    /// <summary>
    /// Stores dwVal as property nProp (type 4, the shape CDevDataObj_GetDword reads) and, with bSave, saves it for the next start.
    /// Returns 0 for an index outside 0..39.
    /// </summary>
    internal static int CDevice_SetProp(CDevice* b, int nProp, uint dwVal, bool bSave)
    {
        CDevDataObj* data = CDevice_GetDevDataObj(b);
        if (!CDevDataObj_IsValidIndex(data, nProp))
        {
            return 0;
        }
        CDevPropInfo* info = CDevDataObj_GetAt(data, nProp);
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
    internal static uint CDevice_GetPressureInfo(CDevice* b)
    {
        uint value;
        if (!CDevDataObj_GetDword(CDevice_GetDevDataObj(b), 23, &value))
        {
            return 0;
        }
        return value;
    }

    /// <summary>
    /// Calibration can be sent when there is a calibration object and the first device knows command 1 (query 0
    /// with 1, the gate of SetCalibrationObj).
    /// </summary>
    internal static bool CSysDevMan_GetCalibrateCapability(CSysDevMan* b, CCalibrationObj* pobjCalib)
    {
        CDevice* device = CSysDevMan_GetDeviceAt(b, 0);
        return pobjCalib != null && device != null && CDevice_TabletCommand(device, 0u, 1) != 0;
    }

    /// <summary>
    /// Asks the first device which calibration it holds: command 1 without a block answers the method of the
    /// enabled calibration (1 = 4 points, 2 = other counts, 0 = none). The answer sets the per-method flags at
    /// 6784/6785 (CDevice_SetCalibMethodFlag); true when either is set.
    /// </summary>
    internal static bool CSysDevMan_IsCalibrated(CSysDevMan* b)
    {
        CDevice* device = CSysDevMan_GetDeviceAt(b, 0);
        if (device == null)
        {
            return false;
        }
        int method = CDevice_TabletCommand(device, 1u, null);
        CDevice_SetCalibMethodFlag(device, 1, method == 1 ? 1 : 0);
        CDevice_SetCalibMethodFlag(device, 2, method == 2 ? 1 : 0);
        return CDevice_GetCalibMethodFlag(device, 1) != 0 || CDevice_GetCalibMethodFlag(device, 2) != 0;
    }
}

public partial struct CSysDevMan
{
    public unsafe CCalibrationObj* CSysDevMan_GetCalibrationObj() { fixed (CSysDevMan* p = &this) return Module1.CSysDevMan_GetCalibrationObj(p); }
    public unsafe bool CSysDevMan_GetCalibrateCapability(CCalibrationObj* pobjCalib) { fixed (CSysDevMan* p = &this) return Module1.CSysDevMan_GetCalibrateCapability(p, pobjCalib); }
    public unsafe bool CSysDevMan_IsCalibrated() { fixed (CSysDevMan* p = &this) return Module1.CSysDevMan_IsCalibrated(p); }
}

public partial struct CDevice
{
    internal unsafe CDevDataObj* CDevice_GetDevDataObj() { fixed (CDevice* p = &this) return Module1.CDevice_GetDevDataObj(p); }
    public unsafe int CDevice_SetPressureOrg() { fixed (CDevice* p = &this) return Module1.CDevice_SetPressureOrg(p); }
    public unsafe int CDevice_SetProp(int nProp, uint dwVal, bool bSave) { fixed (CDevice* p = &this) return Module1.CDevice_SetProp(p, nProp, dwVal, bSave); }
    public unsafe uint CDevice_GetPressureInfo() { fixed (CDevice* p = &this) return Module1.CDevice_GetPressureInfo(p); }
}

internal partial struct CDevDataObj
{
    public unsafe CDevPropInfo* CDevDataObj_GetAt(int nIdx) { fixed (CDevDataObj* p = &this) return Module1.CDevDataObj_GetAt(p, nIdx); }
}
