// Stand-in for the MFC members the bridge calls: CPtrList (a doubly linked list of heap nodes, laid out
// as HostTypes.cs gives it), AfxThrowInvalidArgException, the module state, the runtime-class records,
// and the handle wrappers of CWnd, CDC, CGdiObject, CMenu and CImageList. The window and drawing members
// are plain: they pass the handle kept in the object's 32-bit layout slot to the real Windows call.
using System;
using System.Collections.Generic;

unsafe partial class Module1
{
	// ---- CPtrList ----

	/// <summary>CPtrList::CPtrList(nBlockSize): an empty list.</summary>
	internal static CPtrList* CPtrList_Construct(CPtrList* list, int nBlockSize)
	{
		list->m_pNodeHead = null;
		list->m_pNodeTail = null;
		list->m_nCount = 0;
		list->m_nBlockSize = nBlockSize;
		return list;
	}

	/// <summary>CPtrList::AddTail: links a new node holding newElement after the tail and returns it (the POSITION).</summary>
	internal static CPtrList.CNode* CPtrList_AddTail(CPtrList* list, void* newElement)
	{
		CPtrList.CNode* node = (CPtrList.CNode*)@new((uint)sizeof(CPtrList.CNode));
		node->data = newElement;
		node->pPrev = list->m_pNodeTail;
		if (list->m_pNodeTail != null)
			list->m_pNodeTail->pNext = node;
		else
			list->m_pNodeHead = node;
		list->m_pNodeTail = node;
		list->m_nCount++;
		return node;
	}

	/// <summary>CPtrList::RemoveAll: frees every node (not the elements) and leaves the list empty.</summary>
	internal static void CPtrList_RemoveAll(CPtrList* list)
	{
		CPtrList.CNode* node = list->m_pNodeHead;
		while (node != null)
		{
			CPtrList.CNode* next = node->pNext;
			delete(node);
			node = next;
		}
		list->m_pNodeHead = null;
		list->m_pNodeTail = null;
		list->m_nCount = 0;
	}

	/// <summary>CPtrList::FindIndex: the node at nIndex, or null when nIndex is outside 0..count-1.</summary>
	internal static CPtrList.CNode* CPtrList_FindIndex(CPtrList* list, int nIndex)
	{
		if (nIndex < 0 || nIndex >= list->m_nCount)
			return null;
		CPtrList.CNode* node = list->m_pNodeHead;
		while (nIndex-- > 0 && node != null)
			node = node->pNext;
		return node;
	}

	internal static CPtrList.CNode* CPtrList_GetAt(CPtrList* list, int nIndex)
	{
		return CPtrList_FindIndex(list, nIndex);
	}

	/// <summary>CPtrList::RemoveAt: unlinks and frees the node (not its element); a null position throws.</summary>
	internal static void CPtrList_RemoveAt(CPtrList* list, CPtrList.CNode* node)
	{
		if (node == null)
			AfxThrowInvalidArgException();
		if (node->pPrev != null)
			node->pPrev->pNext = node->pNext;
		else
			list->m_pNodeHead = node->pNext;
		if (node->pNext != null)
			node->pNext->pPrev = node->pPrev;
		else
			list->m_pNodeTail = node->pPrev;
		list->m_nCount--;
		delete(node);
	}

	internal static void CPtrList_RemoveAt(CPtrList* list, __POSITION* position)
	{
		CPtrList_RemoveAt(list, (CPtrList.CNode*)position);
	}

	/// <summary>CPtrList::Find: the first node after startAfter (or from the head) whose element is searchValue, else null.</summary>
	internal static __POSITION* CPtrList_Find(CPtrList* list, void* searchValue, __POSITION* startAfter)
	{
		CPtrList.CNode* node = startAfter == null ? list->m_pNodeHead : ((CPtrList.CNode*)startAfter)->pNext;
		while (node != null && node->data != searchValue)
			node = node->pNext;
		return (__POSITION*)node;
	}

	internal static void AfxThrowInvalidArgException()
	{
		throw new ArgumentException("Invalid argument.");
	}

	// ---- module state, string manager, runtime classes ----

	static AFX_MODULE_STATE* s_moduleState;
	static ATL.IAtlStringMgr* s_stringManager;
	static readonly Dictionary<string, IntPtr> s_runtimeClasses = new Dictionary<string, IntPtr>();

	/// <summary>AfxGetModuleState: this module's state; the instance (+8) and resource (+12) handles are the module's own.</summary>
	internal static AFX_MODULE_STATE* AfxGetModuleState()
	{
		lock (s_runtimeClasses)
		{
			if (s_moduleState == null)
			{
				AFX_MODULE_STATE* state = (AFX_MODULE_STATE*)@new((uint)sizeof(AFX_MODULE_STATE));
				int hInstance = (int)System.Runtime.InteropServices.Marshal.GetHINSTANCE(typeof(Module1).Module);
				*(int*)((byte*)state + 8) = hInstance;
				*(int*)((byte*)state + 12) = hInstance;
				s_moduleState = state;
			}
			return s_moduleState;
		}
	}

	/// <summary>AfxGetStringManager: the one string manager of the module.</summary>
	internal static ATL.IAtlStringMgr* AfxGetStringManager()
	{
		lock (s_runtimeClasses)
		{
			if (s_stringManager == null)
				s_stringManager = (ATL.IAtlStringMgr*)@new((uint)sizeof(ATL.IAtlStringMgr));
			return s_stringManager;
		}
	}

	/// <summary>The one CRuntimeClass record of the named class (RUNTIME_CLASS).</summary>
	static CRuntimeClass* RuntimeClassOf(string className)
	{
		lock (s_runtimeClasses)
		{
			if (!s_runtimeClasses.TryGetValue(className, out IntPtr record))
			{
				record = (IntPtr)@new((uint)sizeof(CRuntimeClass));
				s_runtimeClasses.Add(className, record);
			}
			return (CRuntimeClass*)record;
		}
	}

	internal static CRuntimeClass* CButton_GetThisClass()
	{
		return RuntimeClassOf("CButton");
	}

	internal static CRuntimeClass* CWnd_GetThisClass()
	{
		return RuntimeClassOf("CWnd");
	}

	/// <summary>CPropertyPage::GetThisClass.</summary>
	internal static CRuntimeClass* CPropertyPage_GetThisClass()
	{
		return RuntimeClassOf("CPropertyPage");
	}

	// ---- handle wrappers (FromHandle maps) ----

	static readonly Dictionary<IntPtr, IntPtr> s_wndMap = new Dictionary<IntPtr, IntPtr>();
	static readonly Dictionary<IntPtr, IntPtr> s_dcMap = new Dictionary<IntPtr, IntPtr>();
	static readonly Dictionary<IntPtr, IntPtr> s_gdiMap = new Dictionary<IntPtr, IntPtr>();
	static readonly Dictionary<IntPtr, IntPtr> s_menuMap = new Dictionary<IntPtr, IntPtr>();

	/// <summary>The wrapper object of handle h in CleanupCalibrationObj (made once, of size bytes, the handle in its 32-bit slot at offset); null for a null handle.</summary>
	static void* FromHandle(Dictionary<IntPtr, IntPtr> map, void* h, int size, int offset)
	{
		if (h == null)
			return null;
		lock (map)
		{
			if (!map.TryGetValue((IntPtr)h, out IntPtr obj))
			{
				obj = (IntPtr)@new((uint)size);
				*(int*)((byte*)obj + offset) = (int)(nint)h;
				map.Add((IntPtr)h, obj);
			}
			return (void*)obj;
		}
	}

	/// <summary>CWnd::FromHandle (m_hWnd at +32).</summary>
	internal static CWnd* CWnd_FromHandle(HWND__* hWnd)
	{
		return (CWnd*)FromHandle(s_wndMap, hWnd, sizeof(CWnd), 32);
	}

	/// <summary>CWnd::GetDlgItem.</summary>
	internal static CWnd* CWnd_GetDlgItem(CWnd* wnd, int nID)
	{
		return CWnd_FromHandle(GetDlgItem(*(int*)((byte*)wnd + 32), nID));
	}

	/// <summary>CWnd::MoveWindow(x, y, cx, cy, bRepaint).</summary>
	internal static void CWnd_MoveWindow(CWnd* wnd, int x, int y, int nWidth, int nHeight, int bRepaint)
	{
		MoveWindow(*(int*)((byte*)wnd + 32), x, y, nWidth, nHeight, bRepaint);
	}

	/// <summary>
	/// CWnd::Default: this stand-in keeps no record of the message being handled, so there is nothing to
	/// pass on to the default window procedure; the result is 0.
	/// </summary>
	internal static int CWnd_Default(CWnd* wnd)
	{
		return 0;
	}

	internal static int CWnd_OnSize(CWnd* wnd)
	{
		return CWnd_Default(wnd);
	}

	/// <summary>CWnd::PreTranslateMessage: no tool-tip filter is installed, so the message is not translated here (0).</summary>
	internal static int CWnd_PreTranslateMessage(CWnd* wnd, tagMSG* pMsg)
	{
		return 0;
	}

	/// <summary>CDialog::Create(template, parent): a modeless dialog from the module's resources; m_hWnd at +32; 1 when created.</summary>
	internal static int CDialog_Create(CDialog* dialog, ushort nIDTemplate, CWnd* pParentWnd)
	{
		nint parent = pParentWnd == null ? 0 : *(int*)((byte*)pParentWnd + 32);
		HWND__* hWnd = CreateDialogParamW(AfxGetResourceHandle(), (char*)nIDTemplate, parent, null, 0);
		*(int*)((byte*)dialog + 32) = (int)(nint)hWnd;
		return hWnd != null ? 1 : 0;
	}

	/// <summary>CDC::Attach: m_hDC (+4) and m_hAttribDC (+8) take hDC; 0 for a null hDC.</summary>
	internal static int CDC_Attach(CDC* dc, HDC__* hDC)
	{
		if (hDC == null)
			return 0;
		*(int*)((byte*)dc + 4) = (int)(nint)hDC;
		*(int*)((byte*)dc + 8) = (int)(nint)hDC;
		return 1;
	}

	/// <summary>CDC::FromHandle.</summary>
	internal static CDC* CDC_FromHandle(HDC__* hDC)
	{
		CDC* dc = (CDC*)FromHandle(s_dcMap, hDC, sizeof(CDC), 4);
		if (dc != null)
			CDC_Attach(dc, hDC);
		return dc;
	}

	/// <summary>CDC::SelectGdiObject: selects h into hDC and returns the wrapper of the object it replaced.</summary>
	internal static CGdiObject* CDC_SelectGdiObject(HDC__* hDC, void* h)
	{
		return (CGdiObject*)FromHandle(s_gdiMap, SelectObject(hDC, h), sizeof(CGdiObject), 4);
	}

	/// <summary>CGdiObject::Attach: m_hObject (+4) takes h; 0 for a null h.</summary>
	internal static int CGdiObject_Attach(CGdiObject* obj, void* h)
	{
		if (h == null)
			return 0;
		*(int*)((byte*)obj + 4) = (int)(nint)h;
		return 1;
	}

	/// <summary>CGdiObject::DeleteObject: deletes the attached object and detaches it; 0 when none is attached.</summary>
	internal static int CGdiObject_DeleteObject(CGdiObject* obj)
	{
		int h = *(int*)((byte*)obj + 4);
		if (h == 0)
			return 0;
		*(int*)((byte*)obj + 4) = 0;
		return DeleteObject(h);
	}

	/// <summary>CImageList::DeleteImageList: destroys the attached image list (+4) and detaches it.</summary>
	internal static int CImageList_DeleteImageList(CImageList* imageList)
	{
		int h = *(int*)((byte*)imageList + 4);
		if (h == 0)
			return 0;
		*(int*)((byte*)imageList + 4) = 0;
		return ImageList_Destroy(h);
	}

	/// <summary>CMenu::FromHandle (m_hMenu at +4).</summary>
	internal static CMenu* CMenu_FromHandle(HMENU__* hMenu)
	{
		return (CMenu*)FromHandle(s_menuMap, hMenu, sizeof(CMenu), 4);
	}
}
