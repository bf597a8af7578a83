/*
 * Stores a fixed number of text slots for one language entry, all read and written through
 * ConfigProp. Slot 0 is read as an integer ID and slot 2 as the text.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public class CLangItemInfo
{
	protected string[] strarray;

	/// <summary>
	/// GetItemCount is virtual and is called here, so a subclass override sets the array size.
	/// Every slot starts as an empty string.
	/// </summary>
	public CLangItemInfo()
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
		return 3;
	}

	public int GetLangID()
	{
		return GetPropAsInt(0);
	}

	/// <summary>
	/// When bGet is false, strData is stored first, and the stored value is then returned in both
	/// modes. An index outside the item count returns an empty string and stores nothing.
	/// </summary>
	public string ConfigProp(int nIdx, [MarshalAs(UnmanagedType.U1)] bool bGet, string strData)
	{
		int itemCount = GetItemCount();
		if (nIdx < 0 || nIdx >= itemCount)
		{
			return "";
		}
		if (!bGet)
		{
			strarray[nIdx] = strData;
		}
		return strarray[nIdx];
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

	public string GetLangText()
	{
		return ConfigProp(2, true, "");
	}

	/// <summary>
	/// Empty text gives 0, and any other text goes to Convert.ToInt32, which throws on non-numeric
	/// input. For example, slot 0 holding "12" makes GetLangID return 12.
	/// </summary>
	protected int GetPropAsInt(int nPropIdx)
	{
		string text = ConfigProp(nPropIdx, true, "");
		if (text == "")
		{
			return 0;
		}
		return Convert.ToInt32(text);
	}
}
