/*
 * Holds one hot key's settings: a function ID, an alias, a short name and flags, plus raw pointers
 * to a native action list and a property node that stay null until assigned. The public checks
 * compare the function ID with the fixed values 1, 0 and 700. The private checks only test the two
 * pointers for null.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public class CHotKeyObj
{
	public bool m_bModified;

	public int m_nFKeys;

	public string m_strAlias;

	public int m_dwFunctionID;

	public string m_strShortName;

	public bool m_bDisable;

	public bool m_bModified_Alias;

	public unsafe CActList* m_pobjData;

	public unsafe CPropNode* m_pobjNode;

	public unsafe CHotKeyObj()
	{
		m_pobjData = null;
		m_pobjNode = null;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsRingSwitchKey()
	{
		return m_dwFunctionID == 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsNoFunctionID()
	{
		return m_dwFunctionID == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsCustomKey()
	{
		return m_dwFunctionID == 700;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	private unsafe bool HaveHotKeyObj()
	{
		if (m_pobjData == null)
		{
			return false;
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	private unsafe bool HaveNodeObj()
	{
		if (m_pobjNode == null)
		{
			return false;
		}
		return true;
	}
}
