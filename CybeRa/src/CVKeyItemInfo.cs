/*
 * Plain record for one virtual key: name, value, alias and two flags, filled in by CVKeyMgrObj.
 */
using System.Runtime;
using System.Runtime.CompilerServices;

public class CVKeyItemInfo
{
	public string m_strName;

	public int m_wVal;

	public string m_strAlias;

	public bool m_bCtrlKey;

	public bool m_bUserDef;
}
