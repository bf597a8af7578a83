namespace CybeRa
{
    public partial class PrilaFenEx
    {
        /// <summary>
        /// Text key of function nFunID in the language data (for example IDS_FUN_UNDO); "" for a function it does
        /// not list.
        /// </summary>
        private string GetLangTextByFunID(int nFunID)
        {
            return Module1.GetFunTextKey(nFunID);
        }
        /// <summary>
        /// Text of strKey in the current language of the shared language manager; the key itself when the data
        /// lacks it.
        /// </summary>
        private unsafe string GetCurLangString(string strKey)
        {
            return Module1.GetLangText(CLangMgr_GetInstance(), strKey);
        }
    }
}
