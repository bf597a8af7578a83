using System;
using System.Collections.Generic;
using Microsoft.Win32;

// The language manager: the shared CLangMgr (gobjLangMgr, CLangMgr_GetInstance; 40 bytes: the loaded CLangInfo at +0, the created
// flag at +36), CLangInfo (+0 language index, +4 Windows language ID) and the language data it reads, LangData.txt,
// embedded in the library. The chosen language is kept in the registry (HKCU\Software\CybeRa\Language, LangID).
internal unsafe partial class Module1
{
    /// <summary>
    /// The shared language manager, created by CLangMgr_GetInstance and freed by CLangMgr_Term.
    /// </summary>
    internal static CLangMgr* gobjLangMgr;

    internal const string LangRegistryKey = @"Software\CybeRa\Language";

    private static string[] s_langData;

    /// <summary>
    /// Creates the shared language manager on first use, with the saved language loaded.
    /// </summary>
    internal static CLangMgr* CLangMgr_GetInstance()
    {
        if (gobjLangMgr == null)
        {
            CLangMgr* memory = (CLangMgr*)@new((uint)sizeof(CLangMgr));
            if (memory != null)
            {
                gobjLangMgr = CLangMgr_CLangMgr(memory);
            }
        }
        return gobjLangMgr;
    }

    /// <summary>
    /// Loads the language saved in the registry, or language 0 when none is saved or the saved one is not in the
    /// data any more, and marks the manager created.
    /// </summary>
    internal static CLangMgr* CLangMgr_CLangMgr(CLangMgr* b)
    {
        int nIdx = -1;
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(LangRegistryKey))
        {
            object value = key?.GetValue("LangID");
            int i = 0;
            foreach (string[] fields in LangDataLines("lang"))
            {
                if (value is int && int.Parse(fields[1]) == (int)value)
                {
                    nIdx = i;
                }
                i++;
            }
        }
        if (!CLangMgr_LoadLangInfo(b, nIdx))
        {
            CLangMgr_LoadLangInfo(b, 0);
        }
        CLangMgr_VarCreated(b, false, true);
        return b;
    }

    /// <summary>
    /// The manager owns no memory besides its block; destroying it clears the created flag.
    /// </summary>
    internal static void CLangMgr_Destroy(CLangMgr* b)
    {
        CLangMgr_VarCreated(b, false, false);
    }

    /// <summary>
    /// Number of languages in the language data.
    /// </summary>
    internal static int GetSupportLangCount()
    {
        int nCnt = 0;
        foreach (string[] fields in LangDataLines("lang"))
        {
            nCnt++;
        }
        return nCnt;
    }

    /// <summary>
    /// Fills pobjLang with language nIdx (0 to count-1, which CLangMgr_LoadLangInfo checks).
    /// </summary>
    internal static void CLangMgr_GetLangInfo(CLangMgr* b, int nIdx, CLangInfo* pobjLang)
    {
        *(int*)pobjLang = nIdx;
        *(int*)((byte*)pobjLang + 4) = LangID(nIdx);
    }

    internal static CLangInfo* CLangInfo_operatorEqual(CLangInfo* b, CLangInfo* pobjSrc)
    {
        Buffer.MemoryCopy(pobjSrc, b, sizeof(CLangInfo), sizeof(CLangInfo));
        return b;
    }

    /// <summary>
    /// Index of the loaded language.
    /// </summary>
    internal static int CLangMgr_GetCurLangIndex(CLangMgr* b)
    {
        return *(int*)CLangMgr_GetCurLang(b);
    }

    /// <summary>
    /// Saves the loaded language's ID in the registry, where the constructor reads it back. Returns 1.
    /// </summary>
    internal static int CLangMgr_SaveCurLang(CLangMgr* b)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(LangRegistryKey))
        {
            key.SetValue("LangID", *(int*)((byte*)CLangMgr_GetCurLang(b) + 4), RegistryValueKind.DWord);
        }
        return 1;
    }

    /// <summary>
    /// Text key of function nFunID in the language data; "" for a function it does not list.
    /// </summary>
    internal static string GetFunTextKey(int nFunID)
    {
        foreach (string[] fields in LangDataLines("text"))
        {
            if (int.Parse(fields[0]) == nFunID)
            {
                return fields[1];
            }
        }
        return "";
    }

    /// <summary>
    /// Text of strKey in the language loaded in b; strKey itself for a key the data lacks, "" for "".
    /// </summary>
    internal static string GetLangText(CLangMgr* b, string strKey)
    {
        int nIdx = CLangMgr_GetCurLangIndex(b);
        foreach (string[] fields in LangDataLines("text"))
        {
            if (fields[1] == strKey && nIdx + 2 < fields.Length)
            {
                return fields[nIdx + 2];
            }
        }
        return strKey ?? "";
    }

    private static int LangID(int nIdx)
    {
        return int.Parse(LangDataField("lang", nIdx, 1));
    }

    private static string LangDataField(string kind, int nIdx, int nField)
    {
        foreach (string[] fields in LangDataLines(kind))
        {
            if (nIdx-- == 0)
            {
                return fields[nField];
            }
        }
        return "";
    }

    /// <summary>
    /// The lines "kind id : a | b | ..." of the language data, as { id, a, b, ... } with the fields trimmed.
    /// </summary>
    internal static IEnumerable<string[]> LangDataLines(string kind)
    {
        if (s_langData == null)
        {
            s_langData = ResourceLines("CybeRa.LangData.txt");
        }
        foreach (string line in s_langData)
        {
            int colon = line.IndexOf(':');
            if (line.StartsWith("#") || colon < 0 || !line.StartsWith(kind + " "))
            {
                continue;
            }
            List<string> fields = new List<string> { line.Substring(kind.Length, colon - kind.Length).Trim() };
            foreach (string field in line.Substring(colon + 1).Split('|'))
            {
                fields.Add(field.Trim());
            }
            yield return fields.ToArray();
        }
    }
}

internal partial struct CLangMgr
{
    public unsafe int CLangMgr_GetSupportLangCount() { fixed (CLangMgr* p = &this) return Module1.CLangMgr_GetSupportLangCount(p); }

    public unsafe void CLangMgr_LoadLangInfo(int nIdx) { fixed (CLangMgr* p = &this) Module1.CLangMgr_LoadLangInfo(p, nIdx); }

    public unsafe int CLangMgr_SaveCurLang() { fixed (CLangMgr* p = &this) return Module1.CLangMgr_SaveCurLang(p); }

    public unsafe int CLangMgr_GetCurLangIndex() { fixed (CLangMgr* p = &this) return Module1.CLangMgr_GetCurLangIndex(p); }
}
