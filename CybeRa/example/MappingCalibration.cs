using System;
using System.Drawing;
using CybeRa;

/// <summary>
/// Screen mapping read from the device's values, a calibration sent to the device and reported back, and the
/// pressure: the curve value saved and read back after a restart (Dispose, new PrilaFenEx, InitLib), the origin
/// written and read back from the driver.
/// </summary>
static partial class Program
{
    /// <summary>
    /// Shows the pressure origin that the current device holds.
    /// </summary>
    sealed class PressureView : PrilaFenEx
    {
        /// <summary>
        /// Computed on each read, so the print after ReloadData shows the reloaded value.
        /// </summary>
        public unsafe int Origin => Module1.CDevice_GetOrg(GetCurDevice());
    }

    static partial void ShowMappingCalibration(PrilaFenEx lib)
    {
        Console.WriteLine("GetMappingInfoFlag: " + lib.GetMappingInfoFlag());
        // For each type, indices 0 to 3 follow EdgeRatioMapping: left, right, top, bottom.
        for (int type = 0; type <= 1; type++)
        {
            CMappingInfo info = new CMappingInfo();
            bool ok = lib.GetMappingInfoByType(type, info);
            Console.WriteLine("GetMappingInfoByType(" + type + "): " + ok + ", left " + info.GetEdgeRatio(0) + ", right "
                + info.GetEdgeRatio(1) + ", top " + info.GetEdgeRatio(2) + ", bottom " + info.GetEdgeRatio(3)
                + ", monitor type " + info.m_nMapMonitorTypeEx);
        }
        // The area is the centred quarter of a 1920x1080 base. It lies 480 px in from left and
        // right (480 + 960 = 1440) and 270 px from top and bottom.
        CMappingInfo area = new CMappingInfo();
        area.m_rcBase = new Rectangle(0, 0, 1920, 1080);
        area.m_rcMapping = new Rectangle(480, 270, 960, 540);
        area.UpdateRatio();
        Console.WriteLine("UpdateRatio(1920x1080, 480,270 960x540): " + area.fLeft + ", " + area.fRight + ", " + area.fTop + ", " + area.fBot);

        Console.WriteLine("GetCalibrateCapability: " + lib.GetCalibrateCapability() + ", IsCalibrated: " + lib.IsCalibrated());
        CCalibData calib = new CCalibData();
        for (int i = 0; i < calib.GetPointCount(); i++)
        {
            CCalibPoint point = new CCalibPoint();
            // For i from 0 to 3 these are the corners 100 px in from a 1920x1080 screen:
            // (100,100), (1820,100), (100,980), (1820,980).
            point.m_ptStdPoint = new Point(i % 2 == 0 ? 100 : 1820, i < 2 ? 100 : 980);
            // The reported point is offset by +3 in x and -2 in y, so (100,100) becomes (103,98).
            point.m_ptCalibPoint = new Point(((Point)point.m_ptStdPoint).X + 3, ((Point)point.m_ptStdPoint).Y - 2);
            calib.SetPointByIndex(i, point);
        }
        calib.m_bEnabled = true;
        lib.SetCalibData(calib);
        Console.WriteLine("SetCalibData(4 points, method " + calib.m_nCalibMethod + ", enabled): IsCalibrated " + lib.IsCalibrated());
        calib.InitData(16);
        // The flag is set again after InitData, so the 16-point send does not depend on what
        // InitData leaves in it.
        calib.m_bEnabled = true;
        lib.SetCalibData(calib);
        Console.WriteLine("SetCalibData(16 points, method " + calib.m_nCalibMethod + ", enabled): IsCalibrated " + lib.IsCalibrated());
        calib.m_bEnabled = false;
        lib.SetCalibData(calib);
        Console.WriteLine("SetCalibData(16 points, not enabled): IsCalibrated " + lib.IsCalibrated());

        int curve = lib.GetPressureInfo();
        // Alternating between two values makes each run write something different from what it
        // read.
        uint next = curve == 1234 ? 4321u : 1234u;
        Console.WriteLine("GetPressureInfo (saved by an earlier run, else the device's): " + curve);
        Console.WriteLine("WriteBezierInfoToReg(" + next + "): " + lib.WriteBezierInfoToReg(next) + ", GetPressureInfo " + lib.GetPressureInfo());
        lib.Dispose();
        PressureView again = new PressureView();
        Console.WriteLine("Dispose, new PrilaFenEx, InitLib: " + again.InitLib() + ", GetPressureInfo " + again.GetPressureInfo());
        Console.WriteLine("pressure origin " + again.Origin);
        // The origin is printed after ReloadData, so it shows what the driver holds, not only what
        // SetPressureOrg wrote.
        again.SetPressureOrg(70000);
        Console.WriteLine("SetPressureOrg(70000), ReloadData " + again.ReloadData() + ": pressure origin from the driver " + again.Origin);
        again.Dispose();
        // Leaves lib started again, as ShowKeys does, before Main releases it.
        lib.InitLib();
    }
}
