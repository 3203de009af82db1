/*
 * Access to the DMS archive for the document tray: log in, read the archive client's cached
 * configuration, file a document with its index values, copy or link an archived document to other
 * index values, look up archive numbers and run the archive's selection dialogs.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.Data.Saperion
{
    public interface ISaperionAccessController
    {
        bool IsUserLogged { get; }

        int CurrentUserID { get; }

        bool Initialize();

        void UserLogin();

        string GetCurrentUserLangname();

        string ReadCachedString(string section, string key, string defaultValue = "");

        bool AddNewDocument(string documentType, string documentName, List<string> files, Dictionary<string, string> properties);

        bool CopyDocumentBo(string documentGuid, string documentType, Dictionary<string, string> properties);

        bool CreateDocumentLinkBo(string documentGuid, string documentType, Dictionary<string, string> properties);

        string GetDocNrByUniqueDocId(string documentGuid, string database);

        string RunBoAktenzeichenAuswahl(string selectedId);

        string RunBoBeschreibungAuswahl(string selectedTopicRule, string area, string folder, string register);

        void RunBoAblageRahmenInfo();

        string RunBoPersonAuswahl(string selectedId);

        string RunBoPersonAuswahlMulti(string selectedIds);

        string RunBoLehrgangAuswahl(string selectedId);

        string RunBoLehrgangAuswahlMulti(string selectedIds);

        string RunBoEreignisAuswahl(string selectedId);
    }
}
