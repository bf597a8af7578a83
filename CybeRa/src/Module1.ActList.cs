using Microsoft.Win32;

// Action lists of the express keys and the slider: CActListManager (CSysDevMan+840: CPtrList at +0, count
// at +12, +28 the cursor list, +32 the tail count, +36 the last list found) and CActList (44 bytes: +8 key
// id, +12 function ID, +16 the action block (8 bytes), +28 current action, +32 action count). The function
// of each key is saved in the registry, one DWORD value per key id.
partial class Module1{
	/// <summary>Registry key (under HKEY_CURRENT_USER) that keeps the function of each key.</summary>
	internal const string ActListRegistryKey = @"Software\CybeRa\Keys";

	internal unsafe static CActList* CActListManager_GetAt(CActListManager* b, int nIdx)
	{
		// An index out of range gives null; a missing node for a valid index throws.
		if (nIdx < 0 || nIdx >= CActListManager_GetCount(b))
		{
			return null;
		}
		CPtrList.CNode* node = CPtrList_FindIndex((CPtrList*)b, nIdx);
		if (node == null)
		{
			AfxThrowInvalidArgException();
		}
		return (CActList*)node->data;
	}
	/// <summary>
	/// All lists, the tail included.
	/// </summary>
	internal unsafe static int CActListManager_GetCount(CActListManager* b)
	{
		return *(int*)((byte*)b + 12);
	}
	/// <summary>
	/// Frees the lists in the range CActListManager_GetIndexRange gives for the type (1 the ordinary keys, 2 the tail, any
	/// other type all of them) and takes them out of the list. The tail count follows, and the
	/// cursor list and the last list found are cleared.
	/// </summary>
	internal unsafe static void CActListManager_RemoveByKeyType(CActListManager* b, int nKeyType)
	{
		CIndexRange range = default;
		CActListManager_GetIndexRange(b, nKeyType, &range);
		int tail = CActListManager_GetTailCount(b);
		int tailStart = CActListManager_GetOrdinaryCount(b);
		for (int i = *(int*)((byte*)&range + 4) - 1; i >= *(int*)&range; i--)
		{
			CPtrList.CNode* node = CPtrList_FindIndex((CPtrList*)b, i);
			if (node == null)
			{
				AfxThrowInvalidArgException();
			}
			CActList* actList = (CActList*)node->data;
			if (actList != null)
			{
				FreeActs(actList);
				delete(actList);
			}
			CPtrList_RemoveAt((CPtrList*)b, node);
			if (i >= tailStart)
			{
				tail--;
			}
		}
		*(int*)((byte*)b + 32) = tail;
		*(int*)((byte*)b + 28) = 0;
		*(int*)((byte*)b + 36) = 0;
	}
	/// <summary>
	/// Frees every list; CActListManager_Rebuild builds them again.
	/// </summary>
	internal unsafe static void CActListManager_Reset(CActListManager* b)
	{
		CActListManager_RemoveByKeyType(b, 0);
	}
	/// <summary>
	/// Builds the lists again from the device's key table (CActListManager_BuildFromDevice); with no device they stay empty.
	/// </summary>
	internal unsafe static void CActListManager_Rebuild(CActListManager* b, CDevice* pDev)
	{
		CActListManager_Reset(b);
		if (pDev != null)
		{
			CActListManager_BuildFromDevice(b, pDev, (CPtrList*)b);
		}
	}
	/// <summary>
	/// Gets or sets the list a property page works on. It is kept at b+28 as its index plus one (0
	/// for none): the 4-byte slot cannot hold a pointer on a 64-bit runtime.
	/// </summary>
	internal unsafe static CActList* CActListManager_CursorActList(CActListManager* b, bool bGet, CActList* pList)
	{
		if (!bGet)
		{
			int slot = 0;
			int count = CActListManager_GetCount(b);
			for (int i = 0; i < count && pList != null; i++)
			{
				if (CActListManager_GetAt(b, i) == pList)
				{
					slot = i + 1;
					break;
				}
			}
			*(int*)((byte*)b + 28) = slot;
		}
		return CActListManager_GetAt(b, *(int*)((byte*)b + 28) - 1);
	}
	/// <summary>
	/// Loads the saved function of key nFKey into pActList again and selects its first action,
	/// as CActListManager_BuildFromDevice does for a new list.
	/// </summary>
	internal unsafe static void CActListManager_UpdateActList(CActListManager* b, int nFKey, CActList* pActList)
	{
		CActList_LoadFunction(pActList, nFKey);
		CActList_SelectAct(pActList, 0);
	}
	/// <summary>
	/// Number of express keys: the lists CActListManager_CollectExpressKeyLists collects from key id 289.
	/// </summary>
	internal unsafe static int CActListManager_GetHotKeyCount(CActListManager* b)
	{
		return CountActLists(b, 0);
	}
	/// <summary>
	/// Number of slider items: the lists CActListManager_CollectSliderLists collects from key id 321.
	/// </summary>
	internal unsafe static int CActListManager_GetSliderItemCount(CActListManager* b)
	{
		return CountActLists(b, 1);
	}
	/// <summary>
	/// Counts the lists that CActListManager_CollectListsByType collects for nType (0 express keys, 1 slider items) into a list of its own.
	/// </summary>
	unsafe static int CountActLists(CActListManager* b, int nType)
	{
		CPtrList list = default;
		ConstructPtrList(&list);
		int count = CActListManager_CollectListsByType(b, nType, &list);
		CPtrList_RemoveAll(&list);
		return count;
	}

	internal unsafe static CActList* CActList_Construct(CActList* b, int nFKey)
	{
		ZeroBlock(b, 44);
		*(int*)((byte*)b + 8) = nFKey;
		return b;
	}
	/// <summary>
	/// Frees the list's actions; the function ID stays.
	/// </summary>
	internal unsafe static void FreeActs(CActList* b)
	{
		delete(*(void**)((byte*)b + 16));
		*(void**)((byte*)b + 16) = null;
		*(int*)((byte*)b + 28) = 0;
		*(int*)((byte*)b + 32) = 0;
	}
	/// <summary>
	/// Loads the key's function from the profile: the value saved in the registry, else the
	/// default of the menu data. The list then holds one action (22 bytes, function ID at +0). A
	/// key with neither gets function 0 and no action, so CActList_IsUsable reports it unusable. Returns 1 when
	/// a function was found.
	/// </summary>
	internal unsafe static int CActList_LoadFunction(CActList* b, int nFKey)
	{
		FreeActs(b);
		int funId = -1;
		using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ActListRegistryKey))
		{
			object value = key?.GetValue(nFKey.ToString());
			if (value is int)
			{
				funId = (int)value;
			}
		}
		if (funId < 0)
		{
			funId = GetDAKeyFunction(nFKey);
		}
		*(int*)((byte*)b + 12) = funId < 0 ? 0 : funId;
		if (funId < 0)
		{
			return 0;
		}
		CAction* act = (CAction*)@new(22u);
		if (act == null)
		{
			return 0;
		}
		*(int*)act = funId;
		*(CAction**)((byte*)b + 16) = act;
		*(int*)((byte*)b + 32) = 1;
		return 1;
	}
	/// <summary>
	/// Selects action nIdx (+28) and returns it; null when the list has no such action.
	/// </summary>
	internal unsafe static CAction* CActList_SelectAct(CActList* b, int nIdx)
	{
		if (nIdx < 0 || nIdx >= CActList_GetCount(b))
		{
			return null;
		}
		*(int*)((byte*)b + 28) = nIdx;
		return (CAction*)(*(byte**)((byte*)b + 16) + nIdx * 22);
	}
	internal unsafe static uint CActList_GetFunID(CActList* b)
	{
		return *(uint*)((byte*)b + 12);
	}
	/// <summary>
	/// Gets or sets the function ID; a set also goes to the current action.
	/// </summary>
	internal unsafe static uint CActList_FunID(CActList* b, bool bGet, uint nID)
	{
		if (!bGet)
		{
			*(uint*)((byte*)b + 12) = nID;
			CAction* act = CActList_SelectAct(b, CActList_GetAct(b));
			if (act != null)
			{
				*(uint*)act = nID;
			}
		}
		return *(uint*)((byte*)b + 12);
	}
	/// <summary>
	/// A list is usable when it holds an action.
	/// </summary>
	internal unsafe static bool CActList_IsUsable(CActList* b)
	{
		return CActList_GetCount(b) > 0;
	}
	internal unsafe static bool CActList_IsFunID(CActList* b, int nFunID)
	{
		return CActList_GetFunID(b) == (uint)nFunID;
	}
	/// <summary>
	/// Saves the list's function under its key id in the registry; returns 1 when written.
	/// </summary>
	internal unsafe static int CActList_Save(CActList* b)
	{
		using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ActListRegistryKey))
		{
			if (key == null)
			{
				return 0;
			}
			key.SetValue((*(int*)((byte*)b + 8)).ToString(), (int)CActList_GetFunID(b), RegistryValueKind.DWord);
		}
		return 1;
	}
	/// <summary>
	/// Takes the function of the menu node's first item into the key's list. False when the list
	/// or the item is missing (a node without properties); the caller then saves with CActList_Save.
	/// </summary>
	internal unsafe static bool CSysDevMan_TakeNodeFunction(CSysDevMan* b, CActList* pobjAct, CPropNode* pobjNode)
	{
		return TakeItemFunction(b, pobjAct, pobjNode != null ? CPropNode_GetFirstItem(pobjNode) : null);
	}
	/// <summary>
	/// The same for one slider item, which is saved at once; false for a missing list or item.
	/// </summary>
	internal unsafe static bool CSysDevMan_SaveItemFunction(CSysDevMan* b, CActList* pobjAct, CPropItem* pobjItem)
	{
		return TakeItemFunction(b, pobjAct, pobjItem) && CActList_Save(pobjAct) != 0;
	}
	/// <summary>
	/// Sets the list's function to the item's (attribute 3); false when the list or the item is missing.
	/// </summary>
	unsafe static bool TakeItemFunction(CSysDevMan* b, CActList* pobjAct, CPropItem* pobjItem)
	{
		if (!CActListManager_CanApplyItem(GetActListManager(b), 0, pobjAct, pobjItem))
		{
			return false;
		}
		CActList_FunID(pobjAct, false, CPropItem_GetValueInfFun(pobjItem, 3));
		return true;
	}
}

public partial struct CSysDevMan
{
	internal unsafe CActListManager* GetActListManager() { fixed (CSysDevMan* p = &this) return Module1.GetActListManager(p); }
	public unsafe bool CSysDevMan_TakeNodeFunction(CActList* pobjAct, CPropNode* pobjNode) { fixed (CSysDevMan* p = &this) return Module1.CSysDevMan_TakeNodeFunction(p, pobjAct, pobjNode); }
	public unsafe bool CSysDevMan_SaveItemFunction(CActList* pobjAct, CPropItem* pobjItem) { fixed (CSysDevMan* p = &this) return Module1.CSysDevMan_SaveItemFunction(p, pobjAct, pobjItem); }
}

internal partial struct CActListManager
{
	internal unsafe int CActListManager_GetHotKeyCount() { fixed (CActListManager* p = &this) return Module1.CActListManager_GetHotKeyCount(p); }
	internal unsafe int CActListManager_GetSliderItemCount() { fixed (CActListManager* p = &this) return Module1.CActListManager_GetSliderItemCount(p); }
	internal unsafe CActList* CActListManager_GetHotKeyAt(int nIdx) { fixed (CActListManager* p = &this) return Module1.CActListManager_GetHotKeyAt(p, nIdx); }
	internal unsafe CActList* CActListManager_GetSliderItemAt(int nIdx) { fixed (CActListManager* p = &this) return Module1.CActListManager_GetSliderItemAt(p, nIdx); }
	internal unsafe CActList* CActListManager_FindByFunID(int nFunID) { fixed (CActListManager* p = &this) return Module1.CActListManager_FindByFunID(p, nFunID); }
}

public partial struct CActList
{
	public unsafe uint CActList_GetFunID() { fixed (CActList* p = &this) return Module1.CActList_GetFunID(p); }
	public unsafe uint CActList_FunID(bool bGet, uint nID) { fixed (CActList* p = &this) return Module1.CActList_FunID(p, bGet, nID); }
	public unsafe int CActList_Save() { fixed (CActList* p = &this) return Module1.CActList_Save(p); }
}

namespace CybeRa
{
	public partial class PrilaFenEx
	{
		/// <summary>
		/// Copies the list's function ID, key id and usability into objItem and clears its modified
		/// flags; the alias, the short name and the pointers are left to the caller.
		/// </summary>
		protected unsafe void CopyDataToHotKeyObj(CActList* pobjData, CHotKeyObj objItem)
		{
			objItem.m_dwFunctionID = (int)Module1.CActList_GetFunID(pobjData);
			objItem.m_nFKeys = *(int*)((byte*)pobjData + 8);
			objItem.m_bDisable = !Module1.CActList_IsUsable(pobjData);
			objItem.m_bModified = false;
			objItem.m_bModified_Alias = false;
		}
	}
}
