// Stand-in for ATL's CStringT / CSimpleStringT, the members the bridge calls. A CString slot in a native
// block holds a 32-bit handle into a managed table of null-terminated UTF-16 buffers (0, as in a zeroed
// block, is the empty string), so the same slot works where the 32-bit layout gives a CString 4 bytes
// and where it gives 8.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

unsafe partial class Module1
{
	static readonly List<IntPtr> s_cstrText = new List<IntPtr> { IntPtr.Zero };
	static readonly List<int> s_cstrLength = new List<int> { 0 };
	static readonly Stack<int> s_cstrFree = new Stack<int>();
	static readonly char* s_cstrEmpty = (char*)@new(2);

	/// <summary>The slot's handle, or 0 when the slot holds no live text.</summary>
	static int CStringHandle(void* s)
	{
		int h = *(int*)s;
		return h > 0 && h < s_cstrText.Count && s_cstrText[h] != IntPtr.Zero ? h : 0;
	}

	/// <summary>operator=(PCXSTR): the slot takes a copy of psz (null or "" empties it).</summary>
	internal static void CString_SetString(ATL.CString* s, char* psz)
	{
		int length = 0;
		if (psz != null)
			while (psz[length] != '\0')
				length++;
		char* text = null;
		if (length != 0)
		{
			text = (char*)Marshal.AllocHGlobal((IntPtr)((length + 1) * 2));
			for (int i = 0; i <= length; i++)
				text[i] = psz[i];
		}
		lock (s_cstrText)
		{
			CString_Destruct(s);
			if (text == null)
				return;
			int h;
			if (s_cstrFree.Count > 0)
			{
				h = s_cstrFree.Pop();
				s_cstrText[h] = (IntPtr)text;
				s_cstrLength[h] = length;
			}
			else
			{
				h = s_cstrText.Count;
				s_cstrText.Add((IntPtr)text);
				s_cstrLength.Add(length);
			}
			*(int*)s = h;
		}
	}

	/// <summary>Managed form of operator=(PCXSTR).</summary>
	internal static void CString_SetText(ATL.CString* s, string text)
	{
		fixed (char* psz = text)
			CString_SetString(s, psz);
	}

	/// <summary>The slot's text as a managed string ("" when empty).</summary>
	internal static string CString_GetText(ATL.CString* s)
	{
		return new string(CSimpleString_GetString((ATL.CSimpleString*)s));
	}

	/// <summary>~CString (also Empty): frees the text and leaves the slot empty.</summary>
	internal static void CString_Destruct(ATL.CString* s)
	{
		lock (s_cstrText)
		{
			int h = CStringHandle(s);
			if (h != 0)
			{
				Marshal.FreeHGlobal(s_cstrText[h]);
				s_cstrText[h] = IntPtr.Zero;
				s_cstrLength[h] = 0;
				s_cstrFree.Push(h);
			}
			*(int*)s = 0;
		}
	}

	/// <summary>CSimpleStringT::Empty.</summary>
	internal static void CString_Empty(ATL.CString* str)
	{
		CString_Destruct(str);
	}

	/// <summary>CSimpleStringT::GetString: the null-terminated text, valid until the string changes.</summary>
	internal static char* CSimpleString_GetString(ATL.CSimpleString* str)
	{
		lock (s_cstrText)
		{
			int h = CStringHandle(str);
			return h != 0 ? (char*)s_cstrText[h] : s_cstrEmpty;
		}
	}

	/// <summary>CSimpleStringT::GetLength in characters.</summary>
	internal static int CSimpleString_GetLength(ATL.CSimpleString* str)
	{
		lock (s_cstrText)
			return s_cstrLength[CStringHandle(str)];
	}

	/// <summary>CSimpleStringT::GetAt; index == length gives the terminator, outside that it throws.</summary>
	internal static char CSimpleString_GetAt(ATL.CSimpleString* str, int iChar)
	{
		lock (s_cstrText)
		{
			if (iChar < 0 || iChar > CSimpleString_GetLength(str))
				AfxThrowInvalidArgException();
			return CSimpleString_GetString(str)[iChar];
		}
	}

	/// <summary>CStringT::Compare: ordinal by UTF-16 unit, -1, 0 or 1 (a null psz compares as "").</summary>
	internal static int CString_Compare(ATL.CString* str, char* psz)
	{
		string other = psz == null ? "" : new string(psz);
		return Math.Sign(string.CompareOrdinal(CString_GetText(str), other));
	}

	/// <summary>CStringT::operator=(const CStringT&amp;): dest takes a copy of src's text.</summary>
	internal static ATL.CString* CString_operatorEqual(ATL.CString* dest, ATL.CString* src)
	{
		if (dest != src)
			CString_SetString(dest, CSimpleString_GetString((ATL.CSimpleString*)src));
		return dest;
	}
}
