using System;
using System.Collections.Generic;
using System.IO;
using CybeRa;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Express keys, slider items, the function menu and saving a key's function, on the stand-in
/// device (8 express keys from 289, 2 slider items from 321) and the menu data in the library.
/// </summary>
[Collection("device")]
public unsafe class KeysTests : IDisposable
{
	readonly PrilaFenEx lib = new PrilaFenEx();
	readonly Dictionary<string, object> saved = new Dictionary<string, object>();
	readonly bool hadRoot = Registry.CurrentUser.OpenSubKey(@"Software\CybeRa") != null;

	/// <summary>Each test starts with no saved function; the ones saved before are put back afterwards.</summary>
	public KeysTests()
	{
		using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Module1.ActListRegistryKey))
		{
			foreach (string name in key?.GetValueNames() ?? new string[0])
			{
				saved[name] = key.GetValue(name);
			}
		}
		Registry.CurrentUser.DeleteSubKeyTree(Module1.ActListRegistryKey, false);
		Assert.Equal(0, lib.InitLib());
	}

	public void Dispose()
	{
		lib.Dispose();
		Registry.CurrentUser.DeleteSubKeyTree(Module1.ActListRegistryKey, false);
		if (saved.Count > 0)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Module1.ActListRegistryKey))
			{
				foreach (KeyValuePair<string, object> value in saved)
				{
					key.SetValue(value.Key, value.Value, RegistryValueKind.DWord);
				}
			}
		}
		else if (!hadRoot)
			Registry.CurrentUser.DeleteSubKeyTree(@"Software\CybeRa", false);
	}

	CMenuItemNode Menu(int nMgrID)
	{
		CPropNode* root = Module1.CPropNode_CPropNode((CPropNode*)Module1.@new(68));
		Module1.CPropNode_Build(root, 1, nMgrID);
		return lib.CreateMenuItemNode(root);
	}

	[Fact]
	public void HotKeysCarryKeyIdFunctionAndText()
	{
		Assert.Equal(8, lib.GetHotKeyCount());
		CHotKeyObj key = new CHotKeyObj();
		Assert.True(lib.GetHotKeyInfoByIndex(7, key));
		Assert.Equal(296, key.m_nFKeys);
		Assert.Equal(40, key.m_dwFunctionID);
		Assert.False(key.m_bDisable);
		Assert.Equal(lib.GetCurLangTextByFunID(40), key.m_strAlias);
		Assert.Equal(key.m_strAlias, key.m_strShortName);
		Assert.False(lib.GetHotKeyInfoByIndex(8, key));
	}

	[Fact]
	public void UpdateByFunctionIdKeepsAlias()
	{
		CHotKeyObj key = new CHotKeyObj { m_strAlias = "mine", m_bModified = true };
		Assert.True(lib.UpdateHotKeyObjByFunID(12, key));
		Assert.Equal(291, key.m_nFKeys);
		Assert.Equal("mine", key.m_strAlias);
		Assert.False(key.m_bModified);
		Assert.False(lib.UpdateHotKeyObjByFunID(9999, key));
	}

	[Fact]
	public void ReloadDriverDataRereadsTheSavedFunctions()
	{
		Registry.CurrentUser.CreateSubKey(Module1.ActListRegistryKey).SetValue("289", 31);
		CHotKeyObj key = new CHotKeyObj();
		lib.ReloadDriverData();
		lib.GetHotKeyInfoByIndex(0, key);
		Assert.Equal(31, key.m_dwFunctionID);
	}

	[Fact]
	public void SliderItems()
	{
		Assert.Equal(2, lib.GetSliderItemCount());
		CHotKeyObj item = new CHotKeyObj();
		Assert.True(lib.GetSliderItemInfoByIndex(1, item));
		Assert.Equal(322, item.m_nFKeys);
		Assert.Equal(102, item.m_dwFunctionID);
		Assert.False(lib.GetSliderItemInfoByIndex(2, item));
	}

	[Fact]
	public void MenuTreeFromTheMenuData()
	{
		CMenuItemNode menu = Menu(1);
		Assert.Equal(9, menu.GetItemCount());
		CMenuItemNode keyboard = menu.GetItem(2);
		Assert.Equal("Keyboard", keyboard.GetMenuText());
		Assert.Equal(4, keyboard.GetItemCount());
		Assert.Equal("Ctrl+C", keyboard.GetItem(0).GetStringKey());
		Assert.Equal(10, keyboard.GetItem(0).GetFunctionID());
		Assert.True(keyboard.GetItem(3).IsCustomKey());
		Assert.True(menu.GetItem(3).IsSeperator());
		Assert.False(menu.GetItem(4).IsSeperator());
		CMenuItemNode slider = Menu(2);
		Assert.Equal("Up/Down", slider.GetItem(1).GetMenuText());
		Assert.True(slider.GetItem(1).IsSliderItem());
		Assert.True(slider.GetItem(1).ContainFunID(102));
		Assert.Equal("None", slider.GetItem(0).GetMenuText());
		Assert.Null(lib.CreateMenuItemNode(null));
	}

	[Fact]
	public void WrittenFunctionsSurviveARestart()
	{
		CHotKeyObj key = new CHotKeyObj();
		lib.GetHotKeyInfoByIndex(0, key);
		Assert.True(lib.WriteDataToRegistry(Menu(1).GetItem(6), key));
		List<CHotKeyObj> items = new List<CHotKeyObj> { new CHotKeyObj(), new CHotKeyObj() };
		lib.GetSliderItemInfoByIndex(0, items[0]);
		lib.GetSliderItemInfoByIndex(1, items[1]);
		CMenuItemNode slider = Menu(2);
		Assert.True(lib.WriteSliderDataToRegistry(slider.GetItem(2), items));
		lib.Dispose();
		PrilaFenEx again = new PrilaFenEx();
		Assert.Equal(0, again.InitLib());
		again.GetHotKeyInfoByIndex(0, key);
		Assert.Equal(31, key.m_dwFunctionID);
		again.GetSliderItemInfoByIndex(1, key);
		Assert.Equal(104, key.m_dwFunctionID);
		// The other form saves the lists that already hold the node's functions.
		key.m_pobjData->CActList_FunID(false, 105);
		Assert.True(again.WriteSliderDataToRegistry(slider.GetItem(3)));
		again.Dispose();
		Assert.Equal(0, lib.InitLib());
		lib.GetSliderItemInfoByIndex(1, key);
		Assert.Equal(105, key.m_dwFunctionID);
	}

	[Fact]
	public void NodeWithoutProperties()
	{
		CMenuItemNode root = Menu(1);
		Assert.Equal(0, root.GetPropItemCount());
		Assert.Equal(0, root.GetFunctionID());
		Assert.Equal("", root.GetStringKey());
		Assert.False(root.IsCustomKey());
		CHotKeyObj key = new CHotKeyObj();
		lib.GetHotKeyInfoByIndex(0, key);
		Assert.False(lib.WriteDataToRegistry(root, key));
		Assert.Null(Registry.CurrentUser.OpenSubKey(Module1.ActListRegistryKey));
	}

	/// <summary>
	/// Express keys are the consecutive ids from 289, slider items those from 321; a gap (291) or a key with
	/// no function (297) ends the run. Each row is a device description of its own.
	/// </summary>
	[Theory]
	[InlineData(2, 2, "292", 2, 2)]
	[InlineData(8, 0, "", 9, 0)]
	public void KeyIdRuns(int hotKeys, int sliders, string penKeys, int expressKeys, int sliderKeys)
	{
		string description = Path.GetTempFileName();
		File.WriteAllLines(description, new[] { "devices = 1", "pen_keys = " + penKeys, "express_keys = " + expressKeys,
			"sliders = " + sliderKeys });
		Environment.SetEnvironmentVariable("TABLET_DEVICE", description);
		try
		{
			lib.Dispose();
			Assert.Equal(0, lib.InitLib());
			Assert.Equal(hotKeys, lib.GetHotKeyCount());
			Assert.Equal(sliders, lib.GetSliderItemCount());
		}
		finally
		{
			Environment.SetEnvironmentVariable("TABLET_DEVICE", null);
			File.Delete(description);
		}
	}

	[Fact]
	public void MenuItemInfoPropAsInt()
	{
		CMenuItemInfo info = new CMenuItemInfo();
		info.ConfigPropString(3, false, "None");
		Assert.Equal(0, info.GetPropAsInt(3));
	}
}
