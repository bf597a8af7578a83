// Class members of CLangMgr, CPenBtnFunction and CPenBtnFunMgr, the menu's CPropAttrb, CPropInf, CPropItem and
// CPropNode, CTUtilObj, CVKeyItem and CVKeyMan, and CWinVerInfo.
internal partial class Module1
{
    // *****************************************************************************
    //  CLASS    : CLangMgr
    //  PURPOSE  : Wrapper of CLangMgr for VC++ to Visual Basic conversion
    // *****************************************************************************

    // *****************************************************************************
    //  RETURN   : Word English Mode Flag
    //  FUNCTION : Query Word English Mode Flag
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CLangMgr_IsWordEnglishMode(global::CLangMgr* b)
    {
        // Reads a one-byte flag at offset 36 of CLangMgr; any nonzero value counts as true.
        return (*((byte*)b + 36)) != 0;
    }

    // *****************************************************************************
    //  RETURN   : Count of Suport Language
    //  FUNCTION : Query Count of Suport Language
    // *****************************************************************************
    internal static unsafe int CLangMgr_GetSupportLangCount(global::CLangMgr* b)
    {
        return GetSupportLangCount();
    }

    // *****************************************************************************
    //  RETURN   : True  Index Valid
    //             False Index Invalid
    //  FUNCTION : Check Index Valid
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CLangMgr_IsValidIndex(global::CLangMgr* b, int nIdx)
    {
        return (nIdx >= 0 && nIdx < GetSupportLangCount());
    }

    // *****************************************************************************
    //  RETURN   : True  Success
    //             False Fail
    //  FUNCTION : Get info of Default Import Language
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CLangMgr_GetDefaultImportLang(global::CLangMgr* b, global::CLangInfo* pobjLang)
    {
        // A null output pointer is refused without touching the manager.
        if (pobjLang == null) {
            return false;
        }
        // CLangMgr's first member is a CLangInfo at offset 0, so this copies the manager's loaded
        // language into the caller's object.
        CLangInfo_operatorEqual(pobjLang, ((global::CLangInfo*)b));

        return true;
    }

    // ******************************************************************************
    //  INPUTS   : nIdx      Index of Suport Language
    //  RETURN   : True  Success
    //             False Fail
    //  FUNCTION : Query index information of Lang Data
    // ******************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CLangMgr_LoadLangInfo(global::CLangMgr* b, int nIdx)
    {
        // Out-of-range indexes are refused before any lookup, so GetLangInfo only sees 0 to
        // count-1.
        if (!(nIdx >= 0 && nIdx < GetSupportLangCount())) {
            return false;
        }
        // Loads language nIdx into the CLangInfo at offset 0, replacing what the default import
        // query would return afterwards.
        CLangMgr_GetLangInfo(b, nIdx, ((global::CLangInfo*)b));
        return true;
    }

    // *****************************************************************************
    //  INPUTS   : b     CLangMgr Pointer
    //  OUTPUTS  : pnErr Error Content
    //  FUNCTION : Query/Set Err Variable
    // *****************************************************************************
    internal static unsafe void CLangMgr_SetErr(global::CLangMgr* b, int* pnErr, int nVal)
    {
        // A null pnErr is allowed and means the caller does not want the error value.
        if (pnErr != null) {
            (*pnErr) = nVal;
        }
        return;
    }

    // *****************************************************************************
    //  CLASS    : CPenBtnFunction
    //  PURPOSE  : Wrapper of CPenBtnFunction for VC++ to Visual Basic conversion
    // *****************************************************************************

    // *****************************************************************************
    //  FUNCTION : The following function is executed when initializing this program.
    // *****************************************************************************
    internal static unsafe void CPenBtnFunction_InitStatics()
    {
        // Registers the exit routine so class statics are torn down at process exit; it must run
        // once during startup.
        _atexit_m(&CPenBtnFunction_AtExit);
        return;
    }

    // *****************************************************************************
    //  RETURN   : Number of menu items
    //  FUNCTION : Active/Idx pair counter
    // *****************************************************************************
    internal static unsafe int CPenBtnFunction_GetPairCount(global::CPenBtnFunction* b)
    {
        // Fixed at 4, in step with the 0 to 3 range checked by IsValidProp.
        return 4;
    }

    // *****************************************************************************
    //  FUNCTION : Set description to default resource string
    // *****************************************************************************
    internal static unsafe void CPenBtnFunction_SetDefaultDescription(global::CPenBtnFunction* b)
    {
        CPenBtnFunction_SaveDescriptionToResource(b);
        return;
    }

    // *****************************************************************************
    //  RETURN   : Active menu item number
    //  FUNCTION : Currently Active
    // *****************************************************************************
    internal static unsafe int CPenBtnFunction_GetActive(global::CPenBtnFunction* b)
    {
        // When IsEqual(0) holds, 0 is reported in place of property 0.
        if (CPenBtnFunction_IsEqual(b, 0)) // Check other exceptional data
        {
            return 0;
        }
        return CPenBtnFunction_GetProperty(b, 0);
    }

    // *****************************************************************************
    //  RETURN   : Active menu item number
    //  FUNCTION : Only specified Active Idx is selected
    // *****************************************************************************
    internal static unsafe int CPenBtnFunction_GetSelectedActive(global::CPenBtnFunction* b)
    {
        // Same as GetActive but for property 2: IsEqual(2) maps the result to 0.
        if (CPenBtnFunction_IsEqual(b, 2)) // Other exception processing applies
        {
            return 0;
        }
        return CPenBtnFunction_GetProperty(b, 2);
    }

    // *****************************************************************************
    //  RETURN   : true: ItemData has been ActiveIdx
    //  FUNCTION : Check Active Idx
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPenBtnFunction_IsActiveIdx(global::CPenBtnFunction* b, int nItemData)
    {
        // Must match GetActive's rule, so an item reported as 0 by GetActive also compares equal
        // to 0 here.
        return ((CPenBtnFunction_IsEqual(b, 0) ? 0 : CPenBtnFunction_GetProperty(b, 0)) == nItemData); // Other exception processing applies
    }

    // *****************************************************************************
    //  RETURN   : true : Valid class
    //             false: Invalid class
    //  FUNCTION : Check if it is a valid pen function
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPenBtnFunction_IsValidProp(global::CPenBtnFunction* b, int nProp)
    {
        // The unsigned cast rejects negatives too, so only properties 0 to 3 pass; this matches
        // the 4 returned by GetPairCount.
        return (unchecked((uint)nProp) <= 3U);
    }

    // *****************************************************************************
    //  RETURN   : true: MenuID matches
    //  FUNCTION : Check MenuID
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPenBtnFunction_IsMenuID(global::CPenBtnFunction* b, int nMenuID)
    {
        return (nMenuID == CPenBtnFunction_GetProperty(b, 3));
    }

    // *****************************************************************************
    //  CLASS    : CPenBtnFunMgr
    //  PURPOSE  : Wrapper of CPenBtnFunMgr for VC++ to Visual Basic conversion
    // *****************************************************************************

    // *****************************************************************************
    //  FUNCTION : The following function is executed when initializing this program.
    // *****************************************************************************
    internal static unsafe void CPenBtnFunMgr_InitStatics()
    {
        _atexit_m(&CPenBtnFunMgr_AtExit);
        return;
    }

    // *****************************************************************************
    //  RETURN   : List Class Ptr (CPtrList)
    //  FUNCTION : Query CPtrList Address
    // *****************************************************************************
    internal static unsafe global::CPtrList* CPenBtnFunMgr_GetList(global::CPenBtnFunMgr* b)
    {
        return ((global::CPtrList*)b);
    }

    // *****************************************************************************
    //  RETURN   : CPenBtnFunction* if null, error
    //  FUNCTION : Get instance
    // *****************************************************************************
    internal static unsafe global::CPenBtnFunction* CPenBtnFunMgr_GetAt(global::CPenBtnFunMgr* b, int nIdx)
    {
        CPtrList.CNode* os = CPtrList_GetAt(((global::CPtrList*)b), nIdx);
        if (os == null) {
            AfxThrowInvalidArgException();
        }
        return ((global::CPenBtnFunction*)(os->data));
    }

    // *****************************************************************************
    //  RETURN   : Number of instances
    //  FUNCTION : Query number of instances
    // *****************************************************************************
    internal static unsafe int CPenBtnFunMgr_GetCount(global::CPenBtnFunMgr* b)
    {
        // Offset 12 is the list's element count; the CPtrList begins at offset 0 of CPenBtnFunMgr,
        // which is why the manager pointer is cast to CPtrList directly.
        return *(int*)((byte*)b + 12);
    }

    // *****************************************************************************
    //  FUNCTION : Discard instance of function class
    // *****************************************************************************
    internal static unsafe void CPenBtnFunMgr_RemoveAll(global::CPenBtnFunMgr* b)
    {
        // The count is read once before the loop, so the loop relies on nothing changing the list
        // while items are destroyed.
        int nCnt = *(int*)((byte*)b + 12);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            CPtrList.CNode* pstruNode = CPtrList_GetAt(((global::CPtrList*)b), nIdx);
            if (pstruNode == null) {
                AfxThrowInvalidArgException();
            }
            global::CPenBtnFunction* pobjItem = (global::CPenBtnFunction*)(pstruNode->data);
            if (pobjItem != null) {
                // Each element is destroyed and freed before the list itself is emptied, so the
                // manager owns every CPenBtnFunction in its list. Calling RemoveAll on the
                // CPtrList alone would leak them.
                CPenBtnFunction__CPenBtnFunction(pobjItem);
                delete(pobjItem);
            }
        }
        // Emptying the list after the frees keeps freed pointers from staying reachable through
        // the list.
        CPtrList_RemoveAll((global::CPtrList*)b);
        return;
    }

    // *****************************************************************************
    //  FUNCTION : safe delete operation
    // *****************************************************************************
    internal static unsafe void* CPenBtnFunction_Delete(global::CPenBtnFunction* b, uint flags)
    {
        CPenBtnFunction__CPenBtnFunction(b);
        // Bit 0 of flags decides whether the memory is released after destruction. Without it only
        // the destructor runs, and the storage stays with the caller.
        if ((flags & 1U) != 0U) {
            delete(b);
        }
        return b;
    }

    // *****************************************************************************
    //  RETURN   : Active instance pointer, null if none
    //  FUNCTION : Query Active instance pointer
    // *****************************************************************************
    internal static unsafe global::CPenBtnFunction* CPenBtnFunMgr_FindActive(global::CPenBtnFunMgr* b, int nItemData)
    {
        global::CPenBtnFunction* pobjRet = null;
        int nCnt = *(int*)((byte*)b + 12);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            CPtrList.CNode* pstruNode = CPtrList_GetAt(((global::CPtrList*)b), nIdx);
            if (pstruNode == null) {
                AfxThrowInvalidArgException();
            }
            global::CPenBtnFunction* pobjItem = (global::CPenBtnFunction*)(pstruNode->data);
            // Returns the first match in list order; later duplicates are never reached.
            if ((pobjItem != null) && CPenBtnFunction_IsActiveIdx(pobjItem, nItemData)) {
                pobjRet = pobjItem;
                break;
            }
        }
        return pobjRet;
    }

    // *****************************************************************************
    //  RETURN   : Instance pointer, null if none
    //  FUNCTION : Query instance pointer by MenuID
    // *****************************************************************************
    internal static unsafe global::CPenBtnFunction* CPenBtnFunMgr_FindByMenuID(global::CPenBtnFunMgr* b, int nMenuID)
    {
        global::CPenBtnFunction* pobjRet = null;
        int nCnt = *(int*)((byte*)b + 12);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            CPtrList.CNode* pstruNode = CPtrList_GetAt(((global::CPtrList*)b), nIdx);
            if (pstruNode == null) {
                AfxThrowInvalidArgException();
            }
            global::CPenBtnFunction* pobjItem = (global::CPenBtnFunction*)(pstruNode->data);
            // The first item whose property 3 equals nMenuID wins.
            if ((pobjItem != null) && CPenBtnFunction_IsMenuID(pobjItem, nMenuID)) {
                pobjRet = pobjItem;
                break;
            }
        }
        return pobjRet;
    }

    // *****************************************************************************
    //  RETURN   : Index, -1 if not found
    //  FUNCTION : Query index of instance
    // *****************************************************************************
    internal static unsafe int CPenBtnFunMgr_IndexOf(global::CPenBtnFunMgr* b, global::CPenBtnFunction* pobjItem)
    {
        int nRet = -1;
        // A null item returns -1 at once, so it never matches a null stored in the list.
        if (pobjItem == null) {
            return -1;
        }
        int nCnt = *(int*)((byte*)b + 12);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            CPtrList.CNode* pstruNode = CPtrList_GetAt(((global::CPtrList*)b), nIdx);
            if (pstruNode == null) {
                AfxThrowInvalidArgException();
            }
            // Compares by address, not by content, so only the same instance matches. Two equal
            // but separate objects get different results.
            if (*(int*)((byte*)pstruNode + 8) == (int)(pobjItem)) {
                nRet = nIdx;
                break;
            }
        }
        return nRet;
    }

    // *****************************************************************************
    //  CLASS    : CPropAttrb
    //  PURPOSE  : Wrapper of CPropAttrb for VC++ to Visual Basic conversion
    // *****************************************************************************

    // *****************************************************************************
    //  FUNCTION : The following function is executed when initializing this program.
    // *****************************************************************************
    internal static unsafe void CPropAttrb_InitStatics()
    {
        _atexit_m(&CPropAttrb_AtExit);
        return;
    }

    // *****************************************************************************
    //  FUNCTION : Initialize the Attributes object
    // *****************************************************************************
    internal static unsafe void CPropAttrb_Init(global::CPropAttrb* b)
    {
        CPropAttrb_Clear(b);
        return;
    }

    // *****************************************************************************
    //  RETURN   : Data type
    //  FUNCTION : Get DataType to CPropAttrb
    // *****************************************************************************
    internal static unsafe uint CPropAttrb_GetDataType(global::CPropAttrb* b)
    {
        uint nRet = 3U;
        // Field at offset 12 is the attribute kind. Kind 1 maps to 4, kind 2 maps to 1, and every
        // other kind maps to 3.
        switch (*(int*)((byte*)b + 12)) {
        case 1:
            nRet = 4U;
            break;
        case 2:
            nRet = 1U;
            break;
        default:
            break;
        }
        return nRet;
    }

    // *****************************************************************************
    //  RETURN   : True:Valid false:Invalid
    //  FUNCTION : Confirm wether attributes hold obviously a valid value or not
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPropAttrb_IsValid(global::CPropAttrb* b)
    {
        // Validity is the one-byte flag at offset 8; nonzero means valid.
        return (*((byte*)b + 8)) != 0;
    }

    // *****************************************************************************
    //  RETURN   : Byte Length
    //  FUNCTION : Query Byte Length to CPropAttrb
    // *****************************************************************************
    internal static unsafe uint CPropAttrb_GetByteLength(global::CPropAttrb* b)
    {
        uint nRet = 4U;
        // Kind 0 takes 2 bytes, kind 2 is a wide string, and every other kind takes 4 bytes.
        switch (*(int*)((byte*)b + 12)) {
        case 0:
            nRet = 2U;
            break;
        case 2:
            // Two bytes per UTF-16 character plus a 2-byte terminator. Example: a 7-character
            // string gives 7 * 2 + 2 = 16 bytes.
            nRet = (uint)(CSimpleString_GetLength((global::ATL.CSimpleString*)((byte*)b + 4)) * 2 + 2);
            break;
        default:
            break;
        }
        return nRet;
    }

    // *****************************************************************************
    //  CLASS    : CPropInf
    //  PURPOSE  : Wrapper of CPropInf for VC++ to Visual Basic conversion
    // *****************************************************************************

    // *****************************************************************************
    //  INPUTS   : pos
    //             newElement
    //  FUNCTION : Update the data string of the element specified in POSITION
    // *****************************************************************************
    internal static unsafe void CStringList_SetAt(global::CStringList* b, global::__POSITION* pos, global::ATL.CString* newElement)
    {
        // A null POSITION throws rather than returning, the same way MFC's own SetAt behaves.
        if (pos == null) {
            AfxThrowInvalidArgException();
        }
        // The CString inside a CStringList node sits at offset 8, after the next and previous
        // pointers.
        CString_operatorEqual((global::ATL.CString*)((byte*)pos + 8), newElement);
        return;
    }

    // *****************************************************************************
    //  FUNCTION : The following function is executed when initializing this program.
    // *****************************************************************************
    internal static unsafe void CPropInf_InitStatics()
    {
        _atexit_m(&CPropInf_AtExit);
        return;
    }

    // *****************************************************************************
    //  PARAMS   : &pnErr  : Error Code Store Address
    //  FUNCTION : Set Err Variable
    // *****************************************************************************
    internal static unsafe void CPropInf_SetErr(global::CPropInf* b, int* pnErr, int nVal)
    {
        if (pnErr != null) {
            (*pnErr) = nVal;
        }
        return;
    }

    // *****************************************************************************
    //  RETURN   : Class pointer CStringList
    //  FUNCTION : CPropInf BAG Query Function For VC++::CStringList
    // *****************************************************************************
    internal static unsafe global::CStringList* CPropInf_GetStringList(global::CPropInf* b)
    {
        // The string list is embedded at offset 4 of CPropInf; the returned pointer stays valid
        // only while the CPropInf lives.
        return ((global::CStringList*)((byte*)b + 4));
    }

    // *****************************************************************************
    //  RETURN   : Value
    //  FUNCTION : Definition Query Function
    // *****************************************************************************
    internal static unsafe int CPropInf_GetDefinition(global::CPropInf* b)
    {
        return 1;
    }

    // *****************************************************************************
    //  PARAMS   : bGet    : Nonzero:Get 0:Set
    //             pData   : Data for Set
    //  RETURN   : Current data
    //  FUNCTION : Query and Setup of Start Item data
    // *****************************************************************************
    internal static unsafe void* CPropInf_StartItemData(global::CPropInf* b, int bGet, void* pData)
    {
        // Zero in bGet means set; any nonzero value only reads. The returned value is always the
        // stored one, after any set.
        if (bGet == 0) {
            *(int*)((byte*)b + 32) = (int)(pData);
        }
        // The value is kept as a 32-bit int, so this round-trip holds pointers intact only in a
        // 32-bit process.
        return (void*)(*(int*)((byte*)b + 32));
    }

    // *****************************************************************************
    //  CLASS    : CPropItem
    //  PURPOSE  : Wrapper of CPropItem for VC++ to Visual Basic conversion
    // *****************************************************************************

    // *****************************************************************************
    //  FUNCTION : The following function is executed when initializing this program.
    // *****************************************************************************
    internal static unsafe void CPropItem_InitStatics()
    {
        _atexit_m(&CPropItem_AtExit);
        return;
    }

    // *****************************************************************************
    //  RETURN   : Item Size
    //  FUNCTION : Query Item Size to CPropItem
    // *****************************************************************************
    internal static unsafe int CPropItem_GetSize(global::CPropItem* b)
    {
        return 16;
    }

    // *****************************************************************************
    //  FUNCTION : Initialize Object
    // *****************************************************************************
    internal static unsafe void CPropItem_Init(global::CPropItem* b)
    {
        CPropItem_Clear(b);
        return;
    }

    // *****************************************************************************
    //  RETURN   : 1:Valid 0:Invalid
    //  FUNCTION : Confirm wether attributes hold obviously a valid value or not
    // *****************************************************************************
    internal static unsafe int CPropItem_IsValid(global::CPropItem* b)
    {
        // Value info 2 must be exactly 1 for validity; any other value, including other nonzero
        // ones, counts as invalid.
        return (CPropItem_GetValueInfFun(b, 2) == 1U) ? 1 : 0;
    }

    // *****************************************************************************
    //  RETURN   : True:Success False:Failure
    //  FUNCTION : Get Item Data of struct tagSLIDERITEMSET
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPropItem_GetSliderItemSet(global::CPropItem* b, tagSLIDERITEMSET * pobjSet)
    {
        // A null target returns false before any field is written.
        if (pobjSet == null) {
            return false;
        }
        *(int*)pobjSet = 0;
        *(int*)((byte*)pobjSet + 4) = (int)CPropItem_GetValueInfFun(b, 8);
        *(int*)((byte*)pobjSet + 8) = (int)CPropItem_GetValueInfFun(b, 4);
        *(int*)((byte*)pobjSet + 12) = (int)CPropItem_GetValueInfFun(b, 7);
        *(int*)((byte*)pobjSet + 16) = (int)CPropItem_GetValueInfFun(b, 6);
        *(int*)((byte*)pobjSet + 20) = (int)CPropItem_GetValueInfFun(b, 5);
        *(int*)((byte*)pobjSet + 24) = (int)CPropItem_GetValueInfFun(b, 9);
        *(int*)((byte*)pobjSet + 28) = (int)CPropItem_GetValueInfFun(b, 10);
        *(int*)((byte*)pobjSet + 32) = (int)CPropItem_GetValueInfFun(b, 12);
        *(int*)((byte*)pobjSet + 36) = (int)CPropItem_GetValueInfFun(b, 11);
        return true;
    }

    // *****************************************************************************
    //  RETURN   : Item data
    //  FUNCTION : Query function for item data
    // *****************************************************************************
    internal static unsafe int CPropItem_GetItemData(global::CPropItem* b)
    {
        return (int)CPropItem_GetValueInfFun(b, 3);
    }

    // *****************************************************************************
    //  CLASS    : CPropNode
    //  PURPOSE  : Wrapper of CPropNode for VC++ to Visual Basic conversion
    // *****************************************************************************

    // *****************************************************************************
    //  FUNCTION : The following function is executed when initializing this program.
    // *****************************************************************************
    internal static unsafe void CPropNode_InitStatics()
    {
        _atexit_m(&CPropNode_AtExit);
        return;
    }

    // *****************************************************************************
    //  FUNCTION : Initialize Object
    // *****************************************************************************
    internal static unsafe void CPropNode_Init(global::CPropNode* b)
    {
        *(int*)((byte*)b + 60) = 0;
        int nCnt = *(int*)((byte*)b + 44);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            CPropItem_Init(CPropNode_GetItem(b, nIdx));
        }
        *(int*)((byte*)b + 64) = -1;
        return;
    }

    // *****************************************************************************
    //  INPUTS   : nID:Node ID
    //           : bGet:True = acquisition False = set
    //  RETURN   : Node ID
    //  FUNCTION : Query/Set Node ID
    // *****************************************************************************
    internal static unsafe int CPropNode_NodeID(global::CPropNode* b, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bGet, int nID)
    {
        if (!bGet) {
            *(int*)((byte*)b + 60) = nID;
        }
        return *(int*)((byte*)b + 60);
    }

    // *****************************************************************************
    //  INPUTS   : nIdx      CPropNode List Index
    //  RETURN   : Instance
    //  FUNCTION : Get instance of child list
    // *****************************************************************************
    internal static unsafe global::CPropNode* CPropNode_GetChild(global::CPropNode* b, int nIdx)
    {
        // Child count is at offset 16, which is the count field of the child CPtrList embedded at
        // offset 4. Out-of-range indexes return null instead of throwing.
        if (!(nIdx >= 0 && nIdx < *(int*)((byte*)b + 16))) {
            return null;
        }
        CPtrList.CNode* os = CPtrList_GetAt(((global::CPtrList*)((byte*)b + 4)), nIdx);
        if (os == null) {
            AfxThrowInvalidArgException();
        }
        return ((global::CPropNode*)(os->data));
    }

    // *****************************************************************************
    //  RETURN   : Number of instances
    //  FUNCTION : Query number of instances of child list
    // *****************************************************************************
    internal static unsafe int CPropNode_GetChildCount(global::CPropNode* b)
    {
        return *(int*)((byte*)b + 16);
    }

    // *****************************************************************************
    //  FUNCTION : Check whether child list holds child instance or not
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPropNode_HasChild(global::CPropNode* b)
    {
        return (*(int*)((byte*)b + 16) > 0);
    }

    // *****************************************************************************
    //  RETURN   : Have Instance true, none false
    //  FUNCTION : Check Child Index
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPropNode_IsValidChildIndex(global::CPropNode* b, int nIdx)
    {
        return (nIdx >= 0 && nIdx < (*(int*)((byte*)b + 16)));
    }

    // *****************************************************************************
    //  INPUTS   : nNodeID:Node ID
    //  RETURN   : 1 if Node ID is 0, otherwise 0
    //  FUNCTION : Make List by nodeid + bagidx in registry
    // *****************************************************************************
    internal static unsafe int CPropNode_Build(global::CPropNode* b, int nNodeID, int nMgrID)
    {
        // Node ID 0 stops the build at once and returns 1; the node's existing lists and IDs stay
        // as they were.
        if (nNodeID == (0)) {
            return (1);
        }
        CPtrList* pList = (CPtrList*)((byte*)b + 4);
        // Old children are freed first, so repeated builds do not leak or duplicate subtrees.
        CPropNode_RemoveChildList(b, pList);
        *(int*)((byte*)b + 60) = nNodeID;
        *(int*)((byte*)b + 64) = nMgrID;
        pList = (CPtrList*)((byte*)b + 32);
        // Existing items are freed before LoadItems fills the same item list again.
        CPropNode_RemoveItemList(b, pList);
        CPropNode_LoadItems(b, nNodeID, pList);
        int nCnt = GetDANodeChildCountFromNodeId(nNodeID, nMgrID);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            int lChildID = QueryDAChildNodeFromNodeIdAndIndex(nNodeID, nIdx, nMgrID);
            // 68 bytes is the CPropNode allocation size, matching the 64-byte manager ID field as
            // the last member.
            global::CPropNode* pobjItem = (global::CPropNode*)@new(68U);
            if (pobjItem != null) {
                pobjItem = CPropNode_CPropNode(pobjItem);
            }
            if (pobjItem != null) {
                pList = (CPtrList*)((byte*)b + 4);
                CPtrList_AddTail(pList, pobjItem);
            }
            // Recursion runs even when pobjItem is null after a failed allocation, so the
            // recursive call gets a null node. The child ID comes from the registry, so a cycle
            // there would recurse without end.
            CPropNode_Build(pobjItem, lChildID, nMgrID);
        }
        return 0;
    }

    // *****************************************************************************
    //  RETURN   : CPtrList*
    //  FUNCTION : Query child CPtrList Address
    // *****************************************************************************
    internal static unsafe global::CPtrList* CPropNode_GetChildList(global::CPropNode* b)
    {
        return ((global::CPtrList*)((byte*)b + 4));
    }

    // *****************************************************************************
    //  RETURN   : CPtrList*
    //  FUNCTION : Query Item CPtrList Address
    // *****************************************************************************
    internal static unsafe global::CPtrList* CPropNode_GetItemList(global::CPropNode* b)
    {
        return ((global::CPtrList*)((byte*)b + 32));
    }

    // *****************************************************************************
    //  RETURN   : CPropItem*
    //  FUNCTION : Query First Item
    // *****************************************************************************
    internal static unsafe global::CPropItem* CPropNode_GetFirstItem(global::CPropNode* b)
    {
        return CPropNode_GetItem(b, 0);
    }

    // *****************************************************************************
    //  FUNCTION : Free child instance
    // *****************************************************************************
    internal static unsafe void CPropNode_RemoveChildren(global::CPropNode* b)
    {
        CPropNode_RemoveChildList(b, (CPtrList*)((byte*)b + 4));
        return;
    }

    // *****************************************************************************
    //  RETURN   : Number of freed instances
    //  FUNCTION : Free child instance
    //  Notes    : CPtrList's RemoveAll () Routine Used
    // *****************************************************************************
    internal static unsafe int CPropNode_RemoveChildList(global::CPropNode* b, CPtrList* pList)
    {
        int nRet = 0;
        // The count is taken from the list passed in, but elements are fetched through GetChild,
        // which always reads the child list at offset 4. This is only consistent when pList is
        // that child list.
        int nCnt = *(int*)((byte*)pList + 12);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            global::CPropNode* pobjItem = CPropNode_GetChild(b, nIdx);
            if (pobjItem != null) {
                // Destroying a child runs its own destructor, so whole subtrees are freed through
                // recursion.
                CPropNode__CPropNode(pobjItem);
                delete(pobjItem);
                nRet++;
            }
        }
        CPtrList_RemoveAll(pList);
        return nRet;
    }

    // *****************************************************************************
    //  FUNCTION : Safe deletion processing
    // *****************************************************************************
    internal static unsafe void* CPropNode_Delete(global::CPropNode* b, uint flags)
    {
        CPropNode__CPropNode(b);
        if ((flags & 1U) != 0U) {
            delete(b);
        }
        return b;
    }

    // *****************************************************************************
    //  RETURN   : Number of freed instances
    //  FUNCTION : Free Item instance
    //  Notes    : CPtrList's RemoveAll () Routine Used
    // *****************************************************************************
    internal static unsafe int CPropNode_RemoveItemList(global::CPropNode* b, CPtrList* pList)
    {
        int nRet = 0;
        // Items are owned by the node: each is destroyed and freed before the list entries are
        // dropped.
        int nCnt = *(int*)((byte*)pList + 12);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            CPtrList.CNode* pstruNode = CPtrList_GetAt(pList, nIdx);
            if (pstruNode == null) {
                AfxThrowInvalidArgException();
            }
            global::CPropItem* pobjItem = (global::CPropItem*)(pstruNode->data);
            if (pobjItem != null) {
                CPropItem__CPropItem(pobjItem);
                delete(pobjItem);
                nRet++;
            }
        }
        CPtrList_RemoveAll(pList);
        return nRet;
    }

    // *****************************************************************************
    //  FUNCTION : Safe deletion processing
    // *****************************************************************************
    internal static unsafe void* CPropItem_Delete(global::CPropItem* b, uint flags)
    {
        CPropItem__CPropItem(b);
        if ((flags & 1U) != 0U) {
            delete(b);
        }
        return b;
    }

    // *****************************************************************************
    //  RETURN   : true:Success false:Failure
    //  FUNCTION : Add instance to child list
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPropNode_AddChild(global::CPropNode* b, void* pData)
    {
        if (pData == null) {
            return false;
        }
        CPtrList_AddTail((global::CPtrList*)((byte*)b + 4), pData);
        return true;
    }

    // *****************************************************************************
    //  RETURN   : true if node has no child
    //  FUNCTION : Determinate whether leaf node instance or not
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPropNode_IsLeaf(global::CPropNode* b)
    {
        return !((*(int*)((byte*)b + 16)) > 0);
    }

    // *****************************************************************************
    //  RETURN   : MenuID
    //  FUNCTION : Query MenuID
    // *****************************************************************************
    internal static unsafe int CPropNode_GetMenuID(global::CPropNode* b)
    {
        // A menu ID is the node ID offset by 33000. Example: node 12 gives menu ID 33012. IsMenuID
        // and FindByMenuID must use the same offset to stay in step.
        return (*(int*)((byte*)b + 60)) + 33000;
    }

    // *****************************************************************************
    //  RETURN   : True=Same false=Diff
    //  FUNCTION : Argument Check MenuID Same
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPropNode_IsMenuID(global::CPropNode* b, int nMenuID)
    {
        return (nMenuID == ((*(int*)((byte*)b + 60)) + 33000));
    }

    // *****************************************************************************
    //  RETURN   : Object
    //  FUNCTION : Find node by MenuID
    // *****************************************************************************
    internal static unsafe global::CPropNode* CPropNode_FindByMenuID(global::CPropNode* b, int nMenuID)
    {
        // Depth-first search: the node itself first, then each child, and the first match in child
        // order is returned.
        if (nMenuID == ((*(int*)((byte*)b + 60)) + 33000)) {
            return b;
        }
        global::CPropNode* pobjRet = null;
        int nCnt = *(int*)((byte*)b + 16);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            global::CPropNode* pobjNode = CPropNode_GetChild(b, nIdx);
            if (pobjNode != null) {
                if (nMenuID == ((*(int*)((byte*)pobjNode + 60)) + 33000)) {
                    pobjRet = pobjNode;
                    break;
                }
                // Only children that have children of their own are searched further; leaf
                // children were already compared just above.
                if ((*(int*)((byte*)pobjNode + 16)) > 0) {
                    pobjRet = CPropNode_FindByMenuID(pobjNode, nMenuID);
                    if (pobjRet != null) {
                        break;
                    }
                }
            }
        }
        return pobjRet;
    }

    // *****************************************************************************
    //  RETURN   : Node Count
    //  FUNCTION : Query number of nodes
    // *****************************************************************************
    internal static unsafe int CPropNode_GetNodeCount(global::CPropNode* b)
    {
        int nRet = 0;
        int nCnt = *(int*)((byte*)b + 16);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            // GetChild is not null-checked here, so every index below the count must hold a child.
            // Each node counts itself once. Example: a root with two leaf children gives 3.
            nRet = CPropNode_GetNodeCount(CPropNode_GetChild(b, nIdx)) + nRet;
        }
        return nRet + 1;
    }

    // *****************************************************************************
    //  RETURN   : Number of nodes added directly
    //  FUNCTION : Add leaf nodes of the tree to list
    //  NOTES    : Execute with recursive processing
    // *****************************************************************************
    internal static unsafe int CPropNode_ToList(global::CPropNode* b, CPtrList* pList)
    {
        int nRet = 0;
        if (pList == null) {
            return 0;
        }
        int nCnt;
        // A node with no children adds itself and returns 1. Only leaves are ever appended, in
        // left-to-right depth-first order.
        if ((*(int*)((byte*)b + 16)) <= 0) {
            CPtrList_AddTail(pList, b);
            return 1;
        }
        else {
            nCnt = *(int*)((byte*)b + 16);
        }
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            global::CPropNode* pTmp = CPropNode_GetChild(b, nIdx);
            // pTmp is read without a null check, so every child index must resolve to a node.
            if ((*(int*)((byte*)pTmp + 16)) <= 0) {
                CPtrList_AddTail(pList, pTmp);
                nRet++;
            }
            else {
                // Leaves added by the recursive call are not counted in nRet, so the return value
                // counts only leaves directly under this node, not the full list length.
                CPropNode_ToList(pTmp, pList);
            }
        }
        return nRet;
    }

    // *****************************************************************************
    //  RETURN   : equipmentfunction
    //  FUNCTION : Query equipmentfunction
    // *****************************************************************************
    internal static unsafe uint CPropNode_GetEquipmentFunction(global::CPropNode* b)
    {
        // With no items GetItem returns null, so the node must have at least one item before
        // calling this.
        return CPropItem_GetValueInfFun(CPropNode_GetItem(b, 0), 3);
    }

    // *****************************************************************************
    //  RETURN   : 1:Valid 0:Invalid
    //  FUNCTION : Check validity of item list index 0
    // *****************************************************************************
    internal static unsafe int CPropNode_IsFirstItemValid(global::CPropNode* b)
    {
        return CPropItem_IsValid(CPropNode_GetItem(b, 0));
    }

    // *****************************************************************************
    //  INPUTS   : nMgrID:Manager ID
    //           : bGet:True = acquisition False = set
    //  RETURN   : Manager ID
    //  FUNCTION : Query/Set Manager ID
    // *****************************************************************************
    internal static unsafe int CPropNode_MgrID(global::CPropNode* b, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bGet, int nMgrID)
    {
        if (!bGet) {
            *(int*)((byte*)b + 64) = nMgrID;
        }
        return *(int*)((byte*)b + 64);
    }

    // *****************************************************************************
    //  RETURN   : Item count
    //  FUNCTION : Acquire number of item list
    // *****************************************************************************
    internal static unsafe int CPropNode_GetItemCount(global::CPropNode* b)
    {
        return *(int*)((byte*)b + 44);
    }

    // *****************************************************************************
    //  INPUTS   : nIdx      Item List Index
    //  RETURN   : Instance
    //  FUNCTION : Get instance of item list
    // *****************************************************************************
    internal static unsafe global::CPropItem* CPropNode_GetItem(global::CPropNode* b, int nIdx)
    {
        if (!(nIdx >= 0 && nIdx < *(int*)((byte*)b + 44))) {
            return null;
        }
        CPtrList.CNode* os = CPtrList_GetAt(((global::CPtrList*)((byte*)b + 32)), nIdx);
        if (os == null) {
            AfxThrowInvalidArgException();
        }
        return (global::CPropItem*)(os->data);
    }

    // *****************************************************************************
    //  RETURN   : Have Instance true, none false
    //  FUNCTION : Check Item Index
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPropNode_IsValidItemIndex(global::CPropNode* b, int nIdx)
    {
        return (nIdx >= 0 && nIdx < (*(int*)((byte*)b + 44)));
    }

    // *****************************************************************************
    //  RETURN   : true have Option Data
    //  FUNCTION : check have options
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPropNode_HasOption(global::CPropNode* b)
    {
        // A node has option data only when it holds exactly two items.
        return (*(int*)((byte*)b + 44) == 2);
    }

    // *****************************************************************************
    //  RETURN   : true has fun
    //  FUNCTION : Check fun id of items
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CPropNode_HasFunID(global::CPropNode* b, int nFunID)
    {
        bool bRet = false;
        int nCnt = *(int*)((byte*)b + 44);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            global::CPropItem* pobjItem = CPropNode_GetItem(b, nIdx);
            if (pobjItem != null) {
                // Compares each item's value info 3 and stops at the first match; a node with no
                // items returns false.
                bRet = ((int)(CPropItem_GetValueInfFun(pobjItem, 3)) == nFunID);
                if (bRet) break;
            }
        }
        return bRet;
    }

    // *****************************************************************************
    //  RETURN   : Result of SetCurrentDirectoryW
    //  FUNCTION : Wrapper function called from visual basic
    // *****************************************************************************
    internal static unsafe int SetCurrentDirectory(char* lpPathName)
    {
        return SetCurrentDirectoryW(lpPathName);
    }

    // ******************************************************************************
    //  RETURN   : String Length
    //  FUNCTION : Wrapper function called from visual basic
    // ******************************************************************************
    internal static unsafe uint GetCurrentDirectory(uint nBufferLength, char* lpBuffer)
    {
        return GetCurrentDirectoryW(nBufferLength, lpBuffer);
    }

    // ******************************************************************************
    //  RETURN   : Return Always 0
    //  FUNCTION : Prohibit Operation
    // ******************************************************************************
    internal static unsafe int UnlockResource(void* hResData)
    {
        // Always returns 0, so nothing is ever released through this path.
        return 0;
    }

    // *****************************************************************************
    //  FUNCTION : The following function is executed when initializing this program.
    // *****************************************************************************
    internal static unsafe void ResourceHandle_InitStatics()
    {
        _atexit_m(&ResourceHandle_AtExit);
        return;
    }

    // *****************************************************************************
    //  RETURN   : Resource handle
    //  FUNCTION : Return resource handle of the module state
    // *****************************************************************************
    internal static unsafe global::HINSTANCE__* AfxGetResourceHandle()
    {
        // Reads the resource handle from offset 12 of the MFC module state as a 32-bit value.
        return (global::HINSTANCE__*)(*(int*)((byte*)AfxGetModuleState() + 12));
    }

    // ############################################################################
    //  class CTUtilObj(TUtilWrp)
    //  Purpose  CString such a DLL used by the Visual Basic functionality wrapper that wraps the string class,also helps to operate CString
    // ############################################################################

    // #############################################################################
    //  NAME     : operatorEqual : Operator(=) Wrapper
    //  RETURN   : CTUtilObj Access Address
    //  FUNCTION : Returns the object itself
    // #############################################################################
    internal static unsafe global::CTUtilObj* CTUtilObj_operatorEqual(global::CTUtilObj* b)
    {
        return b;
    }

    // #############################################################################
    //  NAME     : __CTUtilObj : Destructor
    //  FUNCTION : Destructor
    // #############################################################################
    internal static unsafe void CTUtilObj__CTUtilObj(global::CTUtilObj* b)
    {
        return;
    }

    // *****************************************************************************
    //  PARAMS   : szString : Null String
    //  RETURN   : Unicode -> ANSI Converted Null String
    // *****************************************************************************
    internal static unsafe sbyte* WideToMultiByte(char* szString)
    {
        char* my_wc;
        sbyte* my_bc;
        int len = 0;
        for (my_wc = szString; *my_wc != '\0'; my_wc++); // We find the number of characters
        // Byte distance between the terminator and the start, halved to a character count, then
        // doubled and given two more bytes so each character has room for up to two ANSI bytes
        // plus a terminator. Example: a 5-character string gives len = 5 * 2 + 2 = 12 bytes.
        len = (int)(((((byte*)my_wc - (byte*)szString) >> 1) * 2) + 2);
        // The malloc result is not checked; a failed allocation makes the next line write through
        // a null pointer.
        my_bc = (sbyte*)malloc((uint)len);
        *(my_bc + len - 1) = (sbyte)'\0';
        // Code page 0 is the ANSI code page, and the -1 length converts through the terminating
        // null, so the output is terminated when it fits in len bytes. The buffer comes from
        // malloc and is handed to the caller, so the caller must free it.
        WideCharToMultiByte(0U, 0U, szString, -1, my_bc, len, null, null);
        return my_bc;
    }

    // *****************************************************************************
    //  PARAMS   : &pnErr  : Error Code Store Address
    //  FUNCTION : Set Err Variable
    // *****************************************************************************
    internal static unsafe void SetErr(int* pnErr, int nVal)
    {
        if (pnErr != null) {
            (*pnErr) = nVal;
        }
        return;
    }

    // ############################################################################
    //  RETURN   : Always 0
    //  FUNCTION : conversion Wide-character null-terminated string to UTF-8 null-terminated string.
    // ############################################################################
    internal static unsafe int WideToUtf8(char* str1, sbyte* str2)
    {
        // Code page 65001 is UTF-8. The output length is fixed at 10240 bytes, so str2 must hold
        // at least that many bytes. A UTF-8 character can take up to three bytes per UTF-16 unit,
        // so long input can exceed this limit and the conversion then fails with no sign of it,
        // because the return value is always 0.
        WideCharToMultiByte(65001U, 0U, str1, -1, str2, 10240, null, null);
        return 0;
    }

    // *****************************************************************************
    //  class CUtilObj
    //  Purpose  Generate an object to pass the MFC CString object to VisualBasic,
    //           function to operate CString objects located in a separate DLL are defined
    //  FUNCTION : Issue next object number
    // *****************************************************************************
    internal static int NextUtilObjID()
    {
        // Post-increment: the first ID handed out is the counter's starting value. The counter is
        // not guarded against concurrent callers.
        return nUtilObjCount++;
    }

    // *****************************************************************************
    // Comparison between String and String class
    // ex. s1 == s2 -> true
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringEquals(char* psz1, global::ATL.CString* str2)
    {
        // Returns true only when Compare gives exactly 0, so the match is case-sensitive.
        return (CString_Compare(str2, psz1) == 0);
    }

    // *****************************************************************************
    // Comparison between String class and String
    // ex. s1 != s2 -> true
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringNotEquals(global::ATL.CString* str1, char* psz2)
    {
        return (CString_Compare(str1, psz2) != 0);
    }

    // *****************************************************************************
    //  CLASS    : CVKeyItem
    //  PURPOSE  : Wrapper of CVKeyItem for VC++ to Visual Basic conversion
    // *****************************************************************************

    // *****************************************************************************
    // FUNCTION : The following function is executed when initializing this program.
    // *****************************************************************************
    internal static unsafe void CVKeyItem_InitStatics()
    {
        _atexit_m(&CVKeyItem_AtExit);
        return;
    }

    // *****************************************************************************
    // RETURN   : CTL + DIK code
    // FUNCTION : Processing valid data
    // *****************************************************************************
    internal static unsafe ushort CVKeyItem_Value(global::CVKeyItem* b, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bGet, ushort wVal)
    {
        // false in bGet stores wVal first; the value read back is always the stored one.
        if (!bGet) { // set
            *(ushort*)((byte*)b + 4) = wVal;
        }
        return *(ushort*)((byte*)b + 4);
    }

    // *****************************************************************************
    //  RETURN   : 1 if equal, otherwise 0
    //  FUNCTION : Compare value
    // *****************************************************************************
    internal static unsafe int CVKeyItem_IsEqual(global::CVKeyItem* b, ushort wVal)
    {
        // Exact 16-bit match of the stored value at offset 4.
        return ((*(ushort*)((byte*)b + 4)) == wVal) ? 1 : 0;
    }

    // *****************************************************************************
    // PARAMS   : bGet       : true: Get data false: Update Data
    //            bCtrlKey   : Ctrl Other key value
    // RETURN   : Ctrl Other key value
    // FUNCTION : Processing valid data
    // *****************************************************************************
    internal static unsafe int CVKeyItem_CtrlKey(global::CVKeyItem* b, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bGet, int bCtrlKey)
    {
        if (!bGet) { // set
            *(int*)((byte*)b + 12) = bCtrlKey;
        }
        return *(int*)((byte*)b + 12);
    }

    // *****************************************************************************
    //  PARAMS   : bGet       : true: Get data false: Update Data
    //             bUserDef   : User definition flag
    //                          true  User definition
    //                          false Default
    //  RETURN   : User defined flag
    //             true  User definition
    //             false Default
    //  FUNCTION : Process user defined
    // *****************************************************************************
    internal static unsafe int CVKeyItem_UserDef(global::CVKeyItem* b, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bGet, int bUserDef)
    {
        if (!bGet) { // set
            *(int*)((byte*)b + 16) = bUserDef;
        }
        return *(int*)((byte*)b + 16);
    }

    // *****************************************************************************
    //  CLASS    : CVKeyMan
    //  PURPOSE  : Wrapper of CVKeyMan for VC++ to Visual Basic conversion
    // *****************************************************************************

    // ******************************************************************************
    //  FUNCTION : The following function is executed when initializing this program.
    // ******************************************************************************
    internal static unsafe void CVKeyMan_InitStatics()
    {
        _atexit_m(&CVKeyMan_AtExit);
        return;
    }

    // ******************************************************************************
    //  RETURN   : CPtrList*
    //  FUNCTION : Query CPtrList Address
    // ******************************************************************************
    internal static unsafe global::CPtrList* CVKeyMan_GetList(global::CVKeyMan* b)
    {
        return (CPtrList*)((byte*)b + 4);
    }

    // *****************************************************************************
    //  RETURN   : Index of added item, -1 on failure
    //  FUNCTION : Add item for character
    // *****************************************************************************
    internal static unsafe int CVKeyMan_AddChar(global::CVKeyMan* b, byte bVal)
    {
        CPtrList* pList;
        global::CVKeyItem* pobjItem = CVKeyMan_CreateItemFromChar(b, bVal);
        if (pobjItem == null) {
            return -1;
        }
        pList = (CPtrList*)((byte*)b + 4);
        CPtrList_AddTail(pList, pobjItem);
        // Returns the new item's index, which is the list count minus one after the append.
        // CreateItemFromChar failing returns -1 and leaves the list unchanged.
        return ((*(int*)((byte*)pList + 12)) - 1);
    }

    // *****************************************************************************
    //  RETURN   : Index of added item, -1 on failure
    //  FUNCTION : Add object of standard type
    // *****************************************************************************
    internal static unsafe int CVKeyMan_Add(global::CVKeyMan* b, void* pData)
    {
        if (pData == null) {
            return -1;
        }
        CPtrList* pList = (CPtrList*)((byte*)b + 4);
        CPtrList_AddTail(pList, pData);
        // A null pointer is refused so the list never holds a null entry added through this path.
        return ((*(int*)((byte*)pList + 12)) - 1);
    }

    // *****************************************************************************
    //  RETURN   : Number of items
    //  FUNCTION : Query number of items in the list
    // *****************************************************************************
    internal static unsafe int CVKeyMan_GetCount(global::CVKeyMan* b)
    {
        // Offset 16 is the count of the CPtrList embedded at offset 4 (4 + 12).
        return *(int*)((byte*)b + 16);
    }

    // *****************************************************************************
    //  INPUTS   : wVal Item Value
    //  RETURN   : NULL : Not found CVKeyItem* : Success
    //  FUNCTION : Item in Lists From Value Item Class Ptr
    // *****************************************************************************
    internal static unsafe global::CVKeyItem* CVKeyMan_FindByValue(global::CVKeyMan* b, ushort wVal)
    {
        global::CVKeyItem* pobjRet = null;
        int nCnt = *(int*)((byte*)b + 16);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            global::CVKeyItem* pobjItem = CVKeyMan_GetAt(b, nIdx);
            // Returns the first item with the matching value; later duplicates stay hidden.
            if ((pobjItem != null) && (CVKeyItem_IsEqual(pobjItem, wVal) != 0)) {
                pobjRet = pobjItem;
                break;
            }
        }
        return pobjRet;
    }

    // *****************************************************************************
    //  INPUTS   : nIdx Array Index
    //  RETURN   : NULL : Argument Value Error CVKeyItem* : Success
    //  FUNCTION : Item class Ptr of Index
    // *****************************************************************************
    internal static unsafe global::CVKeyItem* CVKeyMan_GetAt(global::CVKeyMan* b, int nIdx)
    {
        // Out-of-range indexes return null instead of throwing; only a missing node inside the
        // range throws.
        if (!(nIdx >= 0 && nIdx < *(int*)((byte*)b + 16))) {
            return null; // Index Error
        }
        CPtrList.CNode* os = CPtrList_GetAt(((global::CPtrList*)((byte*)b + 4)), nIdx);
        if (os == null) {
            AfxThrowInvalidArgException();
        }
        return (global::CVKeyItem*)(os->data);
    }

    // *****************************************************************************
    //  RETURN   : true if index is valid
    //  FUNCTION : Check if there is an array element specified by index
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CVKeyMan_IsValidIndex(global::CVKeyMan* b, int nIdx)
    {
        return (nIdx >= 0 && nIdx < (*(int*)((byte*)b + 16)));
    }

    // *****************************************************************************
    //  RETURN   : Number of default items
    //  FUNCTION : Default list of items to be inserted virtual key
    // *****************************************************************************
    internal static unsafe int CVKeyMan_AddDefaults(global::CVKeyMan* b)
    {
        // Items that fail to be created are skipped, but the return is still 4, so the list may
        // gain fewer than the count reported.
        for (int nIdx = 0; nIdx < 4; nIdx++) {
            global::CVKeyItem* pobjItem = CVKeyMan_CreateDefaultItem(b, nIdx);
            if (pobjItem != null) {
                CPtrList_AddTail(((global::CPtrList*)((byte*)b + 4)), pobjItem);
            }
        }
        return 4;
    }

    // *****************************************************************************
    //  FUNCTION : Destroy all the items you have
    // *****************************************************************************
    internal static unsafe void CVKeyMan_RemoveAll(global::CVKeyMan* b)
    {
        int nCnt = *(int*)((byte*)b + 16);
        for (int nIdx = 0; nIdx < nCnt; nIdx++) {
            // Items are owned by the manager and freed here before the list entries are dropped.
            global::CVKeyItem* pobjItem = CVKeyMan_GetAt(b, nIdx);
            if (pobjItem != null) {
                CVKeyItem__CVKeyItem(pobjItem);
                delete(pobjItem);
            }
        }
        CPtrList_RemoveAll(((global::CPtrList*)((byte*)b + 4)));
        return;
    }

    // *****************************************************************************
    //  FUNCTION : safe delete operation
    // *****************************************************************************
    internal static unsafe void* CVKeyItem_Delete(global::CVKeyItem* b, uint flags)
    {
        CVKeyItem__CVKeyItem(b);
        if ((flags & 1U) != 0U) {
            delete(b);
        }
        return b;
    }

    // *****************************************************************************
    //  RETURN   : Number of default items
    //  FUNCTION : Return number of default items
    // *****************************************************************************
    internal static unsafe int CVKeyMan_GetDefaultCount(global::CVKeyMan* b)
    {
        return 4;
    }

    // *****************************************************************************
    //  RETURN   : New item
    //  FUNCTION : Generate a new item
    // *****************************************************************************
    internal static unsafe global::CVKeyItem* CVKeyMan_CreateDefaultItem(global::CVKeyMan* b, int nIdx)
    {
        // 24 bytes is the CVKeyItem size. InitDefaultItem is called even when the allocation gives
        // null, so it receives a null item in that case.
        global::CVKeyItem* pobjItem = (global::CVKeyItem*)@new(24U);
        if (pobjItem != null) {
            pobjItem = CVKeyItem_CVKeyItem(pobjItem);
        }
        CVKeyMan_InitDefaultItem(b, nIdx, pobjItem);
        return pobjItem;
    }

    // ******************************************************************************
    // Comparison between String class and String
    // ex. s1 == s2 -> true
    // ******************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringEquals(global::ATL.CString* str1, char* psz2)
    {
        return (CString_Compare(str1, psz2) == 0);
    }

    // *****************************************************************************
    //  CLASS    : CWinVerInfo
    //  PURPOSE  : Wrapper of CWinVerInfo for VC++ to Visual Basic conversion
    // *****************************************************************************

    // *****************************************************************************
    //  RETURN   : Object Ptr
    //  FUNCTION : Constructor
    // *****************************************************************************
    internal static unsafe global::WinVerKeyProp* WinVerKeyProp_WinVerKeyProp(global::WinVerKeyProp* b)
    {
        WinVerKeyProp_Clear(b);
        return b;
    }

    // *****************************************************************************
    //  RETURN   : true: Valid
    //  FUNCTION : Data validity check
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool WinVerKeyProp_IsValid(global::WinVerKeyProp* b)
    {
        // A slot counts as valid when its first 16-bit field is nonzero, so a cleared slot reads
        // as invalid.
        return (*(ushort*)b != 0);
    }

    // *****************************************************************************
    //  RETURN   : Type
    //  FUNCTION : Get Type
    // *****************************************************************************
    internal static unsafe uint WinVerKeyProp_GetType(global::WinVerKeyProp* b)
    {
        // The default of 1 covers every kind except 1.
        uint nRet = 1U;
        // Field at offset 68 selects the type. 1 maps to 4 and every other value, including 0,
        // maps to 1.
        switch (*(int*)((byte*)b + 68)) {
        case 1:
            nRet = 4U;
            break;
        default:
            break;
        }
        return nRet;
    }

    // *****************************************************************************
    //  RETURN   : byte Length
    //  FUNCTION : Query byte length to Struct WinVerKeyProp
    // *****************************************************************************
    internal static unsafe uint WinVerKeyProp_GetByteLength(global::WinVerKeyProp* b)
    {
        uint nRet = 0U;
        // Only kinds 0 and 1 have a length: 1024 bytes and 4 bytes. Any other kind gives 0.
        switch (*(int*)((byte*)b + 68)) {
        case 0:
            nRet = 1024U;
            break;
        case 1:
            nRet = 4U;
            break;
        default:
            break;
        }
        return nRet;
    }

    // *****************************************************************************
    //  RETURN   : Object Ptr
    //  FUNCTION : Constructor
    // *****************************************************************************
    internal static unsafe global::CWinVerInfo* CWinVerInfo_CWinVerInfo(global::CWinVerInfo* b)
    {
        void* m = b;
        // Clears all 12 WinVerKeyProp slots, from index 0 to 11, 1096 bytes apart, before Reset
        // runs, so Reset always sees cleared slots.
        for (int nIdx = 11; nIdx >= 0; nIdx--) {
            WinVerKeyProp_Clear((global::WinVerKeyProp*)m);
            m = (byte*)m + 1096;
        }
        CWinVerInfo_Reset(b);
        return b;
    }

    // *****************************************************************************
    //  FUNCTION : Destructor
    // *****************************************************************************
    internal static unsafe void CWinVerInfo__CWinVerInfo(global::CWinVerInfo* b)
    {
        return;
    }

    // *****************************************************************************
    //  INPUTS   : nPropIdx   Index
    //  RETURN   : NULL       Error
    //             OTHER      Success
    //  FUNCTION : From the specified index WinVerKeyProp Array members,Returns the pointer to
    // *****************************************************************************
    internal static unsafe global::WinVerKeyProp* CWinVerInfo_GetProp(global::CWinVerInfo* b, int nPropIdx)
    {
        // The unsigned cast sends negative indexes above 11, so one compare rejects both ends. The
        // valid range is 0 to 11, matching the 12 slots.
        if (unchecked((uint)nPropIdx) > 11U) {
            return null;
        }
        // Each WinVerKeyProp takes 1096 bytes and the array starts at offset 0 of CWinVerInfo.
        // Example: index 3 gives b + 3288. The pointer arithmetic goes through int, which assumes
        // 32-bit pointers.
        return ((global::WinVerKeyProp*)(nPropIdx * 1096 + (int)(b)));
    }

    // *****************************************************************************
    //  RETURN   : Number Of Keys
    //  FUNCTION : To obtain the total number of keys registered
    // *****************************************************************************
    internal static unsafe int CWinVerInfo_GetCount(global::CWinVerInfo* b)
    {
        return 12;
    }

    // *****************************************************************************
    //  RETURN   : Check Result
    //  FUNCTION : Members of the valid range of arrays to determine if there array
    // *****************************************************************************
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool CWinVerInfo_IsValidIndex(global::CWinVerInfo* b, int nIdx)
    {
        // The unsigned cast makes negative indexes fail as well; the valid range is 0 to 11.
        return (unchecked((uint)nIdx) <= 11U);
    }

    // *****************************************************************************
    //  INPUTS   : nPropIdx  Index
    //  RETURN   : 1 if last index, otherwise 0
    //  FUNCTION : Check whether the index is the last one
    // *****************************************************************************
    internal static unsafe int CWinVerInfo_IsLastIndex(global::CWinVerInfo* b, int nPropIdx)
    {
        // 11 is the last index of the fixed 12-entry array reported by CWinVerInfo_GetCount.
        return (nPropIdx == 11) ? 1 : 0;
    }
}
