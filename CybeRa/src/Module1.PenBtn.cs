using CybeRa;

// Pen-button functions. CPenBtnFunction (24 bytes): +0 +4 +8 +12 properties 0..3 (0 item data: the byte the device
// keeps for a button with this function, 1 function ID: its text in the language data, 2 item data when selected,
// 3 menu ID), +16 PenEraserMode of the function, +20 number of its description's string resource. The list at
// CSysDevMan+780 (CPenBtnFunMgr, a CPtrList) is loaded from the pen lines of the language data with the cursor's
// action list (UpdateCursorActList).
internal unsafe partial class Module1
{
    internal static int CPenBtnFunction_GetProperty(CPenBtnFunction* b, int nProp)
    {
        if (!CPenBtnFunction_IsValidProp(b, nProp))
        {
            return 0;
        }
        return *(int*)((byte*)b + nProp * 4);
    }

    /// <summary>
    /// True when property nProp is item data (0 active, 2 selected) of the eraser function: that function turns
    /// the pen into its eraser, which is no button code the device reports, so GetActive, GetSelectedActive and
    /// IsActiveIdx take it as 0.
    /// </summary>
    internal static bool CPenBtnFunction_IsEqual(CPenBtnFunction* b, int nProp)
    {
        return (nProp == 0 || nProp == 2) && *(int*)((byte*)b + 16) == (int)PenEraserMode.PEN_ERASER_MODE_ERASER;
    }

    /// <summary>
    /// The description is the string resource of the function's menu command, which has the menu ID as number.
    /// </summary>
    internal static void CPenBtnFunction_SaveDescriptionToResource(CPenBtnFunction* b)
    {
        *(int*)((byte*)b + 20) = CPenBtnFunction_GetProperty(b, 3);
    }

    /// <summary>
    /// The function holds only numbers: nothing to release.
    /// </summary>
    internal static void CPenBtnFunction__CPenBtnFunction(CPenBtnFunction* b)
    {
    }

    /// <summary>
    /// Replaces the list with the functions of the language data's pen lines, in order: item data, function ID,
    /// the same item data when selected, menu ID 33000 + function ID (the offset CPropNode menu IDs use) and the
    /// eraser mode. Returns their number.
    /// </summary>
    internal static int CPenBtnFunMgr_Load(CPenBtnFunMgr* b)
    {
        CPenBtnFunMgr_RemoveAll(b);
        foreach (string[] fields in LangDataLines("pen"))
        {
            int* pobjItem = (int*)@new((uint)sizeof(CPenBtnFunction));
            pobjItem[0] = int.Parse(fields[0]);
            pobjItem[1] = int.Parse(fields[1]);
            pobjItem[2] = pobjItem[0];
            pobjItem[3] = 33000 + pobjItem[1];
            pobjItem[4] = int.Parse(fields[2]);
            CPenBtnFunction_SetDefaultDescription((CPenBtnFunction*)pobjItem);
            CPtrList_AddTail((CPtrList*)b, pobjItem);
        }
        return CPenBtnFunMgr_GetCount(b);
    }

    internal static CPenBtnFunction* CPenBtnFunMgr_GetByItemData(CPenBtnFunMgr* b, int nItemData) => CPenBtnFunMgr_FindActive(b, nItemData);

    internal static CPenBtnFunction* CPenBtnFunMgr_GetByMenuID(CPenBtnFunMgr* b, int nMenuID) => CPenBtnFunMgr_FindByMenuID(b, nMenuID);
}

public partial struct CSysDevMan
{
    internal unsafe CPenBtnFunMgr* GetPenWinListMgrUsed() { fixed (CSysDevMan* p = &this) return Module1.GetPenWinListMgrUsed(p); }

    internal unsafe CPenBtnFunction* GetPenWinMenuByDeviceNIdx(int nBtnIdx) { fixed (CSysDevMan* p = &this) return Module1.GetPenWinMenuByDeviceNIdx(p, nBtnIdx); }

    public unsafe CVKeyMan* GetVKeyMan() { fixed (CSysDevMan* p = &this) return Module1.GetVKeyMan(p); }
}

internal partial struct CPenBtnFunMgr
{
    public unsafe CPenBtnFunction* CPenBtnFunMgr_GetAt(int nIdx) { fixed (CPenBtnFunMgr* p = &this) return Module1.CPenBtnFunMgr_GetAt(p, nIdx); }

    public unsafe int CPenBtnFunMgr_GetCount() { fixed (CPenBtnFunMgr* p = &this) return Module1.CPenBtnFunMgr_GetCount(p); }
}

internal partial struct CPenBtnFunction
{
    public unsafe int CPenBtnFunction_GetActive() { fixed (CPenBtnFunction* p = &this) return Module1.CPenBtnFunction_GetActive(p); }
}
