/*
 * Describes one tablet device: its key name, display name, device type, calibration layout and
 * feature flags. Reset restores the defaults that the constructor relies on, and the query methods
 * derive answers from those fields.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public partial class CTabletInfo
{
	public string m_strDevKeyName;

	public string m_strDeviceName;

	public bool m_bHaveHK;

	public int m_nDevType;

	public bool m_bShowPressureCurve;

	public bool m_bSupportTilt;

	public int m_nCalibLayout;

	public int m_nUserCalibDisplay;

	public int m_nDynamicDevModelType;

	public int m_nDeviceStyle;

	public CTabletInfo()
	{
		Reset();
	}

	/// <summary>
	/// Device type 12 is the default, so IsDynamicProfile is true right after a reset.
	/// m_nUserCalibDisplay set to 0 makes IsUserCalibDisplayShown true.
	/// </summary>
	public void Reset()
	{
		m_bHaveHK = false;
		m_bShowPressureCurve = false;
		m_nDevType = 12;
		m_strDevKeyName = "";
		m_bSupportTilt = false;
		m_strDeviceName = "";
		m_nCalibLayout = 0;
		m_nUserCalibDisplay = 0;
		m_nDynamicDevModelType = 12;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsDynamicProfile()
	{
		return m_nDevType == 12;
	}

	/// <summary>
	/// Returns 0 whenever IsTablet is true. Otherwise the style is chosen by device type.
	/// </summary>
	public int GetCalibLayoutStyle()
	{
		if (IsTablet())
		{
			return 0;
		}
		// Device types 4, 5 and 11 give 2, types 6 through 10 give 1, and type 12 returns the
		// stored m_nCalibLayout. Every other type gives 1.
		switch (m_nDevType - 4)
		{
		case 0:
		case 1:
		case 7:
			return 2;
		default:
			return 1;
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
			return 1;
		case 8:
			return m_nCalibLayout;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsUserCalibDisplayShown()
	{
		return m_nUserCalibDisplay == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsProDevice()
	{
		return m_nDeviceStyle == 1;
	}
}
