using System;
using System.IO;
using CybeRa;

/// <summary>
/// Example of the library as its caller uses it: start it, ask the device, re-read the device after its description
/// changed, release it and start again. ShowKeys, ShowPenAndLanguages and ShowMappingCalibration (own files) then
/// show the other parts on the restarted library.
/// </summary>
static partial class Program
{
    /// <summary>
    /// A partial method with no implementing declaration is dropped together with its calls. Each
    /// of these three is implemented in its own file.
    /// </summary>
    static partial void ShowKeys(PrilaFenEx lib);

    static partial void ShowPenAndLanguages(PrilaFenEx lib);

    static partial void ShowMappingCalibration(PrilaFenEx lib);

    /// <summary>
    /// The first instance checks the device and the re-read. A new instance then runs the other
    /// sections.
    /// </summary>
    static int Main()
    {
        PrilaFenEx lib = new PrilaFenEx();
        int result = lib.InitLib();
        Console.WriteLine("InitLib: " + result);
        Console.WriteLine("IsLibInitiated: " + lib.IsLibInitiated());
        // A failed start ends the run with InitLib's result as the exit code, and the instance is
        // still released.
        if (result != 0)
        {
            lib.Dispose();
            return result;
        }
        ShowDevice(lib);
        ShowReread(lib);
        lib.Dispose();
        Console.WriteLine("Dispose, then IsLibInitiated: " + lib.IsLibInitiated());

        lib = new PrilaFenEx();
        Console.WriteLine("restart: InitLib: " + lib.InitLib() + ", IsLibInitiated: " + lib.IsLibInitiated());
        ShowKeys(lib);
        ShowPenAndLanguages(lib);
        ShowMappingCalibration(lib);
        lib.Dispose();
        return 0;
    }

    static void ShowDevice(PrilaFenEx lib)
    {
        Console.WriteLine("IsDeviceConnected: " + lib.IsDeviceConnected());
        Console.WriteLine("GetDevIsTrue: " + lib.GetDevIsTrue());
        Console.WriteLine("GetDeviceStatusEx: " + lib.GetDeviceStatusEx());
        Console.WriteLine("GetDevRange: " + lib.GetDevRange());
        Console.WriteLine("GetMaxPressureVal: " + lib.GetMaxPressureVal());
        Console.WriteLine("HaveSlider: " + lib.HaveSlider());
        Console.WriteLine("IsProDevice: " + lib.IsProDevice());
        Console.WriteLine("GetMonitorCount: " + lib.GetMonitorCount());
        // -1 shows the result for a type outside any valid range.
        Console.WriteLine("IsValidFirmType(0): " + lib.IsValidFirmType(0) + ", (-1): " + lib.IsValidFirmType(-1));
        Console.WriteLine("IsDialSupportedOnOS: " + lib.IsDialSupportedOnOS());
        Console.WriteLine("CanSupportTabletFeature: " + lib.CanSupportTabletFeature());
        Console.WriteLine("ConfigTabletPC(get): " + lib.ConfigTabletPC(true, false));
        // The setting is turned on and then off, so it ends off whatever it was before.
        Console.WriteLine("ConfigTabletPC(set on): " + lib.ConfigTabletPC(false, true));
        Console.WriteLine("ConfigTabletPC(set off): " + lib.ConfigTabletPC(false, false));
        // A default CTabletInfo. Layout shows the same call for a chosen type and style.
        CTabletInfo info = new CTabletInfo();
        Console.WriteLine("CTabletInfo: IsDynamicProfile " + info.IsDynamicProfile() + ", GetCalibLayoutStyle "
            + info.GetCalibLayoutStyle() + ", type 4: " + Layout(4, 0) + ", tablet (style 2): " + Layout(4, 2));
    }

    static int Layout(int devType, int deviceStyle)
    {
        CTabletInfo info = new CTabletInfo();
        info.m_nDevType = devType;
        info.m_nDeviceStyle = deviceStyle;
        return info.GetCalibLayoutStyle();
    }

    /// <summary>
    /// Writes a copy of the device description with other values, points TABLET_DEVICE at it and shows that the
    /// re-reading calls pick the new values up; then puts the description back.
    /// </summary>
    static void ShowReread(PrilaFenEx lib)
    {
        string saved = Environment.GetEnvironmentVariable("TABLET_DEVICE");
        // With the variable unset, the description is read from device.ini next to the executable.
        string source = string.IsNullOrEmpty(saved) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "device.ini") : saved;
        // GetTempFileName creates the empty file, which the finally block always deletes.
        string changed = Path.GetTempFileName();
        try
        {
            string[] lines = File.ReadAllLines(source);
            for (int i = 0; i < lines.Length; i++)
            {
                // A line without '=' yields its whole text as the key, so it is kept unchanged.
                string key = lines[i].Split('=')[0].Trim();
                if (key == "max_pressure")
                    lines[i] = "max_pressure = 4095";
                else if (key == "range_x")
                    lines[i] = "range_x = 44704";
            }
            // Keys missing from the source are not added, so only values the source already sets
            // change.
            File.WriteAllLines(changed, lines);
            Environment.SetEnvironmentVariable("TABLET_DEVICE", changed);
            Console.WriteLine("description changed: max_pressure = 4095, range_x = 44704");
            // These values are read before any re-read call, so they can be compared with the ones
            // after.
            Console.WriteLine("  before re-reading: GetMaxPressureVal " + lib.GetMaxPressureVal() + ", GetDevRange " + lib.GetDevRange());
            lib.UpdateHardwareInfo();
            Console.WriteLine("  UpdateHardwareInfo: GetDevRange " + lib.GetDevRange() + ", GetMaxPressureVal " + lib.GetMaxPressureVal());
            Console.WriteLine("  ReloadData: " + lib.ReloadData() + ", GetMaxPressureVal " + lib.GetMaxPressureVal());
            Console.WriteLine("  ReloadDriverData: " + lib.ReloadDriverData());
        }
        finally
        {
            // Restoring null removes the variable, so a run that found it unset leaves it unset.
            Environment.SetEnvironmentVariable("TABLET_DEVICE", saved);
            File.Delete(changed);
        }
    }
}
