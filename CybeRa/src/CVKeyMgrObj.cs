/*
 * Wraps a native virtual key manager pointer that stays null until assigned. While it is null, the
 * item count is 0, so every index is invalid and every lookup fails. GetVKeyItemInfoByIndex copies
 * one native item into a caller-supplied CVKeyItemInfo.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public partial class CVKeyMgrObj
{
	public unsafe CVKeyMan* m_pobjVKMan;

	public unsafe CVKeyMgrObj()
	{
		m_pobjVKMan = null;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool HaveMgrObj()
	{
		if (m_pobjVKMan == null)
		{
			return false;
		}
		return true;
	}

	public unsafe int GetItemCount()
	{
		CVKeyMan* pobjVKMan = m_pobjVKMan;
		if (pobjVKMan == null)
		{
			return 0;
		}
		return Module1.GetItemCount(pobjVKMan);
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
	/// The pointer, the index, the target object and the native item are each checked in turn. Any
	/// failure returns false before CopyData runs, leaving info untouched.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe bool GetVKeyItemInfoByIndex(int nIdx, CVKeyItemInfo info)
	{
		if (m_pobjVKMan == null)
		{
			return false;
		}
		int itemCount = GetItemCount();
		if (nIdx < 0 || nIdx >= itemCount)
		{
			return false;
		}
		if (info == null)
		{
			return false;
		}
		CVKeyItem* item = Module1.GetItem(m_pobjVKMan, nIdx);
		if (item == null)
		{
			return false;
		}
		CopyData(item, info);
		return true;
	}

	private unsafe void Init()
	{
		m_pobjVKMan = null;
	}
}
