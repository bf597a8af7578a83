/*
 * Holds three text slots that are read and written through ConfigPropString. The count of three is
 * fixed in every member.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public class LANRENOVersionInfo
{
	public string[] strarray;

	public LANRENOVersionInfo()
	{
		strarray = new string[3];
		for (int i = 0; i < 3; i++)
		{
			strarray[i] = "";
		}
	}

	public int GetItemCount()
	{
		return 3;
	}

	/// <summary>
	/// When bGet is false, strText is stored before the stored value is returned. An index outside
	/// 0 to 2 returns an empty string and stores nothing.
	/// </summary>
	public string ConfigPropString(int nIdx, [MarshalAs(UnmanagedType.U1)] bool bGet, string strText)
	{
		if (nIdx < 0 || nIdx >= 3)
		{
			return "";
		}
		if (!bGet)
		{
			strarray[nIdx] = strText;
		}
		return strarray[nIdx];
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsValidIndex(int nIdx)
	{
		if (nIdx < 0 || nIdx >= 3)
		{
			return false;
		}
		return true;
	}
}
