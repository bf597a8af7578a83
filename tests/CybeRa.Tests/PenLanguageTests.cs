using System;
using System.IO;
using CybeRa;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Pen buttons, languages and virtual keys on the stand-in tablet with its own description
/// (TABLET_DEVICE).
/// </summary>
[Collection("device")]
public unsafe class PenLanguageTests : IDisposable
{
	readonly string description = Path.GetTempFileName();
	readonly PrilaFenEx lib = new PrilaFenEx();
	readonly object savedLangID = Registry.CurrentUser.OpenSubKey(Module1.LangRegistryKey)?.GetValue("LangID");
	readonly int savedLang;
	readonly bool hadRoot = Registry.CurrentUser.OpenSubKey(@"Software\CybeRa") != null;

	public PenLanguageTests()
	{
		Describe("1, 2, 3");
		Environment.SetEnvironmentVariable("TABLET_DEVICE", description);
		savedLang = lib.ConfigCurLangIndex(true, 0);
	}

	void Describe(string penFunctions)
	{
		File.WriteAllLines(description, new[] { "devices = 1", "pen_functions = " + penFunctions });
	}

	public void Dispose()
	{
		lib.Dispose();
		Environment.SetEnvironmentVariable("TABLET_DEVICE", null);
		File.Delete(description);
		Module1.CLangMgr_LoadLangInfo(Module1.CLangMgr_GetInstance(), savedLang);
		if (savedLangID == null)
			Registry.CurrentUser.DeleteSubKeyTree(hadRoot ? Module1.LangRegistryKey : @"Software\CybeRa", false);
		else
			Registry.CurrentUser.CreateSubKey(Module1.LangRegistryKey).SetValue("LangID", savedLangID, RegistryValueKind.DWord);
	}

	[Fact]
	public void PenButtonsGiveTheirFunctionsAndTheListItsItemData()
	{
		Assert.Equal(0, lib.InitLib());
		Assert.Equal(3, lib.GetPenFunItemDataByPenButtonIdx(1));
		Assert.Equal(new[] { 0, 4 }, new[] { lib.GetFunItemDataByFunIdx(-1), lib.GetFunItemDataByFunIdx(3) });
	}

	[Fact]
	public void TheEraserReadsAsNoButtonCode()
	{
		// The eraser (item data 5) is taken as 0: a button byte 5 finds no function, a byte 0 finds the eraser.
		Describe("1, 5, 0");
		Assert.Equal(0, lib.InitLib());
		Assert.Equal(-1, lib.GetPenFunItemDataByPenButtonIdx(0));
		Assert.Equal(0, lib.GetPenFunItemDataByPenButtonIdx(1));
		Assert.Equal(0, lib.GetFunItemDataByFunIdx(4));
	}

	[Fact]
	public void LanguageIsSelectedSavedAndReadBack()
	{
		Assert.Equal(2, lib.GetLanguageCount());
		Assert.Equal(1, lib.ConfigCurLangIndex(false, 1));
		Assert.Equal(1, lib.ConfigCurLangIndex(true, 0));
		Assert.Equal(2052, Registry.CurrentUser.OpenSubKey(Module1.LangRegistryKey).GetValue("LangID"));
		lib.Dispose();
		using (PrilaFenEx again = new PrilaFenEx())
		{
			Assert.Equal(0, again.InitLib());
			Assert.Equal(1, again.ConfigCurLangIndex(true, 0));
			Assert.Equal("撤销", again.GetCurLangTextByFunID(12));
		}
		Assert.Equal(0, lib.ConfigCurLangIndex(false, 0));
		Assert.Equal("Undo", lib.GetCurLangTextByFunID(12));
	}

	[Fact]
	public void LanguageOutsideTheListIsRefused()
	{
		lib.ConfigCurLangIndex(false, 1);
		Assert.Equal(1, lib.ConfigCurLangIndex(false, 2));
	}

	[Fact]
	public void VirtualKeysGiveTheDefaults()
	{
		Assert.Equal(0, lib.InitLib());
		CVKeyMgrObj keys = new CVKeyMgrObj();
		Assert.True(lib.GetVKeyMgrObj(keys));
		Assert.Equal(4, keys.GetItemCount());
		CVKeyItemInfo info = new CVKeyItemInfo();
		Assert.True(keys.GetVKeyItemInfoByIndex(0, info));
		Assert.Equal(("LCONTROL", 0x1D, "Ctrl", true, false), (info.m_strName, info.m_wVal, info.m_strAlias, info.m_bCtrlKey, info.m_bUserDef));
	}

	[Fact]
	public void BadVirtualKeyIndexOrNoInfoIsRefused()
	{
		Assert.Equal(0, lib.InitLib());
		CVKeyMgrObj keys = new CVKeyMgrObj();
		Assert.False(lib.GetVKeyMgrObj(null));
		Assert.True(lib.GetVKeyMgrObj(keys));
		Assert.False(keys.GetVKeyItemInfoByIndex(4, new CVKeyItemInfo()));
		Assert.False(keys.GetVKeyItemInfoByIndex(0, null));
	}
}
