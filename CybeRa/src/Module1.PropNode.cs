using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

// The menu is built by CPropNode_Build, which no public member reaches: the example and the tests call it.
[assembly: InternalsVisibleTo("CybeRa.Example")]
[assembly: InternalsVisibleTo("CybeRa.Tests")]

// The function menu: CPropNode (68 bytes: child CPtrList +4, item CPtrList +32, node id +60, manager id +64),
// CPropItem (16 CPropAttrb of 16 bytes: +0 value, +4 CString text, +8 valid flag, +12 kind) and the data
// access that CPropNode_Build reads: the menu data Menu.txt, embedded in the library.
internal partial class Module1
{
    private static string[] s_menuData;

    internal static unsafe global::CPropNode* CPropNode_CPropNode(global::CPropNode* b)
    {
        *(int*)b = 0;
        ConstructPtrList((CPtrList*)((byte*)b + 4));
        ConstructPtrList((CPtrList*)((byte*)b + 32));
        *(int*)((byte*)b + 60) = 0;
        *(int*)((byte*)b + 64) = -1;
        return b;
    }

    /// <summary>
    /// Frees the whole subtree and the node's items.
    /// </summary>
    internal static unsafe void CPropNode__CPropNode(global::CPropNode* b)
    {
        CPropNode_RemoveChildList(b, (CPtrList*)((byte*)b + 4));
        CPropNode_RemoveItemList(b, (CPtrList*)((byte*)b + 32));
    }

    /// <summary>
    /// Creates the property items of node nNodeID (of the manager at +64) from the menu data, in
    /// order, and adds them to pList. Returns their number.
    /// </summary>
    internal static unsafe int CPropNode_LoadItems(global::CPropNode* b, int nNodeID, CPtrList* pList)
    {
        int nRet = 0;
        foreach (string[] fields in MenuDataLines("item", nNodeID, *(int*)((byte*)b + 64))) {
            global::CPropItem* pobjItem = (global::CPropItem*)@new(256U);
            if (pobjItem == null) {
                break;
            }
            CPropItem_Init(pobjItem);
            string[] values = fields[3].Split('|');
            for (int nIdx = 0; nIdx < values.Length && nIdx < CPropItem_GetSize(pobjItem); nIdx++) {
                CPropAttrb_Set((global::CPropAttrb*)((byte*)pobjItem + nIdx * 16), values[nIdx].Trim());
            }
            CPtrList_AddTail(pList, pobjItem);
            nRet++;
        }
        return nRet;
    }

    /// <summary>
    /// Number of children of menu node nNodeID of manager nMgrID; 0 for a node the data lacks.
    /// </summary>
    internal static int GetDANodeChildCountFromNodeId(int nNodeID, int nMgrID)
    {
        return DANodeChildren(nNodeID, nMgrID)?.Length ?? 0;
    }

    /// <summary>
    /// Id of child nIdx (below GetDANodeChildCountFromNodeId) of menu node nNodeID.
    /// </summary>
    internal static int QueryDAChildNodeFromNodeIdAndIndex(int nNodeID, int nIdx, int nMgrID)
    {
        string[] children = DANodeChildren(nNodeID, nMgrID);
        return children == null ? 0 : int.Parse(children[nIdx]);
    }

    /// <summary>
    /// The child ids of menu node nNodeID of manager nMgrID as the data lists them; null for a node it lacks.
    /// </summary>
    private static string[] DANodeChildren(int nNodeID, int nMgrID)
    {
        foreach (string[] fields in MenuDataLines("node", nNodeID, nMgrID)) {
            return fields[3].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }
        return null;
    }

    /// <summary>
    /// Default function of key nFKey in the menu data's profile; -1 when it gives none.
    /// </summary>
    internal static int GetDAKeyFunction(int nFKey)
    {
        foreach (string[] fields in MenuDataLines("key", nFKey, -1)) {
            return int.Parse(fields[3].Trim());
        }
        return -1;
    }

    /// <summary>
    /// The lines of a text file embedded in the library.
    /// </summary>
    internal static string[] ResourceLines(string name)
    {
        using (Stream stream = typeof(Module1).Assembly.GetManifestResourceStream(name))
        using (StreamReader reader = new StreamReader(stream)) {
            return reader.ReadToEnd().Split('\n');
        }
    }

    /// <summary>
    /// The lines "kind id manager : rest" (a key line has no manager) of the menu data that match,
    /// split into those four parts.
    /// </summary>
    private static IEnumerable<string[]> MenuDataLines(string kind, int nID, int nMgrID)
    {
        if (s_menuData == null) {
            s_menuData = ResourceLines("CybeRa.Menu.txt");
        }
        foreach (string line in s_menuData) {
            int colon = line.IndexOf(':');
            if (line.StartsWith("#") || colon < 0) {
                continue;
            }
            string[] head = line.Substring(0, colon).Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (head.Length >= 2 && head[0] == kind && int.Parse(head[1]) == nID && (head.Length == 2 || int.Parse(head[2]) == nMgrID)) {
                yield return new[] { head[0], head[1], head.Length == 2 ? "" : head[2], line.Substring(colon + 1).TrimEnd('\r') };
            }
        }
    }

    internal static unsafe void CPropItem_Clear(global::CPropItem* b)
    {
        for (int nIdx = 0; nIdx < CPropItem_GetSize(b); nIdx++) {
            CPropAttrb_Clear((global::CPropAttrb*)((byte*)b + nIdx * 16));
        }
    }

    internal static unsafe void CPropItem__CPropItem(global::CPropItem* b)
    {
        CPropItem_Clear(b);
    }

    /// <summary>
    /// DWORD value of attribute nIdx (2 valid/separator, 3 function ID, 4..12 slider settings); 0
    /// when it is unset or out of range.
    /// </summary>
    internal static unsafe uint CPropItem_GetValueInfFun(global::CPropItem* b, int nIdx)
    {
        if (nIdx < 0 || nIdx >= CPropItem_GetSize(b)) {
            return 0U;
        }
        global::CPropAttrb* pobjAttrb = (global::CPropAttrb*)((byte*)b + nIdx * 16);
        return CPropAttrb_IsValid(pobjAttrb) ? *(uint*)pobjAttrb : 0U;
    }

    /// <summary>
    /// Attribute nIdx as text: a string as it is, a number in decimal, "" when unset.
    /// </summary>
    internal static unsafe string CPropItem_GetValueText(global::CPropItem* b, int nIdx)
    {
        if (nIdx < 0 || nIdx >= CPropItem_GetSize(b)) {
            return "";
        }
        global::CPropAttrb* pobjAttrb = (global::CPropAttrb*)((byte*)b + nIdx * 16);
        if (!CPropAttrb_IsValid(pobjAttrb)) {
            return "";
        }
        return *(int*)((byte*)pobjAttrb + 12) == 2 ? CString_GetText((ATL.CString*)((byte*)pobjAttrb + 4)) : (*(uint*)pobjAttrb).ToString();
    }

    internal static unsafe void CPropAttrb_Clear(global::CPropAttrb* b)
    {
        CString_Destruct((ATL.CString*)((byte*)b + 4));
        *(uint*)b = 0U;
        *((byte*)b + 8) = 0;
        *(int*)((byte*)b + 12) = 0;
    }

    /// <summary>
    /// Sets the attribute from the menu data: a number is a DWORD (kind 1), other text a string
    /// (kind 2), and an empty field leaves it unset.
    /// </summary>
    internal static unsafe void CPropAttrb_Set(global::CPropAttrb* b, string strValue)
    {
        CPropAttrb_Clear(b);
        if (strValue == "") {
            return;
        }
        uint nValue;
        if (uint.TryParse(strValue, out nValue)) {
            *(uint*)b = nValue;
            *(int*)((byte*)b + 12) = 1;
        }
        else {
            CString_SetText((ATL.CString*)((byte*)b + 4), strValue);
            *(int*)((byte*)b + 12) = 2;
        }
        *((byte*)b + 8) = 1;
    }

    internal static unsafe int GetPropItemCount(global::CPropNode* b) { return CPropNode_GetItemCount(b); }
    internal static unsafe global::CPropItem* GetItem(global::CPropNode* b, int nIdx) { return CPropNode_GetItem(b, nIdx); }
    internal static unsafe int GetChildCount(global::CPropNode* b) { return CPropNode_GetChildCount(b); }
    internal static unsafe global::CPropNode* GetChild(global::CPropNode* b, int nIdx) { return CPropNode_GetChild(b, nIdx); }
}

public partial struct CPropNode
{
    public unsafe int CPropNode_GetChildCount() { fixed (CPropNode* p = &this) return Module1.CPropNode_GetChildCount(p); }
    public unsafe CPropNode* CPropNode_GetChild(int nIdx) { fixed (CPropNode* p = &this) return Module1.CPropNode_GetChild(p, nIdx); }
    public unsafe CPropItem* CPropNode_GetItem(int nIdx) { fixed (CPropNode* p = &this) return Module1.CPropNode_GetItem(p, nIdx); }
}

public partial class CMenuItemInfo
{
    /// <summary>
    /// Takes each attribute of the native item as text: 0 the text, 2 the separator flag, 3 the
    /// function ID, 4 the key string.
    /// </summary>
    public unsafe void CopyDataToObj(CPropItem* pobjItem)
    {
        int itemCount = GetItemCount();
        for (int i = 0; i < itemCount; i++)
        {
            strarray[i] = Module1.CPropItem_GetValueText(pobjItem, i);
        }
    }
}
