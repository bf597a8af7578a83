/*
 * Wraps a native tablet library and its device manager for managed callers. InitLib loads the
 * library, stores the device manager in pobjSys, builds a work device, refreshes every listed
 * device and applies the current one. Most other methods then go through pobjSys to the current
 * device, either calling its native methods or reading values at fixed byte offsets in its memory.
 * Several methods dereference pobjSys or m_pobjLib without checking for null, so they need InitLib
 * to have reached those steps first. Dispose releases the library only if this object still holds
 * its pointer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Security;
using System.Security.Permissions;

namespace CybeRa
{
    public partial class PrilaFenEx : IDisposable
    {
        /// <summary>
        /// Set by InitLib and cleared on release. IsLibInitiated and GetDeviceStatusEx read it, and
        /// GetDeviceStatusEx dereferences it without a null check.
        /// </summary>
        protected unsafe CWinTabLibMan* m_pobjLib;
        /// <summary>
        /// Only InitLib assigns this, and only after the library has loaded. Methods such as
        /// GetHotKeyCount, GetMonitorCount and IsCalibrated dereference it without a check.
        /// </summary>
        protected unsafe CSysDevMan* pobjSys;
        /// <summary>
        /// Returns null when no manager is stored. Otherwise it returns the manager's current
        /// device, which can itself be null.
        /// </summary>
        protected unsafe CDevice* GetCurDevice()
        {
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan == null)
            {
                return null;
            }

            return sysDevMan->CSysDevMan_GetCurDevice();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe bool HaveDevice()
        {
            return pobjSys != null;
        }
        /// <summary>
        /// Nothing is loaded here. Both pointers stay null until InitLib runs.
        /// </summary>
        public unsafe PrilaFenEx()
        {
            m_pobjLib = null;
            pobjSys = null;
        }
        /// <summary>
        /// Calls release on whatever CWinTabLibMan_GetInstance returns, not on the stored pointer, so it does not depend
        /// on m_pobjLib still being set.
        /// </summary>
        private unsafe void ReleaseLibrary()
        {
            _ = CWinTabLibMan_GetInstance()->CWinTabLibMan_ReleaseInstance();
            m_pobjLib = null;
        }
        /// <summary>
        /// Releases only through the stored pointer and then clears it, so a second call does
        /// nothing. Both the failed-load path in InitLib and Dispose use it.
        /// </summary>
        private unsafe void ReleaseLoadedLibrary()
        {
            CWinTabLibMan* lib = m_pobjLib;
            if (lib != null)
            {
                _ = lib->CWinTabLibMan_ReleaseInstance();
                m_pobjLib = null;
            }
        }
        /// <summary>
        /// Returns 0 on success, 2 when the library is missing or fails to load, 3 when no device
        /// is found and 4 when there is no current device. The library and pobjSys are left set on
        /// 3 and 4, so IsLibInitiated still reports 0 afterwards.
        /// </summary>
        public unsafe int InitLib()
        {
            CWinTabLibMan* lib = CWinTabLibMan_GetInstance();
            // The pointer is stored before the null check, so IsLibInitiated reports 2 after a
            // failed load; a library that loads but does not start is released again.
            m_pobjLib = lib;
            if (lib == null)
            {
                return 2;
            }
            if (lib->CWinTabLibMan_LoadLibrary() != 0)
            {
                ReleaseLoadedLibrary();
                return 2;
            }
            pobjSys = CSysDevMan_GetInstance();
            // Raw native allocation of 8032 bytes that CDevice_Construct then constructs in place.
            CDevice* newDevice = (CDevice*)@new(8032);
            // If CDevice_Construct throws, constructed stays false and the finally block deletes
            // the raw allocation. On success the device is handed to CSysDevMan_SetWorkDev
            // instead.
            bool constructed = false;
            CDevice* device;
            try
            {
                if (newDevice != null)
                {
                    device = newDevice->CDevice_Construct(null, 0u);
                }
                else
                {
                    // A failed allocation is not an error here. The null device is passed on to
                    // CSysDevMan_SetWorkDev.
                    device = null;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete(newDevice);
                }
            }
            // The work device is set and the monitors and primary settings are loaded before the
            // device count is read, so the enumeration below sees the refreshed state.
            pobjSys->CSysDevMan_SetWorkDev(device);
            pobjSys->CSysDevMan_RefreshMonitorsAndDisplays();
            pobjSys->CSysDevMan_LoadEnabledPrimary();
            bool found = false;
            // A count of zero skips the loop entirely, leaves found false and falls through to the
            // first-slot check.
            int deviceCount = pobjSys->CSysDevMan_UpdateDevCount();
            // Every listed device gets CDevice_Refresh called on it; the result is ignored and any non-null
            // entry counts as found.
            for (int index = 0; index < deviceCount; index++)
            {
                CDevice* item = pobjSys->CSysDevMan_GetOrCreateDevice(index);
                if (item != null)
                {
                    _ = item->CDevice_Refresh();
                    found = true;
                }
            }
            // When no listed entry is non-null, the first slot is checked on its own, and both a
            // null entry and a zero from CDevice_Refresh end in 3.
            if (!found)
            {
                CDevice* first = pobjSys->CSysDevMan_GetOrCreateDevice(0);
                if (first == null || first->CDevice_Refresh() == 0)
                {
                    return 3;
                }
            }
            // The current device is read only after enumeration, so it reflects any refreshes done
            // above.
            CDevice* current = pobjSys->CSysDevMan_GetCurDevice();
            if (current == null)
            {
                return 4;
            }
            // The manager is updated from the current device and its cursor action list is rebuilt
            // before the device is applied. The mapping call below then runs on the applied
            // device.
            pobjSys->UpdateSysDevMan(current);
            pobjSys->UpdateCursorActList();
            pobjSys->CSysDevMan_ApplyDevice(current);
            // Calls CSysDevMan_GetCurDevice again rather than reusing current, so it acts on whatever device is
            // current after CSysDevMan_ApplyDevice.
            _ = pobjSys->CSysDevMan_GetCurDevice()->CDevice_MapToMonitor(0);
            return 0;
        }
        public unsafe int IsLibInitiated()
        {
            // Uses the same codes as InitLib: 0 while a library pointer is held and 2 otherwise.
            return m_pobjLib != null ? 0 : 2;
        }
        /// <summary>
        /// Writes the low 16 bits of nVal straight into the device data at offset 126 and then
        /// calls CDevice_SetPressureOrg; values over 65535 are truncated, for example 70000 becomes 4464.
        /// </summary>
        public unsafe void SetPressureOrg(int nVal)
        {
            CDevice* device;
            // Does nothing, and reports nothing, when there is no manager or current device.
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan != null)
            {
                device = sysDevMan->CSysDevMan_GetCurDevice();
                if (device != null)
                {
                    *(ushort*)((nint)device + 126) = (ushort)nVal;
                    _ = device->CDevice_SetPressureOrg();
                }
            }
        }
        public int GetPenButtonCount()
        {
            // A fixed enum count, the same whether or not a device is connected.
            return (int)WIN8THW_PEN_BTN_COUNT.PEN_BTN_COUNT;
        }
        public unsafe int GetPenFunItemDataByPenButtonIdx(int nIdx)
        {
            // Returns -1 when the manager has no function for nIdx. Otherwise it returns that
            // function's active value.
            CPenBtnFunction* function = pobjSys->GetPenWinMenuByDeviceNIdx(nIdx);
            return function == null ? -1 : function->CPenBtnFunction_GetActive();
        }
        public unsafe int GetFunItemDataByFunIdx(int nFunIdx)
        {
            // The function manager is used without a null check. Any index outside 0..count-1
            // returns 0; with count 4, for example, nFunIdx 4 or -1 both give 0.
            CPenBtnFunMgr* funMgr = pobjSys->GetPenWinListMgrUsed();
            int count = funMgr->CPenBtnFunMgr_GetCount();
            if (nFunIdx >= 0 && nFunIdx < count)
            {
                return funMgr->CPenBtnFunMgr_GetAt(nFunIdx)->CPenBtnFunction_GetActive();
            }

            return 0;
        }
        public unsafe int GetHotKeyCount()
        {
            return pobjSys->GetActListManager()->CActListManager_GetHotKeyCount();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetHotKeyInfoByIndex(int nIdx, CHotKeyObj objItem)
        {
            // An index with no entry returns false and leaves objItem unchanged.
            CActList* actList = pobjSys->GetActListManager()->CActListManager_GetHotKeyAt(nIdx);
            if (actList == null)
            {
                return false;
            }

            // The alias and short name both get the current-language text for the entry's function
            // ID. The native pointer is stored in m_pobjData so that WriteDataToRegistry can later
            // write back through it.
            CopyDataToHotKeyObj(actList, objItem);
            string name = GetCurLangString(GetLangTextByFunID((int)actList->CActList_GetFunID()));
            objItem.m_strAlias = name;
            objItem.m_strShortName = name;
            objItem.m_pobjData = actList;
            return true;
        }
        /// <summary>
        /// Same as GetHotKeyInfoByIndex, but reads from the slider list (CActListManager_GetSliderItemAt) instead of the hot
        /// key list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetSliderItemInfoByIndex(int nIdx, CHotKeyObj objItem)
        {
            CActList* actList = pobjSys->GetActListManager()->CActListManager_GetSliderItemAt(nIdx);
            if (actList == null)
            {
                return false;
            }

            CopyDataToHotKeyObj(actList, objItem);
            string name = GetCurLangString(GetLangTextByFunID((int)actList->CActList_GetFunID()));
            objItem.m_strAlias = name;
            objItem.m_strShortName = name;
            objItem.m_pobjData = actList;
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool UpdateHotKeyObjByFunID(int nFunID, CHotKeyObj objItem)
        {
            // Unlike the index lookups, this refreshes only the copied data and the pointer. The
            // alias and short name are left as they were.
            CActList* actList = pobjSys->GetActListManager()->CActListManager_FindByFunID(nFunID);
            if (actList == null)
            {
                return false;
            }

            CopyDataToHotKeyObj(actList, objItem);
            objItem.m_pobjData = actList;
            return true;
        }
        public unsafe int GetSliderItemCount()
        {
            return pobjSys->GetActListManager()->CActListManager_GetSliderItemCount();
        }
        public unsafe CMenuItemNode CreateMenuItemNode(CPropNode* pobjNode)
        {
            // Null input gives null rather than an empty node.
            if (pobjNode == null)
            {
                return null;
            }
            int index, count;

            CMenuItemNode node = new CMenuItemNode();
            // Each child from 0 to count-1 is fetched and the result discarded. The returned
            // node's content comes from CopyPropNode alone.
            count = pobjNode->CPropNode_GetChildCount();
            index = 0;
            if (0 < count)
            {
                do
                {
                    _ = pobjNode->CPropNode_GetChild(index);
                    index++;
                } while (index < count);
            }
            node.CopyPropNode(pobjNode);
            return node;
        }
        /// <summary>
        /// Sets the function ID on the action list before writing it, and calls CActList_Save only when CSysDevMan_TakeNodeFunction
        /// reports success.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool WriteDataToRegistry(CMenuItemNode objItem, CHotKeyObj objHotKey)
        {
            CActList* actList;
            bool written;
            CPropNode* propNode;
            int funId = objItem.GetFunctionID();
            // m_pobjData is dereferenced without a check, so objHotKey must first have been filled
            // by GetHotKeyInfoByIndex, GetSliderItemInfoByIndex or UpdateHotKeyObjByFunID.
            actList = objHotKey.m_pobjData;
            propNode = objItem.m_pobjNode;
            // The function ID read from the menu item is written onto the action list before the
            // node is taken.
            actList->CActList_FunID(false, (uint)funId);
            written = pobjSys->CSysDevMan_TakeNodeFunction(actList, propNode);
            if (written)
            {
                _ = actList->CActList_Save();
            }

            return written;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool WriteSliderDataToRegistry(CMenuItemNode objItem, List<CHotKeyObj> lstData)
        {
            int index;
            CPropItem* propItem;
            int count;
            CPropNode* propNode = objItem.m_pobjNode;
            count = lstData.Count;
            index = 0;
            if (0 < count)
            {
                do
                {
                    propItem = null;
                    if (propNode != null)
                    {
                        propItem = propNode->CPropNode_GetItem(index);
                    }

                    CHotKeyObj hotKey = lstData[index];
                    _ = pobjSys->CSysDevMan_SaveItemFunction(hotKey.m_pobjData, propItem);
                    index++;
                } while (index < count);
            }
            return true;
        }
        /// <summary>
        /// Looks up each property's function ID (property 3) and calls CActList_Save on the matching action
        /// list; IDs without a list are skipped.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool WriteSliderDataToRegistry(CMenuItemNode objItem)
        {
            int index;
            CActList* actList;
            int count = objItem.GetPropItemCount();
            index = 0;
            if (0 < count)
            {
                do
                {
                    int funId = objItem.GetMenuProp(index).GetPropAsInt(3);
                    actList = pobjSys->GetActListManager()->CActListManager_FindByFunID(funId);
                    if (actList != null)
                    {
                        actList->CActList_Save();
                    }

                    index++;
                } while (index < count);
            }
            return true;
        }
        public unsafe int GetMonitorCount()
        {
            // Dereferences pobjSys without a check, so InitLib must have stored the manager first.
            return pobjSys->CSysDevMan_GetMonitorCount();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetDevIsTrue()
        {
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan != null)
            {
                CDevice* device = sysDevMan->CSysDevMan_GetCurDevice();
                if (device != null)
                {
                    return *(byte*)((nint)device + 960) != 0;
                }
            }
            return false;
        }
        public void OnIfcLoadfileinfo()
        {
        }
        public unsafe int GetMaxPressureVal()
        {
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan != null)
            {
                CDevice* device = sysDevMan->CSysDevMan_GetCurDevice();
                if (device != null)
                {
                    return *(ushort*)((nint)device + 20);
                }
            }

            return 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetCalibrateCapability()
        {
            // The manager's calibration object is fetched and passed straight back to the manager
            // for the capability check.
            CCalibrationObj* calibration = pobjSys->CSysDevMan_GetCalibrationObj();
            return pobjSys->CSysDevMan_GetCalibrateCapability(calibration);
        }
        public unsafe CCalibrationObj* GetCalibrateObj()
        {
            return pobjSys->CSysDevMan_GetCalibrationObj();
        }
        public unsafe Size GetDevRange()
        {
            CSysDevMan* sysDevMan = pobjSys;
            CDevice* device = sysDevMan == null ? null : sysDevMan->CSysDevMan_GetCurDevice();
            if (device == null)
            {
                return new Size();
            }
            return new Size { Width = *(int*)((nint)device + 1008), Height = *(int*)((nint)device + 1012) };
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsCalibrated()
        {
            return pobjSys->CSysDevMan_IsCalibrated();
        }
        public unsafe int GetLanguageCount()
        {
            // Goes through the language manager instance, not pobjSys, so it does not depend on
            // InitLib.
            return CLangMgr_GetInstance()->CLangMgr_GetSupportLangCount();
        }
        /// <summary>
        /// When bGet is false the index is set and saved through CLangMgr_SaveCurLang first; either way the current
        /// index is returned.
        /// </summary>
        public unsafe int ConfigCurLangIndex([MarshalAs(UnmanagedType.U1)] bool bGet, int nCurIdx)
        {
            CLangMgr* langMgr = CLangMgr_GetInstance();
            if (!bGet)
            {
                langMgr->CLangMgr_LoadLangInfo(nCurIdx);
                _ = langMgr->CLangMgr_SaveCurLang();
            }
            return langMgr->CLangMgr_GetCurLangIndex();
        }
        public string GetCurLangTextByFunID(int nFunID)
        {
            return GetCurLangString(GetLangTextByFunID(nFunID));
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool HaveSlider()
        {
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan != null)
            {
                CDevice* device = sysDevMan->CSysDevMan_GetCurDevice();
                if (device != null)
                {
                    return *(byte*)((nint)device + 66) != 0;
                }
            }
            return false;
        }
        public int GetPenEraserModeCount()
        {
            // A fixed enum count, independent of the device.
            return (int)PenEraserMode.PEN_ERASER_MODE_COUNT;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CanSupportTabletFeature()
        {
            // Goes through CSysDevMan_GetInstance rather than the stored pobjSys, and returns
            // whatever RestoreRemap reports.
            return CSysDevMan_GetInstance()->RestoreRemap();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ConfigTabletPC([MarshalAs(UnmanagedType.U1)] bool bGet, [MarshalAs(UnmanagedType.U1)] bool bOn)
        {
            // Also uses the manager instance directly. bGet and bOn are passed unchanged to
            // AutoScroll, and its result is returned.
            return CSysDevMan_GetInstance()->AutoScroll(bGet, bOn);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetVKeyMgrObj(CVKeyMgrObj objInfo)
        {
            // A null target returns false. Otherwise the manager's virtual key manager pointer is
            // stored on it and true is returned.
            if (objInfo == null)
            {
                return false;
            }
            objInfo.m_pobjVKMan = pobjSys->GetVKeyMan();
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ReloadDriverData()
        {
            // The result of rebuilding the cursor action list is discarded, so this always returns
            // true.
            _ = pobjSys->UpdateCursorActList();
            return true;
        }
        public unsafe int GetDeviceStatusEx()
        {
            // Needs a held library pointer, meaning IsLibInitiated returns 0.
            return m_pobjLib->CWinTabLibMan_GetLibInfo()->CLibInfo_TabletGetStatus();
        }
        public void SetCalibData(CCalibData objItem)
        {
            // Forwards straight to SetCalibDataNew.
            SetCalibDataNew(objItem);
        }
        public string GetUserProfileDirByDevModelType(int nDevModelType)
        {
            // Returns an empty string for every model type.
            return "";
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsValidFirmType(int nType)
        {
            // The unsigned cast rejects negative values. For example, -1 becomes 4294967295, which
            // exceeds the limit, so only 0 up to the enum's value pass.
            return (uint)nType <= (uint)WIN8THW_FIRM_TYPE.WIN8TSW_FIRM_TYPE_KB_MOUSE_AND_SERIAL;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsDialSupportedOnOS()
        {
            // Returns the result of IsDialApiAvailable, whether or not a device is open.
            return IsDialApiAvailable();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsProDevice()
        {
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan != null)
            {
                CDevice* device = sysDevMan->CSysDevMan_GetCurDevice();
                if (device != null)
                {
                    // Without a manager or current device this returns false rather than asking
                    // the device.
                    return device->CDevice_IsProDevice();
                }
            }
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool WriteBezierInfoToReg(uint dwVal)
        {
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan != null)
            {
                CDevice* device = sysDevMan->CSysDevMan_GetCurDevice();
                if (device != null)
                {
                    // The value is written as property 23 with a true flag and the result ignored.
                    // A true return only means a current device existed.
                    _ = device->CDevice_SetProp(23, dwVal, true);
                    return true;
                }
            }
            return false;
        }
        public unsafe int GetPressureInfo()
        {
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan != null)
            {
                CDevice* device = sysDevMan->CSysDevMan_GetCurDevice();
                if (device != null)
                {
                    // The native result is cast to int. Without a manager or device the method
                    // returns 0.
                    return (int)device->CDevice_GetPressureInfo();
                }
            }

            return 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ReloadData()
        {
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan != null)
            {
                CDevice* device = sysDevMan->CSysDevMan_GetCurDevice();
                if (device != null)
                {
                    // The device manager from CSysDevMan_GetInstance is refreshed before the current device reloads
                    // its data.
                    _ = CSysDevMan_GetInstance()->CSysDevMan_LoadEnabledPrimary();
                    _ = device->CDevice_Refresh();
                    return true;
                }
            }
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsDeviceConnected()
        {
            CSysDevMan* sysDevMan = pobjSys;
            // Unlike HaveDevice, this also needs a non-null current device.
            return sysDevMan != null && sysDevMan->CSysDevMan_GetCurDevice() != null;
        }
        public unsafe void UpdateHardwareInfo()
        {
            CDevice* device;
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan != null)
            {
                device = sysDevMan->CSysDevMan_GetCurDevice();
                if (device != null)
                {
                    // Does nothing when there is no manager or current device. The device's result
                    // is discarded.
                    _ = device->CDevice_UpdateHardwareInfo();
                }
            }
        }
        public unsafe int GetMappingInfoFlag()
        {
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan != null)
            {
                CDevice* device = sysDevMan->CSysDevMan_GetCurDevice();
                if (device != null)
                {
                    // Reads property 30 of the device data and returns the int at offset 16. A
                    // missing property and a missing device both return 0.
                    CDevPropInfo* propInfo = device->CDevice_GetDevDataObj()->CDevDataObj_GetAt(30);
                    if (propInfo == null)
                    {
                        return 0;
                    }
                    return *(int*)((nint)propInfo + 16);
                }
            }

            return 0;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetMappingInfoByType(int nType, CMappingInfo objTarget)
        {
            CSysDevMan* sysDevMan = pobjSys;
            if (sysDevMan == null)
            {
                return false;
            }
            CDevice* device = sysDevMan->CSysDevMan_GetCurDevice();
            if (device == null)
            {
                return false;
            }
            int firstIndex = (int)CMAPPING_INFO_INDEX.CMAPPING_INFO_INDEX_MAPPING_RATIO_LEFT;
            int lastIndex = (int)CMAPPING_INFO_INDEX.CMAPPING_INFO_INDEX_MAPPING_RATIO_TOP;
            // nType 1 selects the extended ratio range. Every other value, including 2, uses the
            // default range, and only nType 0 also reads the monitor type below.
            if (nType == 1)
            {
                firstIndex = (int)CMAPPING_INFO_INDEX.CMAPPING_INFO_INDEX_MAPPING_RATIO_EX_LEFT;
                lastIndex = (int)CMAPPING_INFO_INDEX.CMAPPING_INFO_INDEX_MAPPING_RATIO_EX_TOP;
            }
            // edge starts at 0 and rises with each property, so the first property in the range
            // becomes EdgeRatioMapping 0, the next 1, and so on.
            int edge = 0;
            for (int propIndex = firstIndex; propIndex <= lastIndex; propIndex++)
            {
                CDevPropInfo* propInfo = device->CDevice_GetDevDataObj()->CDevDataObj_GetAt(propIndex);
                // The stored int is read as unsigned and divided by 1000. For example, 1500 gives
                // 1.5, while a stored -1 becomes 4294967295 and gives about 4294967.3.
                float ratio = (float)((float)(uint)*(int*)((nint)propInfo + 16) / 1000d);
                objTarget.ConfigEdgeRatio(false, (EdgeRatioMapping)edge, ratio);
                edge++;
            }
            if (nType == 0)
            {
                CDevPropInfo* monitorType = device->CDevice_GetDevDataObj()->CDevDataObj_GetAt((int)CMAPPING_INFO_INDEX.CMAPPING_INFO_INDEX_MAPPING_MONITOR_TYPE_EX);
                objTarget.m_nMapMonitorTypeEx = *(int*)((nint)monitorType + 16);
            }
            return true;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetMappingInfo(CMappingInfo objScreen, CMappingInfo objDev)
        {
            // Returns true without reading or changing either object.
            return true;
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Disposing and finalizing both release only when a pointer is held, so a library that
            // this object did not start, or already released, is left alone.
            ReleaseLoadedLibrary();
        }
        public void Dispose()
        {
            // Because ReleaseLoadedLibrary clears the pointer, calling Dispose again does not
            // release the library a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
