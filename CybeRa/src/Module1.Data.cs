using System.Runtime.InteropServices;

// Data the managers name or keep: the files behind CDirFileMgr, CExpressKeyLoader and CIniKeyData,
// the Windows version keys of CWinVerInfo, the utility object counter, and two joins.
internal unsafe partial class Module1 {
    /// <summary>
    /// Next number NextUtilObjID hands out.
    /// </summary>
    internal static int nUtilObjCount;

    [DllImport("kernel32.dll", ExactSpelling = true)]
    private static extern uint GetPrivateProfileIntW(char* lpAppName, char* lpKeyName, int nDefault, char* lpFileName);

    [DllImport("kernel32.dll", ExactSpelling = true)]
    private static extern int WritePrivateProfileStringW(char* lpAppName, char* lpKeyName, char* lpString, char* lpFileName);

    internal static int CSysDevMan_UpdateCoordMapping(CSysDevMan* b, CDevice* pDev) => UpdateCoordMapping(b, pDev);

    internal static void FlipRectVertically(int height, tagRECT* lprc) => ReverseRect(height, lprc);

    /// <summary>
    /// The string names the object's INI file. Updating drops the system's cached copy of that file,
    /// so the next read sees what is on disk. An empty name has nothing to update.
    /// </summary>
    internal static void UpdateData(ATL.CString* strFile)
    {
        char* file = CSimpleString_GetString((ATL.CSimpleString*)strFile);
        if (file != null && *file != '\0')
        {
            WritePrivateProfileStringW(null, null, null, file);
        }
    }

    /// <summary>
    /// Origin and size of express-key window nIdx (0..10), read from section "Key&lt;nIdx&gt;" of the
    /// loader's INI file (the string at offset 16): X and Y give the origin, CX and CY the size. A value
    /// the file lacks reads as 0, the same default CIniKeyData gives. Either output may be null. False
    /// for an invalid index or when no file is named.
    /// </summary>
    internal static bool CExpressKeyLoader_GetKeyRect(CExpressKeyLoader* b, int nIdx, CPoint* ptCur, CSize* pSize)
    {
        if (!CExpressKeyLoader_IsValidKey(b, nIdx))
        {
            return false;
        }

        char* file = CSimpleString_GetString((ATL.CSimpleString*)((byte*)b + 16));
        if (file == null || *file == '\0')
        {
            return false;
        }

        fixed (char* section = "Key" + nIdx, x = "X", y = "Y", cx = "CX", cy = "CY")
        {
            if (ptCur != null)
            {
                CPoint_Init(ptCur, (int)GetPrivateProfileIntW(section, x, 0, file), (int)GetPrivateProfileIntW(section, y, 0, file));
            }

            if (pSize != null)
            {
                CSize_Construct(pSize, (int)GetPrivateProfileIntW(section, cx, 0, file), (int)GetPrivateProfileIntW(section, cy, 0, file));
            }
        }

        return true;
    }

    /// <summary>
    /// Empties a 1096-byte slot: no value name at offset 0 (so IsValid is false), kind 0 at offset 68
    /// and no data from offset 72.
    /// </summary>
    internal static void WinVerKeyProp_Clear(WinVerKeyProp* b)
    {
        for (int i = 0; i < 1096; i += 4)
        {
            *(int*)((byte*)b + i) = 0;
        }
    }

    /// <summary>
    /// The version values read from HKLM\SOFTWARE\Microsoft\Windows NT\CurrentVersion, one per slot,
    /// with their kind: 0 a string (REG_SZ), 1 a number (REG_DWORD).
    /// </summary>
    private static readonly string[] s_winVerKeyNames =
    {
        "ProductName", "EditionID", "InstallationType", "CurrentVersion", "CurrentBuild", "CurrentBuildNumber",
        "CSDVersion", "ReleaseId", "DisplayVersion", "CurrentMajorVersionNumber", "CurrentMinorVersionNumber", "UBR"
    };

    private static readonly int[] s_winVerKeyKinds = { 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1 };

    /// <summary>
    /// Sets up the 12 slots, which the constructor has just cleared: each gets its value name at offset 0
    /// (at most 33 characters and the terminator) and its kind at offset 68; the data stays empty until it is read.
    /// </summary>
    internal static void CWinVerInfo_Reset(CWinVerInfo* b)
    {
        for (int nIdx = 0; nIdx < 12; nIdx++)
        {
            WinVerKeyProp* prop = (WinVerKeyProp*)((byte*)b + nIdx * 1096);
            string name = s_winVerKeyNames[nIdx];
            for (int i = 0; i < name.Length; i++)
            {
                ((char*)prop)[i] = name[i];
            }
            *(int*)((byte*)prop + 68) = s_winVerKeyKinds[nIdx];
        }
    }
}
