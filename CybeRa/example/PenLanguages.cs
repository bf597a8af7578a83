using System;
using CybeRa;

/// <summary>
/// Pen buttons and the pen-function list, the languages with a function's text in each, and the virtual keys.
/// </summary>
static partial class Program
{
    static partial void ShowPenAndLanguages(PrilaFenEx lib)
    {
        Console.WriteLine("GetPenButtonCount: " + lib.GetPenButtonCount() + ", GetPenEraserModeCount: " + lib.GetPenEraserModeCount());
        for (int i = 0; i < lib.GetPenButtonCount(); i++)
        {
            Console.WriteLine("  pen button " + i + ": function item data " + lib.GetPenFunItemDataByPenButtonIdx(i));
        }
        string list = "";
        // Starts at -1 to show the result for an index below the list.
        for (int i = -1; i <= 5; i++)
        {
            list += (i == -1 ? "" : ", ") + "[" + i + "] " + lib.GetFunItemDataByFunIdx(i);
        }
        Console.WriteLine("  pen-function list item data: " + list);

        // true reads the saved index. It is restored at the end so the switching in the loop does
        // not stay in effect.
        int saved = lib.ConfigCurLangIndex(true, 0);
        Console.WriteLine("GetLanguageCount: " + lib.GetLanguageCount() + ", current language (saved): " + saved);
        for (int i = 0; i < lib.GetLanguageCount(); i++)
        {
            Console.WriteLine("  ConfigCurLangIndex(false, " + i + "): " + lib.ConfigCurLangIndex(false, i)
                + ": function 12 \"" + lib.GetCurLangTextByFunID(12) + "\", function 3 \""
                + lib.GetCurLangTextByFunID(3) + "\"");
        }
        Console.WriteLine("  ConfigCurLangIndex(false, 5) (not in the list): " + lib.ConfigCurLangIndex(false, 5));
        Console.WriteLine("  back to the saved one: " + lib.ConfigCurLangIndex(false, saved));

        CVKeyMgrObj keys = new CVKeyMgrObj();
        Console.WriteLine("GetVKeyMgrObj: " + lib.GetVKeyMgrObj(keys) + ", GetItemCount: " + keys.GetItemCount());
        ShowVKeys(keys);
        // Index GetItemCount is one past the last item. The second call shows the result for a
        // null info object.
        Console.WriteLine("  GetVKeyItemInfoByIndex(" + keys.GetItemCount() + "): " + keys.GetVKeyItemInfoByIndex(keys.GetItemCount(), new CVKeyItemInfo())
            + ", (0, null): " + keys.GetVKeyItemInfoByIndex(0, null));
    }

    static void ShowVKeys(CVKeyMgrObj keys)
    {
        for (int i = 0; i < keys.GetItemCount(); i++)
        {
            // Each item gets a fresh object, so no field carries over from the previous item.
            CVKeyItemInfo info = new CVKeyItemInfo();
            keys.GetVKeyItemInfoByIndex(i, info);
            Console.WriteLine("  virtual key " + i + ": " + info.m_strName + " 0x" + info.m_wVal.ToString("X2") + " alias " + info.m_strAlias
                + ", ctrl " + info.m_bCtrlKey + ", user-defined " + info.m_bUserDef);
        }
    }
}
