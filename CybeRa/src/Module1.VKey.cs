// Virtual keys. CVKeyItem (24 bytes): +4 ushort value (DirectInput key code), +8 CString name, +12 ctrl key
// flag, +16 user-defined flag, +20 CString alias.
internal unsafe partial class Module1
{
    /// <summary>
    /// The four default keys (CVKeyMan_GetDefaultCount): DirectInput codes of the left Ctrl, Shift, Alt and
    /// Windows keys, with their DirectInput names and their usual labels as aliases.
    /// </summary>
    private static readonly ushort[] s_vkeyDefaultVal = { 0x1D, 0x2A, 0x38, 0xDB };
    private static readonly string[] s_vkeyDefaultName = { "LCONTROL", "LSHIFT", "LMENU", "LWIN" };
    private static readonly string[] s_vkeyDefaultAlias = { "Ctrl", "Shift", "Alt", "Win" };

    /// <summary>
    /// Rows of the keyboard and the DirectInput code of each row's first key: the characters
    /// CVKeyMan_CreateItemFromChar knows.
    /// </summary>
    private static readonly string[] s_vkeyRows = { "1234567890", "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM" };
    private static readonly ushort[] s_vkeyRowVal = { 0x02, 0x10, 0x1E, 0x2C };

    internal static CVKeyItem* CVKeyItem_CVKeyItem(CVKeyItem* b)
    {
        ZeroBlock(b, 24);
        return b;
    }

    /// <summary>
    /// Releases the item's name and alias.
    /// </summary>
    internal static void CVKeyItem__CVKeyItem(CVKeyItem* b)
    {
        CVKeyItem_Text(b, 8, false, null);
        CVKeyItem_Text(b, 20, false, null);
    }

    /// <summary>
    /// Text of the slot at nOffset (8 name, 20 alias); with bGet false it is set to strText first (null
    /// releases it). "" when the item has none.
    /// </summary>
    internal static string CVKeyItem_Text(CVKeyItem* b, int nOffset, bool bGet, string strText)
    {
        ATL.CString* pstrText = (ATL.CString*)((byte*)b + nOffset);
        if (!bGet)
        {
            CString_SetText(pstrText, strText);
        }
        return CString_GetText(pstrText);
    }

    /// <summary>
    /// Fills item with default key nIdx (0..3). A null item is left as it is.
    /// </summary>
    internal static void CVKeyMan_InitDefaultItem(CVKeyMan* b, int nIdx, CVKeyItem* pobjItem)
    {
        if (pobjItem == null)
        {
            return;
        }
        CVKeyItem_Value(pobjItem, false, s_vkeyDefaultVal[nIdx]);
        CVKeyItem_Text(pobjItem, 8, false, s_vkeyDefaultName[nIdx]);
        CVKeyItem_Text(pobjItem, 20, false, s_vkeyDefaultAlias[nIdx]);
        CVKeyItem_CtrlKey(pobjItem, false, 1);
        CVKeyItem_UserDef(pobjItem, false, 0);
    }

    /// <summary>
    /// A user-defined key for a letter or digit (either case): its DirectInput code, the character as name and
    /// alias. Null for another character.
    /// </summary>
    internal static CVKeyItem* CVKeyMan_CreateItemFromChar(CVKeyMan* b, byte bVal)
    {
        char ch = char.ToUpperInvariant((char)bVal);
        for (int nRow = 0; nRow < s_vkeyRows.Length; nRow++)
        {
            int nCol = s_vkeyRows[nRow].IndexOf(ch);
            if (nCol >= 0)
            {
                CVKeyItem* pobjItem = CVKeyItem_CVKeyItem((CVKeyItem*)@new(24U));
                CVKeyItem_Value(pobjItem, false, (ushort)(s_vkeyRowVal[nRow] + nCol));
                CVKeyItem_Text(pobjItem, 8, false, ch.ToString());
                CVKeyItem_Text(pobjItem, 20, false, ch.ToString());
                CVKeyItem_UserDef(pobjItem, false, 1);
                return pobjItem;
            }
        }
        return null;
    }

    internal static int GetItemCount(CVKeyMan* b) => CVKeyMan_GetCount(b);

    internal static CVKeyItem* GetItem(CVKeyMan* b, int nIdx) => CVKeyMan_GetAt(b, nIdx);
}
