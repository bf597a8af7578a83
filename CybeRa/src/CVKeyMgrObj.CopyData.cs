public partial class CVKeyMgrObj
{
	/// <summary>
	/// Copies the native item's name, value, alias and flags into info.
	/// </summary>
	private unsafe void CopyData(CVKeyItem* item, CVKeyItemInfo info)
	{
		info.m_strName = Module1.CVKeyItem_Text(item, 8, true, null);
		info.m_wVal = Module1.CVKeyItem_Value(item, true, 0);
		info.m_strAlias = Module1.CVKeyItem_Text(item, 20, true, null);
		info.m_bCtrlKey = Module1.CVKeyItem_CtrlKey(item, true, 0) != 0;
		info.m_bUserDef = Module1.CVKeyItem_UserDef(item, true, 0) != 0;
	}
}
