using System;
using System.Drawing;
using System.IO;
using CybeRa;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Screen mapping, calibration and pressure on the stand-in tablet with its own description
/// (TABLET_DEVICE), and the rules of CCalibData and CMappingInfo.
/// </summary>
[Collection("device")]
public unsafe class MappingCalibrationTests : IDisposable
{
	readonly string description = Path.GetTempFileName();
	readonly PrilaFenEx lib = new PrilaFenEx();
	readonly bool hadRoot = Registry.CurrentUser.OpenSubKey(@"Software\CybeRa") != null;
	readonly object savedCurve = Registry.CurrentUser.OpenSubKey(Module1.DevDataRegKey)?.GetValue("Prop23");

	public MappingCalibrationTests()
	{
		Registry.CurrentUser.DeleteSubKeyTree(Module1.DevDataRegKey, false);
		File.WriteAllLines(description, new[] { "devices = 1", "value23 = 7", "value30 = 1", "value31 = 100", "value32 = 900",
			"value33 = 200", "value34 = 800", "value35 = 0", "value36 = 500", "value37 = 250", "value38 = 1250", "value39 = 2" });
		Environment.SetEnvironmentVariable("TABLET_DEVICE", description);
	}

	public void Dispose()
	{
		CDevice* device = Module1.s_pSysDevMan == null ? null : Module1.CSysDevMan_GetCurDevice(Module1.s_pSysDevMan);
		if (device != null && lib.IsLibInitiated() == 0)
			Module1.CDevice_TabletReset(device);
		lib.Dispose();
		foreach (string name in new[] { "TABLET_DEVICE", "TABLET_NONE" })
			Environment.SetEnvironmentVariable(name, null);
		File.Delete(description);
		Registry.CurrentUser.DeleteSubKeyTree(Module1.DevDataRegKey, false);
		if (savedCurve != null)
			Registry.CurrentUser.CreateSubKey(Module1.DevDataRegKey).SetValue("Prop23", savedCurve, RegistryValueKind.DWord);
		else if (!hadRoot)
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\CybeRa", false);
	}

	[Theory]
	[InlineData(0, 0.1f, 0.9f, 0.2f, 0.8f, 2)]
	[InlineData(1, 0f, 0.5f, 0.25f, 1.25f, 0)]
	public void MappingRatiosAndFlagComeFromTheDevice(int type, float left, float right, float top, float bottom, int monitorType)
	{
		Assert.Equal(0, lib.InitLib());
		Assert.Equal(1, lib.GetMappingInfoFlag());
		CMappingInfo info = new CMappingInfo();
		Assert.True(lib.GetMappingInfoByType(type, info));
		Assert.Equal(new[] { left, right, top, bottom }, new[] { info.GetEdgeRatio(0), info.GetEdgeRatio(1), info.GetEdgeRatio(2), info.GetEdgeRatio(3) });
		Assert.Equal(monitorType, info.m_nMapMonitorTypeEx);
	}

	[Fact]
	public void NoDeviceGivesNoMappingPressureOrCalibration()
	{
		Assert.False(lib.GetMappingInfoByType(0, new CMappingInfo()));
		Assert.Equal(0, lib.GetMappingInfoFlag());
		Assert.False(lib.WriteBezierInfoToReg(5));
		Assert.Equal(0, lib.GetPressureInfo());
		Environment.SetEnvironmentVariable("TABLET_NONE", "1");
		Assert.Equal(3, lib.InitLib());
		Assert.False(lib.GetCalibrateCapability());
		Assert.False(lib.IsCalibrated());
	}

	/// <summary>4 points send method 1, 16 points method 2 with the second block; each sets its own flag.</summary>
	[Theory]
	[InlineData(4)]
	[InlineData(16)]
	public void CalibrationSentIsReportedBack(int points)
	{
		Assert.Equal(0, lib.InitLib());
		Assert.True(lib.GetCalibrateCapability());
		CCalibData data = new CCalibData();
		data.InitData(points);
		data.SetPointByIndex(points - 1, new CCalibPoint { m_ptStdPoint = new Point(100, 200), m_ptCalibPoint = new Point(103, 198) });
		lib.SetCalibData(data);
		Assert.False(lib.IsCalibrated());
		data.m_bEnabled = true;
		lib.SetCalibData(data);
		Assert.True(lib.IsCalibrated());
	}

	[Fact]
	public void PressureCurveSurvivesARestart()
	{
		Assert.Equal(0, lib.InitLib());
		Assert.Equal(7, lib.GetPressureInfo());
		Assert.True(lib.WriteBezierInfoToReg(4321));
		Assert.Equal(4321, lib.GetPressureInfo());
		lib.Dispose();
		using (PrilaFenEx again = new PrilaFenEx())
		{
			Assert.Equal(0, again.InitLib());
			Assert.Equal(4321, again.GetPressureInfo());
		}
	}

	[Fact]
	public void PressureOriginKeepsLow16BitsAndReachesTheDriver()
	{
		Assert.Equal(0, lib.InitLib());
		lib.SetPressureOrg(70000);
		Assert.True(lib.ReloadData());
		Assert.Equal(4464, Module1.CDevice_GetOrg(Module1.CSysDevMan_GetCurDevice(Module1.s_pSysDevMan)));
	}

	[Fact]
	public void CopyIsIndependentOfItsSource()
	{
		CCalibData source = new CCalibData();
		source.m_nHand = 1;
		source.GetPointByIndex(3).m_ptCalibPoint = new Point(5, 6);
		CCalibData copy = new CCalibData();
		copy.InitData(9);
		copy.Copy(source);
		Assert.Equal(4, copy.GetPointCount());
		Assert.Equal(1, copy.m_nCalibMethod);
		Assert.Equal(1, copy.m_nHand);
		Assert.Equal(new Point(5, 6), copy.GetPointByIndex(3).m_ptCalibPoint);
		copy.GetPointByIndex(3).m_ptCalibPoint = new Point(7, 8);
		Assert.Equal(new Point(5, 6), source.GetPointByIndex(3).m_ptCalibPoint);
	}

	[Fact]
	public void SetPointByIndexRefusesNullAndBadIndexes()
	{
		CCalibData data = new CCalibData();
		CCalibPoint point = new CCalibPoint();
		Assert.False(data.SetPointByIndex(0, null));
		Assert.False(data.SetPointByIndex(4, point));
		Assert.True(data.SetPointByIndex(3, point));
		Assert.Same(point, data.GetPointByIndex(3));
	}

	[Fact]
	public void UpdateRatioGivesEdgeFractionsOfTheBase()
	{
		CMappingInfo info = new CMappingInfo { m_rcBase = new Rectangle(0, 0, 1920, 1080), m_rcMapping = new Rectangle(480, 270, 960, 540) };
		info.UpdateRatio();
		Assert.Equal(new[] { 0.25f, 0.75f, 0.25f, 0.75f }, new[] { info.GetEdgeRatio(0), info.GetEdgeRatio(1), info.GetEdgeRatio(2), info.GetEdgeRatio(3) });
	}
}
