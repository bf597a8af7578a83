using System;
using System.Collections.Generic;
using CybeRa;

/// <summary>
/// The express keys and slider items with their functions, the function menu built from the library's menu
/// data, and a key and the slider written, then read back after a restart (Dispose, new PrilaFenEx, InitLib).
/// </summary>
static partial class Program
{
    /// <summary>
    /// Lists the keys, builds both function menus, saves a key and the slider items, then restarts
    /// to read them back. lib is left started again because the caller goes on using it.
    /// </summary>
    static partial void ShowKeys(PrilaFenEx lib)
    {
        ShowKeyList(lib);
        // Manager 1 builds the express-key menu and manager 2 the slider menu, as the labels below
        // print them.
        CMenuItemNode menu = BuildMenu(lib, 1);
        CMenuItemNode sliderMenu = BuildMenu(lib, 2);
        Console.WriteLine("express-key menu:");
        ShowMenu(menu, "  ");
        Console.WriteLine("slider menu:");
        ShowMenu(sliderMenu, "  ");
        unsafe
        {
            // The parameter is a CPropNode pointer, so even a null argument needs an unsafe
            // context.
            Console.WriteLine("CreateMenuItemNode(null): " + (lib.CreateMenuItemNode(null) == null ? "null" : "a node"));
        }

        CHotKeyObj key = new CHotKeyObj();
        // Key 0 supplies the function ID that the update and the registry write below work on.
        lib.GetHotKeyInfoByIndex(0, key);
        // The alias is preset so the output shows whether the update replaced it.
        CHotKeyObj found = new CHotKeyObj { m_strAlias = "my alias" };
        // C# evaluates the concatenation left to right. The key and alias printed therefore come
        // from the first call, before the 9999 call reuses found.
        Console.WriteLine("UpdateHotKeyObjByFunID(" + key.m_dwFunctionID + "): " + lib.UpdateHotKeyObjByFunID(key.m_dwFunctionID, found)
            + ", key " + found.m_nFKeys + " \"" + found.m_strAlias + "\"; (9999): " + lib.UpdateHotKeyObjByFunID(9999, found));

        // Each run swaps between two functions, so a run always shows a change.
        CMenuItemNode node = FindFunction(menu, key.m_dwFunctionID == 31 ? 40 : 31);
        Console.WriteLine("WriteDataToRegistry(" + node.GetMenuText() + ", key " + key.m_nFKeys + "): "
            + lib.WriteDataToRegistry(node, key));
        // Each item gets its own object because the list is passed whole to
        // WriteSliderDataToRegistry. ShowKeyList reuses one object because it only prints.
        List<CHotKeyObj> items = new List<CHotKeyObj>();
        for (int i = 0; i < lib.GetSliderItemCount(); i++)
        {
            items.Add(new CHotKeyObj());
            lib.GetSliderItemInfoByIndex(i, items[i]);
        }
        // With no slider items there is nothing to write, and neither items[0] nor the last item
        // exists.
        if (items.Count > 0)
        {
            // As with the key, this alternates between two functions so each run changes what is
            // saved.
            node = FindFunction(sliderMenu, items[0].m_dwFunctionID == 103 ? 101 : 103);
            Console.WriteLine("WriteSliderDataToRegistry(" + node.GetMenuText() + ", slider items): "
                + lib.WriteSliderDataToRegistry(node, items));
            // The other form saves the lists that already hold one of the node's functions: give the last slider
            // item a function of the node in memory first.
            CHotKeyObj last = items[items.Count - 1];
            node = FindFunction(sliderMenu, 105);
            // m_pobjData is a native CActList pointer, so the call needs an unsafe context.
            unsafe
            {
                last.m_pobjData->CActList_FunID(false, 105);
            }
            Console.WriteLine("key " + last.m_nFKeys + " set to 105 in memory, WriteSliderDataToRegistry(" + node.GetMenuText()
                + "): " + lib.WriteSliderDataToRegistry(node));
        }

        // A new instance reads from what was saved rather than from this instance's memory, so the
        // list printed next shows whether the writes persisted.
        lib.Dispose();
        PrilaFenEx again = new PrilaFenEx();
        Console.WriteLine("Dispose, new PrilaFenEx, InitLib: " + again.InitLib());
        ShowKeyList(again);
        again.Dispose();
        // The caller goes on with lib after this method returns.
        lib.InitLib();
    }

    /// <summary>
    /// The loops stop at the first index the library rejects, not at the printed count, so the
    /// output shows whether the two agree.
    /// </summary>
    static void ShowKeyList(PrilaFenEx lib)
    {
        CHotKeyObj key = new CHotKeyObj();
        Console.WriteLine("GetHotKeyCount: " + lib.GetHotKeyCount());
        for (int i = 0; lib.GetHotKeyInfoByIndex(i, key); i++)
        {
            ShowKey(key);
        }
        Console.WriteLine("GetSliderItemCount: " + lib.GetSliderItemCount());
        for (int i = 0; lib.GetSliderItemInfoByIndex(i, key); i++)
        {
            ShowKey(key);
        }
    }

    static void ShowKey(CHotKeyObj key)
    {
        Console.WriteLine("  key " + key.m_nFKeys + ": function " + key.m_dwFunctionID + " \"" + key.m_strAlias + "\" / \""
            + key.m_strShortName + "\"" + (key.m_bDisable ? " (disabled)" : ""));
    }

    /// <summary>
    /// 68 bytes is the Size of CPropNode. The raw block is constructed in place, then Build fills
    /// it before CreateMenuItemNode wraps it.
    /// </summary>
    static unsafe CMenuItemNode BuildMenu(PrilaFenEx lib, int nMgrID)
    {
        CPropNode* root = Module1.CPropNode_CPropNode((CPropNode*)Module1.@new(68));
        Module1.CPropNode_Build(root, 1, nMgrID);
        return lib.CreateMenuItemNode(root);
    }

    /// <summary>
    /// Recurses into every item, indenting each level by two spaces.
    /// </summary>
    static void ShowMenu(CMenuItemNode node, string indent)
    {
        for (int i = 0; i < node.GetItemCount(); i++)
        {
            CMenuItemNode item = node.GetItem(i);
            // A separator is printed as a line and is not descended into.
            if (item.IsSeperator())
            {
                Console.WriteLine(indent + "--------");
                continue;
            }
            // An item may carry several functions. They are joined with slashes, for example
            // "31/40".
            string functions = "";
            foreach (CMenuItemInfo prop in item.GetPropList())
            {
                functions += (functions == "" ? "" : "/") + prop.GetPropAsInt(3);
            }
            Console.WriteLine(indent + item.GetMenuText() + ": function " + functions
                + (item.GetStringKey() != "" ? ", key " + item.GetStringKey() : "")
                + (item.IsSliderItem() ? ", slider" : "") + (item.IsCustomKey() ? ", custom key" : ""));
            ShowMenu(item, indent + "  ");
        }
    }

    /// <summary>
    /// Depth-first in menu order: an item is checked before its children, so the first match wins.
    /// Returns null when no item holds the function.
    /// </summary>
    static CMenuItemNode FindFunction(CMenuItemNode node, int nFunID)
    {
        for (int i = 0; i < node.GetItemCount(); i++)
        {
            CMenuItemNode item = node.GetItem(i);
            CMenuItemNode found = item.ContainFunID(nFunID) ? item : FindFunction(item, nFunID);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
