/*
 * Stores sixteen text slots for one menu property, read and written through ConfigPropString.
 * GetPropAsInt turns a slot into a number: slot 2 marks a separator when it equals 1, and slot 3
 * is compared with function IDs.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public partial class CMenuItemInfo
{
	public string[] strarray;

	/// <summary>
	/// GetItemCount is virtual and is called here, so an override sets the array size. Every slot
	/// starts as an empty string.
	/// </summary>
	public CMenuItemInfo()
	{
		int itemCount = GetItemCount();
		strarray = new string[itemCount];
		for (int i = 0; i < itemCount; i++)
		{
			strarray[i] = "";
		}
	}

	public virtual int GetItemCount()
	{
		return 16;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsValidIndex(int nIdx)
	{
		int itemCount = GetItemCount();
		if (nIdx >= 0 && nIdx < itemCount)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// strText is ignored when bGet is true. An index outside the item count returns an empty
	/// string and stores nothing.
	/// </summary>
	public string ConfigPropString(int nIdx, [MarshalAs(UnmanagedType.U1)] bool bGet, string strText)
	{
		int itemCount = GetItemCount();
		if (nIdx < 0 || nIdx >= itemCount)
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
	public bool IsSeperator()
	{
		return GetPropAsInt(2) == 1;
	}

	/// <summary>
	/// Both an empty string and "None" give 0. Other text goes to Convert.ToInt32, which throws on
	/// non-numeric input.
	/// </summary>
	public int GetPropAsInt(int nPropIdx)
	{
		string text = ConfigPropString(nPropIdx, true, null);
		if (text == "")
		{
			return 0;
		}
		if (text == "None")
		{
			return 0;
		}
		return Convert.ToInt32(text);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsFunctionIDMatched(int nFunID)
	{
		return GetPropAsInt(3) == nFunID;
	}
}
