/*
 * Builds a managed tree of menu nodes from a native property node. CopyPropNode wraps each native
 * property item in a CMenuItemInfo and recurses into each child, remembering the native pointer.
 * The query methods then read the property list: slot 0 is display text, slot 3 is the function
 * ID, slot 4 is the string key. A node with more than one property counts as a slider item.
 */
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

public class CMenuItemNode
{
	public unsafe CPropNode* m_pobjNode;

	protected List<CMenuItemNode> m_lstChild;

	protected List<CMenuItemInfo> m_lstProp;

	public unsafe CMenuItemNode()
	{
		m_lstChild = new List<CMenuItemNode>();
		m_lstProp = new List<CMenuItemInfo>();
		m_pobjNode = null;
	}

	public List<CMenuItemNode> GetChildList()
	{
		return m_lstChild;
	}

	public virtual int GetItemCount()
	{
		return m_lstChild.Count;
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
	/// Has no bounds check, so a bad index throws. Check it with IsValidIndex first.
	/// </summary>
	public CMenuItemNode GetItem(int nIdx)
	{
		return m_lstChild[nIdx];
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool HaveChildren()
	{
		return GetItemCount() > 0;
	}

	/// <summary>
	/// Returns the position of the appended child, which is the new count minus one.
	/// </summary>
	public int AddChildItem(CMenuItemNode objItem)
	{
		m_lstChild.Add(objItem);
		return GetItemCount() - 1;
	}

	public List<CMenuItemInfo> GetPropList()
	{
		return m_lstProp;
	}

	public int GetPropItemCount()
	{
		return m_lstProp.Count;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsPropValidIndex(int nIdx)
	{
		int count = m_lstProp.Count;
		if (nIdx >= 0 && nIdx < count)
		{
			return true;
		}
		return false;
	}

	public CMenuItemInfo GetMenuProp(int nIdx)
	{
		if (!IsPropValidIndex(nIdx))
		{
			return null;
		}
		return m_lstProp[nIdx];
	}

	/// <summary>
	/// Returns 1 for a null pointer, leaving the node untouched, and 0 otherwise. Both lists are
	/// cleared first, so copying again replaces the earlier content instead of appending to it.
	/// </summary>
	public unsafe int CopyPropNode(CPropNode* pobjNode)
	{
		if (pobjNode == null)
		{
			return 1;
		}
		m_lstChild.Clear();
		m_lstProp.Clear();
		int propCount = Module1.GetPropItemCount(pobjNode);
		for (int i = 0; i < propCount; i++)
		{
			CPropItem* propItem = Module1.GetItem(pobjNode, i);
			CMenuItemInfo menuInfo = new CMenuItemInfo();
			m_lstProp.Add(menuInfo);
			// The wrapper is added to the list before CopyDataToObj fills it from the native item.
			menuInfo.CopyDataToObj(propItem);
		}
		int childCount = Module1.GetChildCount(pobjNode);
		for (int j = 0; j < childCount; j++)
		{
			CPropNode* pChild = Module1.GetChild(pobjNode, j);
			CMenuItemNode childNode = new CMenuItemNode();
			m_lstChild.Add(childNode);
			childNode.CopyPropNode(pChild);
		}
		m_pobjNode = pobjNode;
		return 0;
	}

	/// <summary>
	/// Joins slot 0 of each property with "/". For example, properties with texts "Low" and "High"
	/// give "Low/High". A node with no properties gives an empty string.
	/// </summary>
	public string GetMenuText()
	{
		string text = "";
		int count = m_lstProp.Count;
		if (IsSliderItem())
		{
			// For a slider item that has any property with function ID 0, only the first
			// property's text is used. In the example above, that gives "Low".
			count = ((!ContainFunID(0)) ? count : 1);
		}
		for (int i = 0; i < count; i++)
		{
			CMenuItemInfo menuProp = GetMenuProp(i);
			if (menuProp != null)
			{
				if (text != "")
				{
					text += "/";
				}
				text += menuProp.ConfigPropString(0, true, null);
			}
		}
		return text;
	}

	/// <summary>
	/// Needs at least one property entry, because GetMenuProp(0) returns null when the list is
	/// empty.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsSeperator()
	{
		return GetMenuProp(0).IsSeperator();
	}

	/// <summary>
	/// Stops at the first property whose slot 3 equals nFunID. An empty list returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsFunctionIDMatched(int nFunID)
	{
		bool result = false;
		int count = m_lstProp.Count;
		for (int i = 0; i < count; i++)
		{
			result = GetMenuProp(i).IsFunctionIDMatched(nFunID);
			if (result)
			{
				break;
			}
		}
		return result;
	}

	public int GetFunctionID()
	{
		CMenuItemInfo menuProp = GetMenuProp(0);
		if (menuProp == null)
		{
			return 0;
		}
		return menuProp.GetPropAsInt(3);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsSliderItem()
	{
		return m_lstProp.Count > 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	public bool ContainFunID(int nFunID)
	{
		bool result = false;
		int count = m_lstProp.Count;
		for (int i = 0; i < count; i++)
		{
			result = GetMenuProp(i).IsFunctionIDMatched(nFunID);
			if (result)
			{
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// With no properties, the null-conditional yields null, which never equals 700, so the result
	/// is false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	public bool IsCustomKey()
	{
		return GetMenuProp(0)?.GetPropAsInt(3) == 700;
	}

	/// <summary>
	/// Returns an empty string when the node has no properties.
	/// </summary>
	public string GetStringKey()
	{
		CMenuItemInfo menuProp = GetMenuProp(0);
		if (menuProp == null)
		{
			return "";
		}
		return menuProp.ConfigPropString(4, true, null);
	}

	protected unsafe CMenuItemInfo CreateMenuItemInfoByPropItem(CPropItem* pobjItem)
	{
		return new CMenuItemInfo();
	}
}
