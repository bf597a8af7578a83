using System;
using System.IO;
using System.Runtime.InteropServices;
using CybeRa;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Pen buttons, languages and virtual keys (issue 6) on the stand-in tablet with its own description
/// (TABLET_DEVICE), and the rules of CLangItemInfo and LANRENOVersionInfo.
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
		Module1.CLangMgr_LoadLangInfo(Module1.qjs(), savedLang);
		if (savedLangID == null)
			Registry.CurrentUser.DeleteSubKeyTree(hadRoot ? Module1.LangRegistryKey : @"Software\CybeRa", false);
		else
			Registry.CurrentUser.CreateSubKey(Module1.LangRegistryKey).SetValue("LangID", savedLangID, RegistryValueKind.DWord);
	}

	[Fact]
	public void PenButtonsGiveTheirFunctionsAndTheListItsItemData()
	{
		Assert.Equal(0, lib.InitLib());
		Assert.Equal(2, lib.GetPenButtonCount());
		Assert.Equal(2, lib.GetPenEraserModeCount());
		Assert.Equal(new[] { 2, 3 }, new[] { lib.GetPenFunItemDataByPenButtonIdx(0), lib.GetPenFunItemDataByPenButtonIdx(1) });
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 0 }, new[] { lib.GetFunItemDataByFunIdx(-1), lib.GetFunItemDataByFunIdx(0),
			lib.GetFunItemDataByFunIdx(1), lib.GetFunItemDataByFunIdx(2), lib.GetFunItemDataByFunIdx(3), lib.GetFunItemDataByFunIdx(5) });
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
		Assert.Equal("撤销", lib.GetCurLangTextByFunID(12));
		// A manager made afresh, as after a restart, loads the saved language.
		CLangMgr* restarted = Module1.CLangMgr_CLangMgr((CLangMgr*)Marshal.AllocHGlobal(sizeof(CLangMgr)));
		Assert.Equal(1, Module1.CLangMgr_GetCurLangIndex(restarted));
		Marshal.FreeHGlobal((IntPtr)restarted);
		Assert.Equal(0, lib.ConfigCurLangIndex(false, 0));
		Assert.Equal("Undo", lib.GetCurLangTextByFunID(12));
	}

	[Theory]
	[InlineData(2)]
	[InlineData(-1)]
	public void LanguageOutsideTheListIsRefused(int nIdx)
	{
		lib.ConfigCurLangIndex(false, 1);
		Assert.Equal(1, lib.ConfigCurLangIndex(false, nIdx));
	}

	[Fact]
	public void VirtualKeysGiveTheDefaultsAndTheKeysAddedByCharacter()
	{
		Assert.Equal(0, lib.InitLib());
		CVKeyMgrObj keys = new CVKeyMgrObj();
		Assert.True(lib.GetVKeyMgrObj(keys));
		Assert.Equal(4, keys.GetItemCount());
		CVKeyItemInfo info = new CVKeyItemInfo();
		Assert.True(keys.GetVKeyItemInfoByIndex(0, info));
		Assert.Equal(("LCONTROL", 0x1D, "Ctrl", true, false), (info.m_strName, info.m_wVal, info.m_strAlias, info.m_bCtrlKey, info.m_bUserDef));

		CVKeyMan* man = (CVKeyMan*)Module1.@new((uint)sizeof(CVKeyMan));
		Module1.ConstructPtrList((CPtrList*)((byte*)man + 4));
		Assert.Equal(0, Module1.CVKeyMan_AddChar(man, (byte)'a'));
		Assert.Equal(-1, Module1.CVKeyMan_AddChar(man, (byte)'#'));
		CVKeyMgrObj added = new CVKeyMgrObj { m_pobjVKMan = man };
		Assert.True(added.GetVKeyItemInfoByIndex(0, info));
		Assert.Equal(("A", 0x1E, "A", false, true), (info.m_strName, info.m_wVal, info.m_strAlias, info.m_bCtrlKey, info.m_bUserDef));
		Assert.Equal(1, added.GetItemCount());
		Module1.CVKeyMan_RemoveAll(man);
		Module1.delete(man);
	}

	[Theory]
	[InlineData(-1, false)]
	[InlineData(4, false)]
	[InlineData(0, true)]
	public void BadVirtualKeyIndexOrNoInfoIsRefused(int nIdx, bool nullInfo)
	{
		Assert.Equal(0, lib.InitLib());
		CVKeyMgrObj keys = new CVKeyMgrObj();
		Assert.False(lib.GetVKeyMgrObj(null));
		Assert.True(lib.GetVKeyMgrObj(keys));
		Assert.False(keys.GetVKeyItemInfoByIndex(nIdx, nullInfo ? null : new CVKeyItemInfo()));
	}

	[Fact]
	public void LangItemInfoKeepsItsLanguageIDAndText()
	{
		CLangItemInfo item = new CLangItemInfo();
		Assert.Equal(0, item.GetLangID());
		item.ConfigProp(0, false, "2052");
		item.ConfigProp(2, false, "简体中文");
		Assert.Equal(2052, item.GetLangID());
		Assert.Equal("简体中文", item.GetLangText());
		Assert.Equal("", item.ConfigProp(3, false, "x"));
		Assert.False(item.IsValidIndex(3));
		item.ConfigProp(0, false, "zh");
		Assert.Throws<FormatException>(() => item.GetLangID());
	}

	[Theory]
	[InlineData(2, "2.5")]
	[InlineData(3, "")]
	[InlineData(-1, "")]
	public void VersionInfoKeepsThreeStrings(int nIdx, string expected)
	{
		LANRENOVersionInfo version = new LANRENOVersionInfo();
		Assert.Equal("", version.ConfigPropString(nIdx, true, null));
		version.ConfigPropString(nIdx, false, expected == "" ? "x" : expected);
		Assert.Equal(expected, version.ConfigPropString(nIdx, true, null));
		Assert.Equal(expected != "", version.IsValidIndex(nIdx));
	}
}
