using System;
using System.Drawing;
using System.IO;
using CybeRa;
using Xunit;

/// <summary>
/// Starting the library and the device queries on the stand-in tablet, each run against its own device
/// description (TABLET_DEVICE), and CTabletInfo's calibration layout.
/// </summary>
[Collection("device")]
public class DeviceTests : IDisposable
{
	readonly string description = Path.GetTempFileName();

	public DeviceTests()
	{
		Describe(1234, 1000);
		Environment.SetEnvironmentVariable("TABLET_DEVICE", description);
	}

	public void Dispose()
	{
		foreach (string name in new[] { "TABLET_DEVICE", "TABLET_NONE", "TABLET_DRIVER" })
			Environment.SetEnvironmentVariable(name, null);
		File.Delete(description);
	}

	void Describe(int maxPressure, int rangeX)
	{
		File.WriteAllLines(description, new[] { "devices = 1", "status = 5", "genuine = 1", "max_pressure = " + maxPressure,
			"range_x = " + rangeX, "range_y = 2000", "slider = 0", "pro = 1", "tablet_feature = 0", "autoscroll = 1",
			"monitors = 2", "express_keys = 8", "sliders = 2" });
	}

	[Fact]
	public void InitLibStartsOnTheTablet()
	{
		using (PrilaFenEx lib = new PrilaFenEx())
		{
			Assert.Equal(2, lib.IsLibInitiated());
			Assert.Equal(0, lib.InitLib());
			Assert.Equal(0, lib.IsLibInitiated());
		}
	}

	[Theory]
	[InlineData("TABLET_DRIVER", "/nonexistent/libTabletDriver.so", 2)]
	[InlineData("TABLET_DRIVER", "libm.so.6", 2)]
	[InlineData("TABLET_NONE", "1", 3)]
	public void InitLibReportsMissingLibraryEntryOrTablet(string name, string value, int expected)
	{
		Environment.SetEnvironmentVariable(name, value);
		using (PrilaFenEx lib = new PrilaFenEx())
			Assert.Equal(expected, lib.InitLib());
	}

	[Fact]
	public void DeviceQueriesAnswerFromTheDevice()
	{
		using (PrilaFenEx lib = new PrilaFenEx())
		{
			Assert.Equal(0, lib.InitLib());
			Assert.True(lib.IsDeviceConnected());
			Assert.True(lib.GetDevIsTrue());
			Assert.Equal(5, lib.GetDeviceStatusEx());
			Assert.Equal(new Size(1000, 2000), lib.GetDevRange());
			Assert.Equal(1234, lib.GetMaxPressureVal());
			Assert.False(lib.HaveSlider());
			Assert.True(lib.IsProDevice());
			Assert.Equal(2, lib.GetMonitorCount());
			Assert.True(lib.IsValidFirmType(0));
			Assert.False(lib.IsValidFirmType(-1));
			Assert.False(lib.IsDialSupportedOnOS());
			Assert.False(lib.CanSupportTabletFeature());
			Assert.True(lib.ConfigTabletPC(true, false));
			Assert.False(lib.ConfigTabletPC(false, false));
			Assert.False(lib.ConfigTabletPC(true, true));
		}
	}

	[Fact]
	public void UpdateAndReloadReReadTheDevice()
	{
		using (PrilaFenEx lib = new PrilaFenEx())
		{
			Assert.Equal(0, lib.InitLib());
			Describe(4095, 3000);
			Assert.Equal(1234, lib.GetMaxPressureVal());
			lib.UpdateHardwareInfo();
			Assert.Equal(3000, lib.GetDevRange().Width);
			Assert.True(lib.ReloadData());
			Assert.Equal(4095, lib.GetMaxPressureVal());
		}
	}

	[Fact]
	public void DisposeReleasesOnlyAStartedLibrary()
	{
		PrilaFenEx lib = new PrilaFenEx();
		Assert.Equal(0, lib.InitLib());
		new PrilaFenEx().Dispose();
		Describe(1234, 3000);
		lib.UpdateHardwareInfo();
		Assert.Equal(3000, lib.GetDevRange().Width);
		lib.Dispose();
		Assert.Equal(2, lib.IsLibInitiated());
	}

	[Theory]
	[InlineData(12, 0, 3, 3)]
	[InlineData(12, 2, 3, 0)]
	[InlineData(4, 0, 0, 2)]
	[InlineData(7, 1, 0, 1)]
	[InlineData(2, 0, 0, 1)]
	public void CalibLayoutStyleFollowsTabletAndType(int devType, int deviceStyle, int calibLayout, int expected)
	{
		CTabletInfo info = new CTabletInfo { m_nDevType = devType, m_nDeviceStyle = deviceStyle, m_nCalibLayout = calibLayout };
		Assert.Equal(expected, info.GetCalibLayoutStyle());
		Assert.Equal(devType == 12, info.IsDynamicProfile());
	}
}
