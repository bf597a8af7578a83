using System;
using System.Collections.Generic;
using System.Xml;

// The general XML manager (singleton list of XML managers) and the XML managers it owns.
internal unsafe partial class Module1 {
    /// <summary>
    /// The shared general XML manager, created by CGeneralXmlMgr_GetInstance.
    /// </summary>
    internal static CGeneralXmlMgr* gobjGeneralXmlMgr;

    /// <summary>
    /// The document each XML manager has loaded, by manager address: the native block has no room
    /// for a managed reference. The document keeps the address of its file (BaseURI).
    /// </summary>
    private static readonly Dictionary<IntPtr, XmlDocument> s_xmlMgrDocs = new Dictionary<IntPtr, XmlDocument>();

    /// <summary>
    /// An empty list of managers (block size 10) at offset 0 and no current manager at offset 28.
    /// </summary>
    internal static CGeneralXmlMgr* CGeneralXmlMgr_Construct(CGeneralXmlMgr* b)
    {
        ConstructPtrList((CPtrList*)b);
        *(CXmlMgr**)((byte*)b + 28) = null;
        return b;
    }

    internal static CGeneralXmlMgr* qay() => CGeneralXmlMgr_GetInstance();

    internal static CXmlMgr* qbc(CGeneralXmlMgr* b, int nIdx) => CGeneralXmlMgr_GetXmlMgr(b, nIdx);

    internal static CXmlMgr* qbg(CGeneralXmlMgr* b) => CGeneralXmlMgr_GetCurMgr(b);

    internal static bool qbi(CGeneralXmlMgr* b, int nType) => CGeneralXmlMgr_SetCurMgr(b, nType);

    /// <summary>
    /// CXmlMgr destructor: drops the document the manager holds.
    /// </summary>
    internal static void CXmlMgr_Destroy(CXmlMgr* b)
    {
        s_xmlMgrDocs.Remove((IntPtr)b);
    }

    /// <summary>
    /// Reads the manager's XML file again and replaces the document it holds. A manager without a
    /// loaded document (or a null one, which ReloadAll may pass) has nothing to reload.
    /// </summary>
    internal static void CXmlMgr_ReloadXml(CXmlMgr* b)
    {
        XmlDocument doc;
        if (b == null || !s_xmlMgrDocs.TryGetValue((IntPtr)b, out doc))
        {
            return;
        }

        XmlDocument reloaded = new XmlDocument();
        reloaded.Load(doc.BaseURI);
        s_xmlMgrDocs[(IntPtr)b] = reloaded;
    }
}
