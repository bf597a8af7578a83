using System.Runtime.InteropServices;

public partial class CTabletInfo
{
	/// <summary>
	/// A tablet without a screen has device style 2 (1 is a pro display, see IsProDevice); the device type
	/// does not decide it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsTablet()
	{
		return m_nDeviceStyle == 2;
	}
}
