using System.Drawing;

namespace CybeRa
{
    public partial class PrilaFenEx
    {
        /// <summary>
        /// Copies objItem into the calibration object (+72 of the device manager) and sends it with
        /// SetCalibrationObj. First block (command 1, 232 bytes): enabled, method, hand, screen orientation, layer
        /// direction and point count as ints, then points 0..12 as 16-byte records (standard x, y, calibrated x, y).
        /// Second block at +232 (command 9, 424 bytes): the number of points it holds, 0, then points 13..38.
        /// Does nothing without a device.
        /// </summary>
        private unsafe void SetCalibDataNew(CCalibData objItem)
        {
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan == null || sysDevMan->CSysDevMan_GetCurDevice() == null)
            {
                return;
            }
            CCalibrationObj* calibration = sysDevMan->CSysDevMan_GetCalibrationObj();
            byte* block = (byte*)calibration;
            int count = objItem.GetPointCount();
            if (count > 39)
            {
                count = 39;
            }
            Module1.ZeroBlock(block, 656);
            *(int*)block = objItem.m_bEnabled ? 1 : 0;
            *(int*)(block + 4) = objItem.m_nCalibMethod;
            *(int*)(block + 8) = objItem.m_nHand;
            *(int*)(block + 12) = objItem.m_nScreenOrientation;
            *(int*)(block + 16) = objItem.m_nLayerDirection;
            *(int*)(block + 20) = count;
            *(int*)(block + 232) = count > 13 ? count - 13 : 0;
            for (int i = 0; i < count; i++)
            {
                int* record = (int*)(i < 13 ? block + 24 + 16 * i : block + 240 + 16 * (i - 13));
                CCalibPoint point = objItem.GetPointByIndex(i);
                Point std = (Point)point.m_ptStdPoint;
                Point calib = (Point)point.m_ptCalibPoint;
                record[0] = std.X;
                record[1] = std.Y;
                record[2] = calib.X;
                record[3] = calib.Y;
            }
            Module1.SetCalibrationObj(sysDevMan, calibration);
        }
    }
}
