partial class Module1{
	/// <summary>
	/// Builds one action list per function key in three passes: keys below 288, then the extra
	/// entries at 4220/4240, then keys of 288 and above. The last pass must run last, because its
	/// lists form the tail of the list, and their count, stored at b+32, marks where that tail
	/// begins. CActListManager_GetOrdinaryCount, CActListManager_FindTailByKey, CActListManager_AnyTailKeyUsed, CActListManager_RestoreTail, CActListManager_IsLastFoundExpressKey and CActListManager_GetIndexRange all depend on this layout.
	/// </summary>
	internal unsafe static int CActListManager_BuildFromDevice(CActListManager* b, CDevice* pDev, CPtrList* pList)
	{
		int result = 0;
		int keyIndex = 0;
		// The count is a signed short at 1016. This guard stops the do-while from running once
		// when the count is zero or negative. The loop condition rereads the count on every pass.
		// Each key id is read as an unsigned short at 1036 + 20*index.
		if (0 < *(short*)((byte*)pDev + 1016))
		{
			byte* keyEntry = (byte*)pDev + 1036;
			do
			{
				int keyId = *(ushort*)keyEntry;
				// Example: key ids 5, 300 and 7, in that order. This pass adds 5 and 7, and the
				// third pass adds 300. result ends at 3 and the tail count at 1.
				if (keyId < 288)
				{
					CActList* actList = CreateActList(keyId);
					// When creation fails, the entry is skipped and not counted, so every count
					// covers only lists that were actually appended.
					if (actList != null)
					{
						// This pass appends the list before LoadFunction and SelectAct. The other
						// two passes append it after them.
						CPtrList_AddTail(pList, actList);
						CActList_LoadFunction(actList, keyId);
						CActList_SelectAct(actList, 0);
						result++;
					}
				}
				keyIndex++;
				keyEntry += 20;
			}
			while (keyIndex < *(short*)((byte*)pDev + 1016));
		}
		int extraIndex = 0;
		// Extra entries have their own short count at 4220 and 20-byte entries from 4240. They are
		// added whatever their id, so they sit between the low keys and the tail even when an id
		// is 288 or more.
		if (0 < *(short*)((byte*)pDev + 4220))
		{
			byte* extraEntry = (byte*)pDev + 4240;
			do
			{
				int extraId = *(ushort*)extraEntry;
				CActList* actList = CreateActList(extraId);
				if (actList != null)
				{
					CActList_LoadFunction(actList, extraId);
					CActList_SelectAct(actList, 0);
					CPtrList_AddTail(pList, actList);
					result++;
				}
				extraIndex++;
				extraEntry += 20;
			}
			while (extraIndex < *(short*)((byte*)pDev + 4220));
		}
		// Only successes in this pass go into highKeyCount, which is written to b+32 after the
		// loop. A device with no key ids of 288 or above therefore stores 0 and has an empty tail.
		int highKeyCount = 0;
		int highIndex = 0;
		// This walks the same 1016 table as the first pass with the opposite id test, so each key
		// entry is handled by exactly one of the two passes.
		if (0 < *(short*)((byte*)pDev + 1016))
		{
			byte* highEntry = (byte*)pDev + 1036;
			do
			{
				int highId = *(ushort*)highEntry;
				if (highId >= 288)
				{
					CActList* actList = CreateActList(highId);
					if (actList != null)
					{
						CActList_LoadFunction(actList, highId);
						CActList_SelectAct(actList, 0);
						highKeyCount++;
						CPtrList_AddTail(pList, actList);
						result++;
					}
				}
				highIndex++;
				highEntry += 20;
			}
			while (highIndex < *(short*)((byte*)pDev + 1016));
		}
		*(int*)((byte*)b + 32) = highKeyCount;
		return result;
	}

	private unsafe static CActList* CreateActList(int keyId)
	{
		CActList* memory = (CActList*)@new(44u);
		CActList* actList = null;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				actList = CActList_Construct(memory, keyId);
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(memory);
			}
		}
		return actList;
	}

	/// <summary>
	/// Returns the tail count that CActListManager_BuildFromDevice stored.
	/// </summary>
	internal unsafe static int CActListManager_GetTailCount(CActListManager* b)
	{
		return *(int*)((byte*)b + 32);
	}
	/// <summary>
	/// b+12 holds the total list count that every index loop here uses. Example: 10 lists with a
	/// tail of 3 gives 7, which is also the index of the first tail list.
	/// </summary>
	internal unsafe static int CActListManager_GetOrdinaryCount(CActListManager* b)
	{
		return *(int*)((byte*)b + 12) - *(int*)((byte*)b + 32);
	}
	/// <summary>
	/// Checks only indexes below the ordinary count. It skips null entries, compares the key id
	/// stored as an int at offset 8 of each list, and returns the first match.
	/// </summary>
	internal unsafe static CActList* CActListManager_FindOrdinaryByKey(CActListManager* b, int nFKeyID)
	{
		int count = CActListManager_GetOrdinaryCount(b);
		int i = 0;
		while (i < count)
		{
			CActList* objCActList = CActListManager_GetAt(b, i);
			if (objCActList != null && *(int*)((byte*)objCActList + 8) == nFKeyID)
			{
				return objCActList;
			}
			i=i+1;
		}
		return null;
	}
	/// <summary>
	/// Searches only the tail of high-key lists. A match is also stored as a 32-bit int at b+36,
	/// and CActListManager_IsLastFoundExpressKey compares against that value later.
	/// </summary>
	internal unsafe static CActList* CActListManager_FindTailByKey(CActListManager* b, int nFKey)
	{
		// Example: 10 lists with a tail of 3 scans indexes 7, 8 and 9, reading each entry's key id
		// at offset 8.
		int count = *(int*)((byte*)b + 12);
		int i = count - *(int*)((byte*)b + 32);
		while (i < count)
		{
			CActList* objCActList = CActListManager_GetAt(b, i);
			if (*(int*)((byte*)objCActList + 8) == nFKey)
			{
				*(int*)((byte*)b + 36) = (int)objCActList;
				return objCActList;
			}
			i=i+1;
		}
		return null;
	}



	/// <summary>
	/// Passes type 2, the code CActListManager_GetIndexRange treats as the tail range.
	/// CActListManager_RemoveOrdinary below passes type 1, the ordinary range.
	/// </summary>
	internal unsafe static void CActListManager_RemoveTail(CActListManager* b)
	{
		CActListManager_RemoveByKeyType(b, 2);
	}
	internal unsafe static void CActListManager_RemoveOrdinary(CActListManager* b)
	{
		CActListManager_RemoveByKeyType(b, 1);
	}


	/// <summary>
	/// Returns 1 as soon as the action at index 0 of a tail list has 19 in the low byte of its
	/// ushort at offset 4 and 6 in its ushort at offset 20. Returns 0 when no list matches or the
	/// tail is empty.
	/// </summary>
	internal unsafe static int CActListManager_AnyTailKeyUsed(CActListManager* b)
	{
		int count = *(int*)((byte*)b + 12);
		int i = count - *(int*)((byte*)b + 32);
		while (i < count)
		{
			CActList* actList = CActListManager_GetAt(b, i);
			if (actList != null)
			{
				// The action comes from CActList_SelectAct with index 0, the same call
				// CActListManager_BuildFromDevice makes after loading each list.
				CAction* action = CActList_SelectAct(actList, 0);
				if (action != null && (*(ushort*)((byte*)action + 4) & 255) == 19 && *(ushort*)((byte*)action + 20) == 6)
				{
					return 1;
				}
			}
			i++;
		}
		return 0;
	}
	/// <summary>
	/// The same value as CActListManager_GetOrdinaryCount, because the tail begins right after the
	/// ordinary lists.
	/// </summary>
	internal unsafe static int CActListManager_GetTailStart(CActListManager* b)
	{
		return CActListManager_GetOrdinaryCount(b);
	}
	internal unsafe static void CActListManager_RestoreTail(CActListManager* b)
	{
		// Each tail list is passed in index order, with its own key id from offset 8, to
		// CActListManager_UpdateActList. Null entries are skipped, and an empty tail does nothing.
		int count = *(int*)((byte*)b + 12);
		int i = count - *(int*)((byte*)b + 32);
		if (i < count)
		{
			do
			{
				CActList* actList = CActListManager_GetAt(b, i);
				if (actList != null)
				{
					CActListManager_UpdateActList(b, *(int*)((byte*)actList + 8), actList);
				}
				i++;
			}while (i < count);
		}
	}
	/// <summary>
	/// Starting at the tail, checks as many lists as the device byte at offset 30 gives for the
	/// list last found by CActListManager_FindTailByKey.
	/// </summary>
	internal unsafe static bool CActListManager_IsLastFoundExpressKey(CActListManager* b, CDevice* pDev)
	{
		// The stored value is compared with each list pointer cast to int, the same form
		// CActListManager_FindTailByKey wrote. The count is an unsigned byte, so at most 255 lists
		// are checked. A list found further into the tail than that gives false. Example: tail
		// start 7 and a byte of 4 check indexes 7 to 10.
		int storedList = *(int*)((byte*)b + 36);
		int i = *(int*)((byte*)b + 12) - *(int*)((byte*)b + 32);
		int checkedCount = 0;
		while (checkedCount < *((byte*)pDev + 30))
		{
			if (storedList == (int)CActListManager_GetAt(b, i))
			{
				return true;
			}
			i++;
			checkedCount++;
		}
		return false;
	}

    /// <summary>
    /// The int at offset 4 is first set to the total count. Type 1 then lowers it to the ordinary
    /// count, and type 2 sets the int at offset 0 to the tail start. For type 1 and other types,
    /// offset 0 keeps whatever the caller put there. Example, 10 lists with a tail of 3: type 1
    /// gives 7 at offset 4; type 2 gives 7 and 10. A null pobjRange changes nothing.
    /// </summary>
    internal unsafe static void CActListManager_GetIndexRange(CActListManager* b, int nKeyType, CIndexRange* pobjRange)
	{
		if (pobjRange != null)
		{
			*(int*)((byte*)pobjRange + 4) = *(int*)((byte*)b + 12);
			if (nKeyType != 1)
			{
				if (nKeyType == 2)
				{
					*(int*)pobjRange = *(int*)((byte*)b + 12) - *(int*)((byte*)b + 32);
				}
			}
			else
			{
				*(int*)((byte*)pobjRange + 4) = *(int*)((byte*)b + 12) - *(int*)((byte*)b + 32);
			}
		}
	}
	/// <summary>
	/// Index 0 maps to key id 289, index 1 to 290, and so on. Like any
	/// CActListManager_FindTailByKey hit, a match also overwrites b+36.
	/// </summary>
	internal unsafe static CActList* CActListManager_GetHotKeyAt(CActListManager* b, int nIdx)
	{
		return CActListManager_FindTailByKey(b, nIdx + 289);
	}
	/// <summary>
	/// Index 0 maps to key id 321, so slider items use ids from 321 upward.
	/// </summary>
	internal unsafe static CActList* CActListManager_GetSliderItemAt(CActListManager* b, int nIdx)
	{
		return CActListManager_FindTailByKey(b, nIdx + 321);
	}
	/// <summary>
	/// Collects consecutive key ids from 289 upward. It stops at the first missing id or the first
	/// list for which CActList_IsUsable is false, so a gap hides every id after it. A null list returns 0.
	/// </summary>
	internal unsafe static int CActListManager_CollectExpressKeyLists(CActListManager* b, CPtrList* pList)
	{
		int result = 0;
		if (pList == null)
		{
			return 0;
		}
        // Every lookup, including this first one, goes through CActListManager_FindTailByKey.
        // Afterwards b+36 holds the last list found, even one that CActList_IsUsable rejected.
        // Example: tail ids 289, 290 and 292, all usable. 289 and 290 are added, 291 is missing,
        // the result is 2, and 292 is never reached.
        CActList* actList = CActListManager_FindTailByKey(b, 289);
		if (actList != null)
		{
			int keyId = 289;
			while (CActList_IsUsable(actList))
			{
				CPtrList_AddTail(pList, actList);
				result++;
				keyId++;
				actList = CActListManager_FindTailByKey(b, keyId);
				if (actList == null)
				{
					break;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Same as CActListManager_CollectExpressKeyLists, but from key id 321.
	/// </summary>
	internal unsafe static int CActListManager_CollectSliderLists(CActListManager* b, CPtrList* pList)
	{
		int result = 0;
		if (pList == null)
		{
			return 0;
		}
        CActList* actList = CActListManager_FindTailByKey(b, 321);
		if (actList != null)
		{
			int keyId = 321;
			while (CActList_IsUsable(actList))
			{
				CPtrList_AddTail(pList, actList);
				result++;
				keyId++;
				actList = CActListManager_FindTailByKey(b, keyId);
				if (actList == null)
				{
					break;
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Type 0 collects express-key lists and type 1 slider lists. Any other type returns 0 and
	/// leaves pList as it was.
	/// </summary>
	internal unsafe static int CActListManager_CollectListsByType(CActListManager* b, int nType, CPtrList* pList)
	{
		if (nType != 0)
		{
			if (nType == 1)
			{
				return CActListManager_CollectSliderLists(b, pList);
			}
		}
		else
		{
			return CActListManager_CollectExpressKeyLists(b, pList);
		}
		return 0;
	}
	/// <summary>
	/// b and nDir are not read. The result is true whenever both pointers are non-null.
	/// </summary>
	internal unsafe static bool CActListManager_CanApplyItem(CActListManager* b, int nDir, CActList* pobjAct, CPropItem* pobjItem)
	{
		return pobjAct != null && pobjItem != null;
	}
	/// <summary>
	/// Scans every list, ordinary and tail, and returns the first one for which CActList_IsFunID matches the
	/// function id.
	/// </summary>
	internal unsafe static CActList* CActListManager_FindByFunID(CActListManager* b, int nFunID)
	{
		// Indexes are walked from 0 up to the total count. When an ordinary list and a tail list
		// both match, the ordinary one is returned because it has the lower index.
		int count = *(int*)((byte*)b + 12);
		int i = 0;
		while (i < count)
		{
			CActList* objCActList = CActListManager_GetAt(b, i);
			if (CActList_IsFunID(objCActList, nFunID))
			{
				return objCActList;
			}
			i++;
		}
		return null;
	}
	/// <summary>
	/// Registers CleanupActListManager through _atexit_m so that it runs at exit.
	/// </summary>
	internal unsafe static void RegisterActListManagerCleanup()
	{
		_atexit_m(&CleanupActListManager);
	}
	/// <summary>
	/// Performs no initialization and only returns b.
	/// </summary>
	internal unsafe static CCalibrationObj* CCalibrationObj_Construct(CCalibrationObj* b)
	{
		return b;
	}
	internal unsafe static void CCalibrationObj_Destruct(CCalibrationObj* b)
	{
	}
	/// <summary>
	/// Forwards the wide-character path to the Win32 DeleteFileW, whose non-zero result means
	/// success.
	/// </summary>
	internal unsafe static int DeleteFile(char* lpFileName)
	{
		return DeleteFileW(lpFileName);
	}

	/// <summary>
	/// CopyRect copies all four coordinates of srcRect into the CRect, which is laid out as a
	/// tagRECT. b is returned so the call can serve as an expression.
	/// </summary>
	internal unsafe static CRect* CRect_ConstructFromRect(CRect* b, tagRECT* srcRect)
	{
            CopyRect((tagRECT*)b, srcRect);
		return b;
	}
	/// <summary>
	/// Right at offset 8 minus left at offset 0. Example: left 10 and right 50 give 40. A rectangle
	/// whose right is less than its left gives a negative width. Height works the same way, bottom
	/// at 12 minus top at 4.
	/// </summary>
	internal unsafe static int CRect_Width(CRect* b)
	{
		return *(int*)((byte*)b + 8) - *(int*)b;
	}
	internal unsafe static int CRect_Height(CRect* b)
	{
		return *(int*)((byte*)b + 12) - *(int*)((byte*)b + 4);
	}
	/// <summary>
	/// The Win32 IsRectEmpty returns non-zero when the width or height is zero or negative.
	/// </summary>
	internal unsafe static int CRect_IsRectEmpty(CRect* b)
	{
		return IsRectEmpty((tagRECT*)b);
	}
	internal unsafe static void RegisterCalibrationObjCleanup()
	{
		_atexit_m(&CleanupCalibrationObj);
	}
	/// <summary>
	/// Zeroes the first two ints and returns b.
	/// </summary>
	internal unsafe static TCustomObj* TCustomObj_Construct(TCustomObj* b)
	{
		*(int*)b = 0;
		*(int*)((byte*)b + 4) = 0;
		return b;
	}
	/// <summary>
	/// Each pen button has one function byte, starting at offset 84, so button nIdx is written at
	/// 84 + nIdx.
	/// </summary>
	internal unsafe static void CDevice_SetPenBtnFunction(CDevice* b, int nIdx, byte bFunc)
	{
		*((byte*)b + nIdx + 84) = bFunc;
	}
	/// <summary>
	/// The resolution is an unsigned short at 22 and is the divisor that CDevice_IsSizeEqual uses.
	/// </summary>
	internal unsafe static int CDevice_GetResolution(CDevice* b)
	{
		return *(ushort*)((byte*)b + 22);
	}
	internal unsafe static int CDevice_GetRangeWidth(CDevice* b)
	{
		return *(int*)((byte*)b + 1008);
	}
	/// <summary>
	/// The range height at 1012 is also the value that CDevice_GetKeyRect and
	/// CDevice_GetExtraKeyRect pass to FlipRectVertically.
	/// </summary>
	internal unsafe static int CDevice_GetRangeHeight(CDevice* b)
	{
		return *(int*)((byte*)b + 1012);
	}
	/// <summary>
	/// The area at 6808 is the rectangle that CDevice_SetArea writes and clamps. The other area at
	/// 6824 is only copied out here.
	/// </summary>
	internal unsafe static void CDevice_GetOtherArea(CDevice* b, tagRECT* lprc)
	{
		CopyRect(lprc, (tagRECT*)((byte*)b + 6824));
	}
	internal unsafe static void CDevice_GetArea(CDevice* b, tagRECT* lprc)
	{
		CopyRect(lprc, (tagRECT*)((byte*)b + 6808));
	}
	/// <summary>
	/// Returns 1 only when bit 30 (0x40000000) of the flags at 984 is set and the extra-entry count
	/// at 4220 is non-zero. CDevice_ApplyFlags uses the inverse of this test.
	/// </summary>
	internal unsafe static int CDevice_UsesExtraKeys(CDevice* b)
	{
		return (*(uint*)((byte*)b + 984) & 1073741824U) != 0u && *(short*)((byte*)b + 4220) != 0 ? 1 : 0;
	}
	/// <summary>
	/// The physical size at 56 and 60 is what CDevice_IsSizeEqual scales by the resolution.
	/// </summary>
	internal unsafe static int CDevice_GetPhysicalWidth(CDevice* b)
	{

		return *(int*)((byte*)b + 56);
	}
	internal unsafe static int CDevice_GetPhysicalHeight(CDevice* b)
	{
		return *(int*)((byte*)b + 60);
	}
	/// <summary>
	/// Returns the raw int at 1564, not a value normalized to 0 or 1.
	/// </summary>
	internal unsafe static int CTabletPmtInfo_HasDriverService(CTabletPmtInfo* b)
	{
		return *(int*)((byte*)b + 1564);
	}

    /// <summary>
    /// b is not read here. The library info comes from the CWinTabLibMan singleton, so every device
    /// shares one library state.
    /// </summary>
    internal unsafe static CLibInfo* CDevice_GetLibInfo(CDevice* b)
    {
        return CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
    }
    /// <summary>
    /// Converts the bool from CLibInfo_IsLoaded into 1 or 0.
    /// </summary>
    internal unsafe static int CDevice_IsLibLoaded(CDevice* b)
    {
        return (CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())) ? 1 : 0);
    }
    internal unsafe static int CDevice_CheckFlagsNameValueSupport(CDevice* b)
    {
        CLibInfo* libInfo = CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance());
        bool isSupport0 = CLibInfo_HasFunction(libInfo, 6);
        bool isSupport1 = CLibInfo_HasFunction(libInfo, 8);
        bool isSupport2 = CLibInfo_HasFunction(libInfo, 9);

        // The result is inverted. It is 0 only when functions 6, 8 and 9 are all available and the
        // device type byte at 32 is not 1; otherwise it is 1. Example: a type 1 device gives 1
        // whatever the library offers.
        return isSupport0 && isSupport1 && isSupport2 && *((byte*)b + 32) != 1 ? 0 : 1;

    }
    internal unsafe static int CDevice_CheckCommandSupport(CDevice* b)
    {
        bool isSupport = CLibInfo_HasFunction(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), 10);
        // This result is also inverted, but it is 0 only for a type 1 device when function 10 is
        // available. Any other type gives 1.
        bool isTypeOneSupported = *((byte*)b + 32) == 1 && isSupport;
        return isTypeOneSupported ? 0 : 1;
    }
    internal unsafe static int CDevice_IsTypeOneThreeFive(CDevice* b)
    {
        // The type byte at 32 is the same one the two support checks above test against 1.
        byte deviceType = *((byte*)b + 32);
        switch (deviceType)
        {
            case 3:
            case 5:
            case 1:
                return 1;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Like the forwarders below, this does nothing unless CLibInfo_IsLoaded reports the library available. The
    /// first int of the device record is passed as the device handle.
    /// </summary>
    internal unsafe static void CDevice_TabletReset(CDevice* b)
    {
        if (CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            CLibInfo_TabletReset(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b);
        }
    }
    /// <summary>
    /// Each forwarder returns 0 without calling the library when CLibInfo_IsLoaded is false, so 0 can mean either
    /// that the library is unavailable or that the call failed.
    /// </summary>
    internal unsafe static int CDevice_TabletGetInfo(CDevice* b, tagTABLETINFOEXV2* lpTabletInfoEx)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletGetInfo(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, lpTabletInfoEx);
    }
    internal unsafe static int CDevice_TabletSetInfo(CDevice* b, tagTABLETINFOEXV2* lpTabletInfoEx)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletSetInfo(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, lpTabletInfoEx);
    }
    internal unsafe static int CDevice_TabletGetHwInfo(CDevice* b, tagHAREWAREINFOEXV3* lpHwInfoEx)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletGetHwInfo(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, lpHwInfoEx);
    }
    internal unsafe static int CDevice_TabletGetHwInfoV2(CDevice* b, tagHAREWAREINFOEXV3* lpHwInfoExV2)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletGetHwInfoV2(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, lpHwInfoExV2);
    }
    internal unsafe static int CDevice_TabletGetProtectData(CDevice* b, tagPROTECTDATA* lpProtectData)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletGetProtectData(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, lpProtectData);
    }
    internal unsafe static int CDevice_TabletSetFlags(CDevice* b, uint dwFlag)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletSetFlags(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, dwFlag);
    }
    internal unsafe static int CDevice_TabletGetKeys(CDevice* b, TBLFKEYSEXV2* pFKeys, uint dwFlag)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletGetKeys(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, pFKeys, dwFlag);
    }
    internal unsafe static int CDevice_TabletGetName(CDevice* b, sbyte* lpName)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletGetName(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, lpName);
    }
    internal unsafe static uint CDevice_TabletGetValue(CDevice* b, int nIdx, int bCreate)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0u;
        }
        return CLibInfo_TabletGetValue(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, nIdx, bCreate);
    }
    internal unsafe static int CDevice_TabletCommand(CDevice* b, uint uType, void* pData)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletCommand(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, uType, pData);
    }
    /// <summary>
    /// This uses CLibInfo_CheckTabletPresent, while CDevice_TabletIsPresent below calls
    /// CLibInfo_TabletIsPresent. The client-rectangle getters depend on this one.
    /// </summary>
    internal unsafe static int CDevice_IsPresent(CDevice* b)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_CheckTabletPresent(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b);
    }
    internal unsafe static int CDevice_TabletIsPresent(CDevice* b)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletIsPresent(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b);
    }
    internal unsafe static int CDevice_TabletGetState(CDevice* b, uint* pdwState)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        // This is the only forwarder that also checks the library info pointer for null before
        // calling through it. It returns 0 when the pointer is null.
        if (CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()) != null)
        {
            return CLibInfo_TabletGetState(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, pdwState);
        }
        return 0;
    }
    internal unsafe static int CDevice_TabletSetState(CDevice* b, uint dwState)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletSetState(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, dwState);
    }
    internal unsafe static int CDevice_TabletGetArea(CDevice* b, tagRECT* pRect)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletGetArea(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, pRect);
    }

    /// <summary>
    /// The rectangle is passed by value, unlike CDevice_TabletGetArea, which fills a rectangle the
    /// caller supplies.
    /// </summary>
    internal unsafe static int CDevice_TabletSetArea(CDevice* b, tagRECT Rect)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletSetArea(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, Rect);
    }
    internal unsafe static int CDevice_TabletCommandEx(CDevice* b, uint uType, void* pData, void* pData2)
    {
        if (!CLibInfo_IsLoaded(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance())))
        {
            return 0;
        }
        return CLibInfo_TabletCommandEx(CWinTabLibMan_GetLibInfo(CWinTabLibMan_GetInstance()), *(int*)b, uType, pData, pData2);
    }
    internal unsafe static int CDevice_IsSizeEqual(CDevice* b, uint dwWidth, uint dwHeight)
    {
        // MulDiv multiplies by 1000 and divides by the resolution with rounding, using a 64-bit
        // intermediate. Example: physical width 5000 and resolution 2000 give 2500. Both
        // dimensions must match for the result to be 1.
        int width = MulDiv(*(int*)((byte*)b + 56), 1000, *(ushort*)((byte*)b + 22));
        int height = MulDiv(*(int*)((byte*)b + 60), 1000, *(ushort*)((byte*)b + 22));
        return width == (int)dwWidth && height == (int)dwHeight ? 1 : 0;
    }
    /// <summary>
    /// Sends the flags to the driver only when the CDevice_UsesExtraKeys condition is false.
    /// </summary>
    internal unsafe static void CDevice_ApplyFlags(CDevice* b)
    {
        // The whole flags field is sent unchanged. The bit-30 test only decides whether it is sent
        // at all.
        int flags = *(int*)((byte*)b + 984);
        if (((uint)flags & 1073741824U) == 0u || *(short*)((byte*)b + 4220) == 0)
        {
            CDevice_TabletSetFlags(b, (uint)flags);
        }
    }
    /// <summary>
    /// Record nIdx holds its rectangle in the ints at 1020, 1024, 1028 and 1032 plus 20*nIdx;
    /// b+20*(nIdx+51) is the 1020 field. The result is then adjusted by FlipRectVertically using the value at
    /// 1012.
    /// </summary>
    internal unsafe static void CDevice_GetKeyRect(CDevice* b, int nIdx, tagRECT* lprc)
    {
        // Key record nIdx is 20 bytes starting at 1020 + 20*nIdx. The rectangle fills its first 16
        // bytes, and the key id that CActListManager_BuildFromDevice reads sits right after, at
        // 1036 + 20*nIdx.
        CDevice* entry = (CDevice*)((byte*)b + 20 * nIdx);
        SetRect(lprc, *(int*)((byte*)b + 20 * (nIdx + 51)), *(int*)((byte*)entry + 1024), *(int*)((byte*)entry + 1028), *(int*)((byte*)entry + 1032));
        FlipRectVertically(*(int*)((byte*)b + 1012), lprc);
    }
    internal unsafe static void CDevice_GetExtraKeyRect(CDevice* b, int nIdx, tagRECT* lprc)
    {
        // Extra records have the same 20-byte shape after the count at 4220. The rectangle is at
        // 4224 + 20*nIdx and the id at 4240 + 20*nIdx.
        CDevice* entry = (CDevice*)((byte*)b + 20 * nIdx);
        SetRect(lprc, *(int*)((byte*)entry + 4224), *(int*)((byte*)entry + 4228), *(int*)((byte*)entry + 4232), *(int*)((byte*)entry + 4236));
        FlipRectVertically(*(int*)((byte*)b + 1012), lprc);
    }
    internal unsafe static void CDevice_SetArea(CDevice* b, tagRECT* lprc)
    {

        // The new rectangle is copied in first and then fitted into the bounds stored as left,
        // top, right and bottom at 6792, 6796, 6800 and 6804. On an axis where it is larger than
        // the bounds, it is snapped to them. Otherwise it is shifted and keeps its size.
        tagRECT* rect = (tagRECT*)((byte*)b + 6808);
        CopyRect(rect, lprc);
        int right = *(int*)((byte*)b + 6816);
        int left = *(int*)rect;
        int boundRight = *(int*)((byte*)b + 6800);
        int boundLeft = *(int*)((byte*)b + 6792);
        if (right - left > boundRight - boundLeft)
        {
            *(int*)((byte*)b + 6816) = boundRight;
            *(int*)rect = boundLeft;
        }
        else
        {
            // Because the width fits, right past the bound and left before it cannot both hold, so
            // one shift is enough. Example: bounds 0 to 1000 and a rectangle from 900 to 1100. Its
            // 200 fits, right is 100 over, so it moves to 800 to 1000.
            if (right > boundRight)
            {
                OffsetRect(rect, boundRight - right, 0);
            }
            else
            {
                if (left < boundLeft)
                {
                    OffsetRect(rect, boundLeft - left, 0);
                }
            }
        }
        // The vertical edges are read after the horizontal step. That step only moves the
        // rectangle along x, so the two axes are handled independently.
        int bottom = *(int*)((byte*)b + 6820);
        int top = *(int*)((byte*)b + 6812);
        int boundBottom = *(int*)((byte*)b + 6804);
        int boundTop = *(int*)((byte*)b + 6796);
        if (bottom - top > boundBottom - boundTop)
        {
            *(int*)((byte*)b + 6820) = boundBottom;
            *(int*)((byte*)b + 6812) = boundTop;
        }
        else
        {
            if (bottom > boundBottom)
            {
                OffsetRect(rect, 0, boundBottom - bottom);
            }
            else
            {
                if (top < boundTop)
                {
                    OffsetRect(rect, 0, boundTop - top);
                }
            }
        }
    }
    internal unsafe static void CDevice_SetClientMonitor(CDevice* b, uint dwMonitor, tagRECT* lprc)
    {
        // The monitor list begins with an int count at offset 0. The rectangle at offset 4 is the
        // one index 0 selects.
        MONITORLIST* monitors = CSysDevMan_GetMonitorList(CSysDevMan_GetInstance());
        if (dwMonitor != 0u)
        {
            // 4294967295 is -1 as a uint and selects the custom rectangle at 176. A null lprc
            // leaves the device unchanged in that case.
            if (dwMonitor != 4294967295u)
            {
                // Indexes 1 to the count copy the list rectangle at 104*index - 80: offset 24 for
                // monitor 1 and 128 for monitor 2, so entries are 104 bytes apart. Other values
                // change nothing, including values above int.MaxValue, which turn negative here.
                if ((int)dwMonitor > 0 && (int)dwMonitor <= *(int*)monitors)
                {
                    *(int*)((byte*)b + 7880) = (int)dwMonitor;
                    CopyRect((tagRECT*)((byte*)b + 160), (tagRECT*)((byte*)monitors + (int)(dwMonitor * 104u) - 80));
                }
            }
            else
            {
                if (lprc != null)
                {
                    *(int*)((byte*)b + 7880) = -1;
                    CopyRect((tagRECT*)((byte*)b + 176), lprc);
                }
            }
        }
        else
        {
            *(int*)((byte*)b + 7880) = 0;
            // Index 0 is stored and the rectangle at offset 4 of the list is copied into 160.
            CopyRect((tagRECT*)((byte*)b + 160), (tagRECT*)((byte*)monitors + 4));
        }
    }
    /// <summary>
    /// Returns 0 when CDevice_IsPresent reports no device. The custom rectangle at 176 is used when the monitor
    /// index at 7880 is -1, and otherwise the rectangle at 160 is used.
    /// </summary>
    internal unsafe static int CDevice_GetClientLeft(CDevice* b)
    {
        if (CDevice_IsPresent(b) == 0)
        {
            return 0;
        }
        int value = *(int*)((byte*)b + 160);
        // 6908 + 972 is 7880, the index that CDevice_SetClientMonitor stores.
        if (*(int*)((byte*)b + 6908 + 972) == -1)
        {
            value = *(int*)((byte*)b + 176);
        }
        return value;
    }
    internal unsafe static int CDevice_GetClientTop(CDevice* b)
    {
        if (CDevice_IsPresent(b) == 0)
        {
            return 0;
        }
        // Makes the same choice as CDevice_GetClientLeft, reading the top at 164 or 180.
        int value = *(int*)((byte*)b + 164);
        if (*(int*)((byte*)b + 6908 + 972) == -1)
        {
            value = *(int*)((byte*)b + 180);
        }
        return value;
    }
    /// <summary>
    /// With no device, falls back to the screen width (metric index 0); CDevice_GetClientHeight uses the height (index
    /// 1).
    /// </summary>
    internal unsafe static int CDevice_GetClientWidth(CDevice* b)
    {
        if (CDevice_IsPresent(b) == 0)
        {
            return GetSystemMetricsUC(0);
        }
        // The width is right minus left of the chosen rectangle, read at +8 and +0. The height
        // below uses +12 and +4.
        int value = *(int*)((byte*)b + 160 + 8) - *(int*)((byte*)b + 160);
        if (*(int*)((byte*)b + 6908 + 972) == -1)
        {
            value = *(int*)((byte*)b + 176 + 8) - *(int*)((byte*)b + 176);
        }
        return value;
    }
    internal unsafe static int CDevice_GetClientHeight(CDevice* b)
    {
        if (CDevice_IsPresent(b) == 0)
        {
            return GetSystemMetricsUC(1);
        }
        int value = *(int*)((byte*)b + 160 + 12) - *(int*)((byte*)b + 160 + 4);
        if (*(int*)((byte*)b + 6908 + 972) == -1)
        {
            value = *(int*)((byte*)b + 176 + 12) - *(int*)((byte*)b + 176 + 4);
        }
        return value;
    }
    internal unsafe static int CDevice_GetCalibMethodFlag(CDevice* b, int iType)
    {
        // Type 1 reads the byte at 6784, type 2 the byte at 6785, and any other type returns 0.
        if (iType != 1)
        {
            if (iType != 2)
            {
                return 0;
            }
            return *((byte*)b + 6785) != 0 ? 1 : 0;
        }
        return *((byte*)b + 6784) != 0 ? 1 : 0;
    }
    internal unsafe static int CDevice_SetCalibMethodFlag(CDevice* b, int iType, int bSet)
    {
        // Both types rewrite the 16-bit word at 6784 as a whole and keep the other flag's byte.
        // Only the low 8 bits of bSet are stored, so 256 reads back as 0. Other types return 0
        // without writing.
        if (iType != 1)
        {
            if (iType != 2)
            {
                return 0;
            }
            *(short*)((byte*)b + 6784) = (short)(*(ushort*)((byte*)b + 6784) & 255 | (byte)bSet << 8);
            return 1;
        }
        *(short*)((byte*)b + 6784) = (short)(*((byte*)b + 6784 + 1) << 8 | (byte)bSet);
        return 1;
    }
    internal unsafe static void CDevice_SetButtonMapping(CDevice* b, uint dwMapping)
    {
        // Eight 4-bit fields are unpacked, lowest first, into the ints at 6872, 6876 and so on up
        // to 6900. A zero nibble stores the slot's own position, 0 to 7, so only the first slot
        // can end up holding 0. Example: 0x21 gives 1 and 2 in the first two slots and 2 to 7 in
        // the rest.
        uint nibble1 = dwMapping & 15u;
        if (nibble1 == 0u)
        {
            *(int*)((byte*)b + 6872) = 0;
        }
        else
        {
            *(int*)((byte*)b + 6872) = (int)nibble1;
        }
        dwMapping >>= 4;
        uint nibble2 = dwMapping & 15u;
        if (nibble2 == 0u)
        {
            *(int*)((byte*)b + 6876) = 1;
        }
        else
        {
            *(int*)((byte*)b + 6876) = (int)nibble2;
        }
        dwMapping >>= 4;
        uint nibble3 = dwMapping & 15u;
        if (nibble3 == 0u)
        {
            *(int*)((byte*)b + 6880) = 2;
        }
        else
        {
            *(int*)((byte*)b + 6880) = (int)nibble3;
        }
        dwMapping >>= 4;
        uint nibble4 = dwMapping & 15u;
        if (nibble4 == 0u)
        {
            *(int*)((byte*)b + 6884) = 3;
        }
        else
        {
            *(int*)((byte*)b + 6884) = (int)nibble4;
        }
        dwMapping >>= 4;
        uint nibble5 = dwMapping & 15u;
        if (nibble5 == 0u)
        {
            *(int*)((byte*)b + 6888) = 4;
        }
        else
        {
            *(int*)((byte*)b + 6888) = (int)nibble5;
        }
        dwMapping >>= 4;
        uint nibble6 = dwMapping & 15u;
        if (nibble6 == 0u)
        {
            *(int*)((byte*)b + 6892) = 5;
        }
        else
        {
            *(int*)((byte*)b + 6892) = (int)nibble6;
        }
        dwMapping >>= 4;
        uint nibble7 = dwMapping & 15u;
        if (nibble7 == 0u)
        {
            *(int*)((byte*)b + 6896) = 6;
        }
        else
        {
            *(int*)((byte*)b + 6896) = (int)nibble7;
        }
        dwMapping >>= 4;
        uint nibble8 = dwMapping & 15u;
        if (nibble8 == 0u)
        {
            *(int*)((byte*)b + 6900) = 7;
        }
        else
        {
            *(int*)((byte*)b + 6900) = (int)nibble8;
        }
    }
    /// <summary>
    /// Same unpacking as CDevice_SetButtonMapping, into the slots at 6840..6868.
    /// </summary>
    internal unsafe static void CDevice_SetButtonMapping2(CDevice* b, uint dwMapping)
    {
        // This table is separate from the one at 6872 to 6900, so a call here leaves that table as
        // it was.
        uint nibble1 = dwMapping & 15u;
        if (nibble1 == 0u)
        {
            *(int*)((byte*)b + 6840) = 0;
        }
        else
        {
            *(int*)((byte*)b + 6840) = (int)nibble1;
        }
        dwMapping >>= 4;
        uint nibble2 = dwMapping & 15u;
        if (nibble2 == 0u)
        {
            *(int*)((byte*)b + 6844) = 1;
        }
        else
        {
            *(int*)((byte*)b + 6844) = (int)nibble2;
        }
        dwMapping >>= 4;
        uint nibble3 = dwMapping & 15u;
        if (nibble3 == 0u)
        {
            *(int*)((byte*)b + 6848) = 2;
        }
        else
        {
            *(int*)((byte*)b + 6848) = (int)nibble3;
        }
        dwMapping >>= 4;
        uint nibble4 = dwMapping & 15u;
        if (nibble4 == 0u)
        {
            *(int*)((byte*)b + 6852) = 3;
        }
        else
        {
            *(int*)((byte*)b + 6852) = (int)nibble4;
        }
        dwMapping >>= 4;
        uint nibble5 = dwMapping & 15u;
        if (nibble5 == 0u)
        {
            *(int*)((byte*)b + 6856) = 4;
        }
        else
        {
            *(int*)((byte*)b + 6856) = (int)nibble5;
        }
        dwMapping >>= 4;
        uint nibble6 = dwMapping & 15u;
        if (nibble6 == 0u)
        {
            *(int*)((byte*)b + 6860) = 5;
        }
        else
        {
            *(int*)((byte*)b + 6860) = (int)nibble6;
        }
        dwMapping >>= 4;
        uint nibble7 = dwMapping & 15u;
        if (nibble7 == 0u)
        {
            *(int*)((byte*)b + 6864) = 6;
        }
        else
        {
            *(int*)((byte*)b + 6864) = (int)nibble7;
        }
        dwMapping >>= 4;
        uint nibble8 = dwMapping & 15u;
        if (nibble8 == 0u)
        {
            *(int*)((byte*)b + 6868) = 7;
        }
        else
        {
            *(int*)((byte*)b + 6868) = (int)nibble8;
        }
    }
    /// <summary>
    /// The -1 stored for the custom-rectangle case reads here as 4294967295, the value
    /// CDevice_SetClientMonitor tests for.
    /// </summary>
    internal unsafe static uint CDevice_GetClientMonitor(CDevice* b)
    {
        return *(uint*)((byte*)b + 6908 + 972);
    }
    internal unsafe static int CDevice_GetSupport(CDevice* b)
    {
        return *(int*)((byte*)b + 7876);
    }
    internal unsafe static void CDevice_SetSupport(CDevice* b, int bSupport)
    {
        *(int*)((byte*)b + 7876) = bSupport;
    }
    /// <summary>
    /// Clip size, inflate and support are plain ints at 7872, 7868 and 7876, set and read without
    /// any check.
    /// </summary>
    internal unsafe static int CDevice_GetClipSize(CDevice* b)
    {
        return *(int*)((byte*)b + 7872);
    }
    internal unsafe static void CDevice_SetClipSize(CDevice* b, int nClipSize)
    {
        *(int*)((byte*)b + 7872) = nClipSize;
    }
    internal unsafe static int CDevice_GetInflate(CDevice* b)
    {
        return *(int*)((byte*)b + 7868);
    }
    internal unsafe static void CDevice_SetInflate(CDevice* b, int nInflate)
    {
        *(int*)((byte*)b + 7868) = nInflate;
    }
    internal unsafe static CDevDataObj* CDevice_GetDevDataObj(CDevice* b)
    {
        // The data object is embedded at offset 6908. The accessors below that add 6908 to an
        // offset, and the getters whose names carry 976, 980, 984 and 996, address fields inside
        // it: for example, 7884 is 6908 + 976.
        return (CDevDataObj*)((byte*)b + 6908);
    }
    /// <summary>
    /// With bGet false, writes the value first; both paths return the stored value. The field is
    /// the same 7880 monitor index that CDevice_SetClientMonitor sets.
    /// </summary>
    internal unsafe static uint CDevice_ClientMonitor(CDevice* b, bool bGet, uint dwMonitorCount)
    {
        if (!bGet)
        {
            *(int*)((byte*)b + 6908 + 972) = (int)dwMonitorCount;
        }
        return *(uint*)((byte*)b + 6908 + 972);
    }
    internal unsafe static uint CDevice_GetDataField976(CDevice* b)
    {
        return *(uint*)((byte*)b + 7884);
    }
    internal unsafe static uint CDevice_GetDataField980(CDevice* b)
    {
        return *(uint*)((byte*)b + 7888);
    }
    internal unsafe static uint CDevice_GetDataField984(CDevice* b)
    {
        return *(uint*)((byte*)b + 7892);
    }
    internal unsafe static uint CDevice_MonitorInch(CDevice* b, bool bGet, uint dwMonitorInch)
    {
        // In each bGet accessor here, a true bGet ignores the value argument and only reads. The
        // monitor inch field is at 6908 + 992.
        if (!bGet)
        {
            *(int*)((byte*)b + 6908 + 992) = (int)dwMonitorInch;
        }
        return *(uint*)((byte*)b + 6908 + 992);
    }
    internal unsafe static uint CDevice_GetDataField996(CDevice* b)
    {
        return *(uint*)((byte*)b + 7904);
    }
    internal unsafe static uint CDevice_CloseHotKeyPage(CDevice* b, bool bGet, uint dwCloseHotKeyPage)
    {
        if (!bGet)
        {
            *(int*)((byte*)b + 6908 + 1000) = (int)dwCloseHotKeyPage;
        }
        return *(uint*)((byte*)b + 6908 + 1000);
    }
    internal unsafe static uint CDevice_ShowAddressMode(CDevice* b, bool bGet, uint dwShowAddressMode)
    {
        if (!bGet)
        {
            *(int*)((byte*)b + 6908 + 1004) = (int)dwShowAddressMode;
        }
        return *(uint*)((byte*)b + 6908 + 1004);
    }
    internal unsafe static uint CDevice_TemplateMode(CDevice* b, bool bGet, uint bTemplateMode)
    {
        if (!bGet)
        {
            *(int*)((byte*)b + 6908 + 1012) = (int)bTemplateMode;
        }
        return *(uint*)((byte*)b + 6908 + 1012);
    }
    internal unsafe static uint CDevice_OrgUseHotCell(CDevice* b, bool bGet, uint dwOrgUseHotCell)
    {
        if (!bGet)
        {
            *(int*)((byte*)b + 6908 + 1016) = (int)dwOrgUseHotCell;
        }
        return *(uint*)((byte*)b + 6908 + 1016);
    }
    internal unsafe static uint CDevice_NewUseHotCell(CDevice* b, bool bGet, uint NewUseHotCell)
    {
        if (!bGet)
        {
            *(int*)((byte*)b + 6908 + 1020) = (int)NewUseHotCell;
        }
        return *(uint*)((byte*)b + 6908 + 1020);
    }
    internal unsafe static bool CDevice_IsPass(CDevice* b, bool bGet, bool IsPass)
    {
        // The flag is one byte at 6908 + 1040. It is written as a bool and any non-zero byte reads
        // back as true.
        if (!bGet)
        {
            *(bool*)((byte*)b + 6908 + 1040) = IsPass;
        }
        return *((byte*)b + 6908 + 1040) != 0;
    }
}
