/*
 * Declares the document-archive operations that a case folder calls, most of them keyed by a
 * document URL string, together with enums for display mode, AfterSave result codes and document
 * status codes.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using PeldeRel.Custom.Vorgangsmappe.TreeLib;

namespace PeldeRel.Custom.SapLib
{
    /// <summary>
    /// A fixed GUID gives the interface a stable identity when it is exposed through COM interop.
    /// </summary>
    [Guid("BC6F2494-EA8A-46bd-9248-A8AACF44E097")]

    public interface ISapApi
    {
        string GetFile(string strDocsUrl, bool withNotice);
        string GetNodeDescription(string strDocsUrl);
        string SelectDoc();
        string GetDokuNr(string docsUrl);
        string GetDocsUrl(string uniqueDocId);
        string[] GetDocUrlsFromFiles(string[] strFiles);
        Hashtable GetIndexData(string strDocsUrl);
        void BeforeOpen(PeldeRel.Custom.Vorgangsmappe.BinderDocument binderDocument);
        int AfterSave(PeldeRel.Custom.Vorgangsmappe.BinderDocument binderDocument, bool bSaveAs);
        void Edit(string strDocsUrl);
        string ShowNotice(string strDocsUrl);
        bool CheckOut(string strDocsUrl);
        void Print(string strDocsUrl, int elem, string options);
        void Options();
        void Structure(string strDocsUrl);
        int GetDocStatus(string strDocsUrl);
    }

    /// <summary>
    /// Anzeige-Art.
    /// </summary>
    public enum ShowType
    {
        SW_HIDE,
        SW_SHOW
    }

    /// <summary>
    /// Rückgabe-Werte des AfterSave-Handlers.
    /// </summary>
    public enum AfterSaveResult
    {
        /// <summary>
        /// Apart from OK = 0, every code is a distinct power of two, from 2 up to 32.
        /// </summary>
        OK					= 0,
        UserCancelOperation	= 2,
        NoAclRights			= 4,
        Locked				= 8,
        IncorrectContent	= 16,
        Failure				= 32
    } ;

    /// <summary>
    /// Dokument-Status.
    /// </summary>
    public enum DocumentStatus
    {
        /// <summary>
        /// The codes other than Accessible are distinct powers of two: 2, 4 and 32.
        /// </summary>
        Accessible			= 0,
        LinkDocument		= 2, 
        CheckedOut			= 4,
        InAccessible		= 32
    }
}
