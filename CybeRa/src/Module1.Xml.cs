// The general XML manager (singleton list of XML managers) and the XML managers it owns.
internal unsafe partial class Module1 {
    /// <summary>
    /// The shared general XML manager, created by CGeneralXmlMgr_GetInstance.
    /// </summary>
    internal static CGeneralXmlMgr* gobjGeneralXmlMgr;

    /// <summary>
    /// An empty list of managers (block size 10) at offset 0 and no current manager at offset 28.
    /// </summary>
    internal static CGeneralXmlMgr* CGeneralXmlMgr_Construct(CGeneralXmlMgr* b)
    {
        ConstructPtrList((CPtrList*)b);
        *(CXmlMgr**)((byte*)b + 28) = null;
        return b;
    }

    internal static CGeneralXmlMgr* GetGeneralXmlMgr() => CGeneralXmlMgr_GetInstance();

    internal static CXmlMgr* GetXmlMgrAt(CGeneralXmlMgr* b, int nIdx) => CGeneralXmlMgr_GetXmlMgr(b, nIdx);

    internal static CXmlMgr* GetCurXmlMgr(CGeneralXmlMgr* b) => CGeneralXmlMgr_GetCurMgr(b);

    internal static bool SetCurXmlMgr(CGeneralXmlMgr* b, int nType) => CGeneralXmlMgr_SetCurMgr(b, nType);

    /// <summary>
    /// CXmlMgr destructor. No code of this library loads a document into a manager (nothing adds one
    /// to the general manager's list), so a manager holds nothing to drop.
    /// </summary>
    internal static void CXmlMgr_Destroy(CXmlMgr* b)
    {
    }

    /// <summary>
    /// Reads the manager's XML file again; as above, no manager holds a document to reload.
    /// </summary>
    internal static void CXmlMgr_ReloadXml(CXmlMgr* b)
    {
    }
}
