using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using PeldeRel.Custom.Vorgangsmappe;
using TORDEREL.DMS.Saperion;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Torderel.PeldeRel.Shared.Interfaces;
using PeldeRel.Custom.Vorgangsmappe.TreeLib;
using SapLib;
using IApplication=TORDEREL.DMS.Saperion.IApplication;
using Messages = PeldeRel.Custom.SapLib.Messages;


namespace PeldeRel.Custom.SapLib
{    
    /// <summary>
    /// A SapApi, klasse die die interne PeldeRel-Archivierung der Vorgangsmappe erledigt bzw. bereitstellt
    /// </summary>
    [Guid("91997941-CA09-41d8-9FC2-2A375DECBC39")]
    [ProgId("SapLib.SapApi")]
    [ClassInterface(ClassInterfaceType.None)]
    public class SapApi : ISapApi
    {
        #region Felder

        private const int SW_HIDE = 0;
        /// <summary>
        /// Show command passed to ShowWindow in SelectDoc, so the DMS window is visible while the
        /// user searches.
        /// </summary>
        private const int SW_SHOW = 5;
        /// <summary>
        /// Value of SHOW_BEMERKUNG that marks a document as carrying a note; ShowNotice and
        /// IsDmsNoticePresent compare against it exactly, so case matters.
        /// </summary>
        private const string SAP_TRUE = "Ja";
        private const string SAP_FALSE = "Nein";
        /// <summary>
        /// Key under which GetIndexData always stores the document status. It holds null when the
        /// status is OK, so the key is present whenever a lookup reached the cursor stage.
        /// </summary>
        private const string StatusField = "Status";
        /// <summary>
        /// Backing field for SapApp. It is filled on first access and then reused for the lifetime
        /// of this instance.
        /// </summary>
        private IApplication sapApp;

        /// <summary>
        /// Index tables (names starting with "I_") found on the first GetDocsUrl call. They are
        /// cached for the lifetime of the instance and never reloaded.
        /// </summary>
        private string[] dbIndexTables;
        /// <summary>
        /// Search order for GetDocsUrl: the same tables as dbIndexTables, with the table of the
        /// latest hit moved to the front.
        /// </summary>
        private List<string> dbTables;

        #endregion

        #region Methoden

        /// <summary>
        /// COM activation through the ProgId needs a public parameterless constructor; all state is
        /// fetched lazily from DMS.Application.
        /// </summary>
        public SapApi()
        {
        }

        /// <summary>
        /// Returns false only when no application object exists or an exception escapes. Otherwise
        /// it returns true after at most one login attempt, without checking the user name a second
        /// time.
        /// </summary>
        public bool Login()
        {
            try
            {
                IApplication sapApplication = DMS.Application;
                // Without an application object no later call could work, so the failure is
                // reported without logging.
                if (sapApplication == null)
                {
                    return false;
                }
                // An empty user name means no session exists yet; an existing session is kept as
                // it is.
                if (sapApplication.UserName == "")
                {
                    try
                    {
                        // Tries a login without user name and password first. Any exception from
                        // it falls through to the interactive login dialog.
                        sapApplication.Login(string.Empty, string.Empty, 3, false, string.Empty);
                    }
                    catch
                    {
                        sapApplication.ShowLogin();
                    }                                                                
                }
                return true;
            }
            catch (Exception ex)
            {
                // The exception is passed as a format argument and fills the placeholder in the
                // message text.
                WriteLogFile("Eine Anmeldung am DMS Server war nicht möglich, Details: {0}", ex);
                return false;
            }            
        }

        /// <summary>
        /// Copies every file of the matching document into a new temporary folder and returns that
        /// folder followed by "\*.*". An empty id or unknown table still creates the folder and
        /// returns the pattern for an empty folder. Null is returned only when the temp path is
        /// empty.
        /// </summary>
        public string GetFile(string strDocsUrl, bool withNotice)
        {
            string id = GetID(strDocsUrl);
            string table = GetTableName(strDocsUrl);
            DirectoryInfo tempDir = null;

            string tempPath = Path.GetTempPath();
            if (tempPath != string.Empty)
            {
                // The timestamp goes down to milliseconds, so repeated calls each get their own
                // folder under Vorgangsmappe\Viewer below the user's temp path.
                tempDir = Directory.CreateDirectory(Path.Combine(tempPath, "Vorgangsmappe", "Viewer", DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss_fff")));
                // TableExists compares against the DMS database list exactly, so a table name from
                // a URL with different casing is not found and nothing is copied.
                if (id != string.Empty && TableExists(table))
                {
                    IApplication sapApplication = DMS.Application;
                    // EscapeSqlValue doubles single quotes, so an id such as it's becomes it''s
                    // inside the quoted literal.
                    string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
                    ICursor cursor = sapApplication.SelectSQL(table, selection);
                    if (cursor != null && cursor.First())
                    {
                        IDocument doc = cursor.Document;
                        doc.Load();
                        // SaveDocument raises the counter before each element, so the first file
                        // is named 1001_name, the next 1002_name, and so on. This keeps the files
                        // in element order when the folder is listed by name.
                        var offset = 1000;
                        SaveDocument(doc, tempDir.FullName, ref offset, withNotice);
                    }
                }
            }
            return tempDir != null ? Path.Combine(tempDir.FullName, "*.*") : null;
        }

        /// <summary>
        /// Walks the elements of doc from 1 to NumElems and writes each image, vector or index
        /// element as offset_filename into destination. Linked sub-documents are handled by
        /// recursion with the same ref counter, so numbers stay unique across the whole tree. Any
        /// exception ends the walk and is only logged, so files written before the failure remain
        /// in the folder.
        /// </summary>
        private void SaveDocument(IDocument doc, string destination, ref int offset, bool withNotice)
        {
            // Notizen werden hier nicht gespeichert

            try
            {
                for (int i = 1; i <= doc.NumElems; i++)
                {
                    // The counter also advances for skipped note elements and unknown types, so
                    // gaps in the numbering are expected.
                    offset++;
                    IDocument subdoc = doc.SubDocument(i);
                    switch (subdoc.DocType)
                    {
                        case 0: // DT_Image
                        case 1: // DT_Vector
                        case 2: // DT_Index
                            string fileName = subdoc.FileName;
                            // Elements without a file name get a fixed TIFF name; the offset
                            // prefix keeps several such files from overwriting each other.
                            if (fileName == "")
                            {
                                fileName = "Scan.tif";
                            }
                            // SaveAs is called on the parent with element index i, not on subdoc;
                            // withNotice is passed straight through to the DMS.
                            doc.SaveAs(i, Path.Combine(destination, offset.ToString() + "_" + fileName), 1, withNotice); // PageSelect = 1 -> All
                            break;
                        case 3: // DT_Lnk
                            // The shared ref offset continues numbering inside the linked
                            // document; for example, 1003 for the link leads to 1004 for its first
                            // element.
                            SaveDocument(subdoc, destination, ref offset, withNotice);
                            break;
                        case 14: // Notiz
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                WriteLogFile("Exception in SaveDocument aufgetreten; Details: {0}", ex);
            }            
        }

        /// <summary>
        /// Asks the user for a table, opens the DMS search mask for it and returns one URL or
        /// several URLs joined by ";". An empty string means the dialog was cancelled, the table is
        /// unknown, or no search results were stored.
        /// </summary>
        public string SelectDoc()
        {
            string result = string.Empty;
            var frmTables = new FrmTables();
            // DialogType.Einfuegen selects the insert variant of the table dialog; on any other
            // result the method returns the empty string.
            if (frmTables.ShowDlg(DialogType.Einfuegen) == DialogResult.OK)
            {
                string table = frmTables.GetTableName();
                if (TableExists(table))
                {
                    string mask = SettingsSapLib.GetMask(table, MaskType.Suche);
                    IApplication sapApplication = DMS.Application;
                    // The ShowApplyButton global exists only during the search; it is deleted
                    // again after both result branches.
                    sapApplication.CreateGlobal("ShowApplyButton");
                    sapApplication.SetGlobal("ShowApplyButton", "1");
                    sapApplication.ShowWindow(SW_SHOW);
                    string recResult = sapApplication.SelectDoc(table, mask);
                    // A reply that starts with "1" and is longer than two characters carries a
                    // record id after its first two characters; for example, a five-character
                    // reply gives a three-character record id.
                    if (recResult.StartsWith("1") && recResult.Length > 2)
                    {
                        //holt das Dokument SYS_RECID
                        string recId = recResult.Substring(2);
                        // The record id is loaded into a fresh document object, because the search
                        // reply gives no cursor.
                        IDocument document = sapApplication.CreateDoc();
                        document.Load(recId);
                        string strDocId = document.GetProperty("UNIQUE_DOK_ID");
                        if (strDocId == string.Empty)
                        {
                            // Documents without UNIQUE_DOK_ID get one on the spot; this stores a
                            // new revision before the URL is returned.
                            strDocId = SetNewUniqueDokID(document);
                        }
                        result = "PELDEREL://" + table +  "/" + strDocId;
                    }
                    else
                    {
                        // Suchselektion auslesen
                        string selection = String.Format(
                            "SELECT [*] FROM {0} " +
                            "WHERE ANMELDENAME='{1}' AND MASKEN_NAME='{2}' AND KONTEXT_TABELLE='{3}' AND SYSINDEXSTATE <= 65000",
                            "N_SUCHE_VM" + sapApplication.GetGlobal("SaperionMandantID"),
                            EscapeSqlValue(sapApplication.UserName), EscapeSqlValue(mask), EscapeSqlValue(table));
                        // For a multi-hit search the DMS stores each hit as a row for the current
                        // user, mask and table; these rows are read back here in cursor order.
                        ICursor suchergebnisse = sapApplication.SelectSQL("N_SUCHE_VM" + sapApplication.GetGlobal("SaperionMandantID"), selection);
                        if (suchergebnisse != null && suchergebnisse.Count > 0)
                        {
                            suchergebnisse.First();
                            do
                            {
                                // SUCH_SELEKTION holds the handle that is loaded as the hit
                                // document, and KONTEXT_TABELLE becomes the table part of its URL.
                                string suchselektion = suchergebnisse.Document.GetProperty("SUCH_SELEKTION");
                                string kontextTabelle = suchergebnisse.Document.GetProperty("KONTEXT_TABELLE");
                                IDocument document = sapApplication.CreateDoc();
                                document.Load(suchselektion);
                                
                                // The separator is added before every URL except the first, so the
                                // result never begins or ends with ";".
                                if (result != string.Empty)
                                {
                                    result += ";";
                                }
                                string strDocId = document.GetProperty("UNIQUE_DOK_ID");
                                if (strDocId == string.Empty)
                                {
                                    strDocId = SetNewUniqueDokID(document);
                                }
                                result += "PELDEREL://" + kontextTabelle + "/" + strDocId;
                            } while (suchergebnisse.Next());
                        }
                    }
                    // Runs only for a known table, after either branch, so the flag never stays
                    // set after a search that returned normally.
                    sapApplication.DeleteGlobal("ShowApplyButton");
                }
            }
            return result;
        }

        // Sicherstellen das UNIQUE_DOK_ID gesetzt ist 
        private string SetNewUniqueDokID(IDocument document)
        {
            // Creates an upper-case GUID in D format (8-4-4-4-12 hex digits with hyphens), stores
            // it as UNIQUE_DOK_ID together with a revision comment, and returns it. The document
            // must be loaded, because the version is read from its properties.
            string result = string.Empty;
            result = Guid.NewGuid().ToString("D").ToUpper();                       

            // Erzeuge neue Revision für die Revisionsliste
            const string comment = "Vorgangsmappe hat UNIQUE_DOK_ID eingetragen";
            // An empty version means the revision properties do not exist yet, so they are added
            // with version 1; otherwise the number goes up by one, for example from 4 to 5.
            string strVersion = document.GetProperty("SvRevVersion"); // Hole die Versionsnummer
            if (strVersion == String.Empty)
            {
                document.AddProperty("svRevVersion", true, "1");
                document.AddProperty("svRevComment", true, comment);
            }
            else
            {
                // int.Parse throws on a non-numeric version; the exception reaches the caller,
                // since this method catches nothing.
                int version = int.Parse(strVersion) + 1;
                document.SetProperty("svRevVersion", version.ToString(CultureInfo.InvariantCulture));
                document.SetProperty("svRevComment", comment);
            }

            // The id is set after the revision properties, so all three changes go into the same
            // saved revision.
            document.SetProperty("UNIQUE_DOK_ID", result);

            // The lock is held only around SaveChanges and released straight after, so the
            // document does not stay locked.
            document.Lock();

            // Das true erzwingt eine neue Revision....Das false spart eine Revision
            document.SaveChanges(true);
            document.Unlock();

            return result;
        }

        /// <summary>
        /// Returns the value of the table's configured description field, or an empty string. A
        /// description is read only when the selection finds exactly one row; zero or several
        /// matches give the empty string.
        /// </summary>
        public string GetNodeDescription(string strDocsUrl)
        {
            string description = string.Empty;
            string id = GetID(strDocsUrl);
            string strTable = GetTableName(strDocsUrl);
            if (strTable != string.Empty && id != string.Empty)
            {
                IApplication sapApplication = DMS.Application;
                string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
                ICursor cursor = sapApplication.SelectSQL(strTable, selection);
                if (cursor != null && cursor.Count == 1)
                {
                    IDocument document = cursor.Document;
                    document.Load();
                    // The description field name comes from the settings per table and can differ
                    // from table to table.
                    string strDescriptionField = SettingsSapLib.GetDescriptionField(strTable);
                    description = document.GetProperty(strDescriptionField);
                }
            }
            return description;
        }

        /// <summary>
        /// Ermittelt die ID in der übergebenen URL.
        /// </summary>
        /// <param name="strDocsUrl">Die URL.</param>
        /// <returns>ID</returns>
        private static string GetID(string strDocsUrl)
        {
            string id = string.Empty;
            if (strDocsUrl != null)
            {
                int startIndex = strDocsUrl.IndexOf("//");
                int endIndex = strDocsUrl.LastIndexOf("/");
                if (endIndex > startIndex && startIndex > 0)
                {
                    id = strDocsUrl.Substring(endIndex + 1);
                }
            }            
            return id;
        }

        /// <summary>
        /// Ermittelt den Tabellennamen in der übergebenen URL.
        /// </summary>
        /// <param name="strDocsUrl">Die URL.</param>
        /// <returns>Tabellennamen.</returns>
        private static string GetTableName(string strDocsUrl)
        {
            string table = string.Empty;
            if (strDocsUrl != null)
            {
                int startIndex = strDocsUrl.IndexOf("//");
                int endIndex = strDocsUrl.LastIndexOf("/");
                if (endIndex > startIndex && startIndex > 0)
                {
                    // With the same example, the table is Substring(4, 10 - 2 - 2), which gives
                    // "I_AKTE": everything between "//" and the last "/".
                    table = strDocsUrl.Substring(startIndex + 2, endIndex - startIndex - 2);
                }
            }
            return table;
        }

        // Verdoppelt Hochkommata, damit Werte sicher in SQL-Selektionen eingesetzt werden können
        private static string EscapeSqlValue(string value)
        {
            // Only single quotes are doubled; null passes through unchanged, and an empty string
            // stays empty.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Ermittelt alle verfügbaren Datenbank-Tabellen.
        /// </summary>
        /// <returns>Die Tabellen.</returns>
        private static string[] GetDatabases()
        {
            // The database list is read from the DMS on every call and split at ";", so each
            // TableExists check costs one DMS round trip.
            return DMS.Application.Databases.Split(';');
        }

        /// <summary>
        /// Ermittelt alle verfügbaren Datenbank-Index-Tabellen.
        /// </summary>
        /// <returns>Die Tabellen.</returns>
        private static string[] GetIndexTablesOfDatabase()
        {
            // The "I_" prefix is matched case-sensitively; these are the tables GetDocsUrl
            // searches.
            return GetDatabases().Where(db => db.StartsWith("I_")).ToArray();
        }
  
        /// <summary>
        /// Prüft, ob eine Tabelle in den Datenbanken existiert.
        /// </summary>
        /// <param name="strTable">Die Tabelle.</param>
        /// <returns>True, wenn Tabelle existiert</returns>
        public static bool TableExists(string strTable)
        {
            // Exact, case-sensitive comparison with each name in the list; the loop stops at the
            // first match.
            string[] databases = GetDatabases();
            bool tableExist = false;
            foreach (string database in databases)
            {
                if (database == strTable)
                {
                    tableExist = true;
                    break;
                }
            }
            return tableExist;
        }

        /// <summary>
        /// Maps configured field keys to property values of the document found by the URL, using
        /// the fieldMap entry for the table in Vorgangsmappe.xml from KonfigDB.DataPath. The result
        /// is empty for a bad URL, an unknown table, or a missing config or map. It holds only the
        /// status InAccessible when no row matches. Otherwise it holds every mapped key plus the
        /// status under the status key.
        /// </summary>
        public Hashtable GetIndexData(string strDocsUrl)
        {
            Hashtable dictIndex = new Hashtable();
            string id = GetID(strDocsUrl);
            string table = GetTableName(strDocsUrl);
            IApplication sapApplication = DMS.Application;
            // Without an id or a known table the Hashtable comes back empty, not even holding a
            // status.
            if (id != string.Empty && TableExists(table))
            {
                string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
                ICursor cursor = sapApplication.SelectSQL(table, selection);
                if (cursor.Count > 0 && cursor.First())
                {
                    IDocument document = cursor.Document;
                    XmlDocument xmlConfig = null;

                    try
                    {
                        xmlConfig = new XmlDocument();
                        // A config file that is missing or cannot be read is logged, and the
                        // method then returns the empty table.
                        xmlConfig.Load(Path.Combine(KonfigDB.DataPath, "Vorgangsmappe.xml"));
                    }
                    catch (Exception ex)
                    {
                        WriteLogFile("Exception in GetIndexData aufgetreten; Details: {0}", ex);
                    }

                    if (xmlConfig == null || xmlConfig.DocumentElement == null)
                    {
                        return dictIndex;
                    }
                    // Path: document[@type='bnd']/fieldMap/table[@name=...]/standard. Each child
                    // of standard carries a key attribute and the source property name as its
                    // text.
                    XmlNode nodeFieldMap = xmlConfig.DocumentElement.SelectSingleNode("document[@type='bnd']/fieldMap/table[@name='" + table + "']/standard");
                    if (nodeFieldMap == null || !nodeFieldMap.HasChildNodes)
                    {
                        return dictIndex;
                    }

                    // First pass reads the values the cursor row already has. Hashtable.Add throws
                    // on a key that appears twice in the map, so keys must be unique.
                    foreach (XmlNode node in nodeFieldMap.ChildNodes)
                    {
                        if (node.Attributes != null)
                        {
                            string key = node.Attributes["key"].InnerText;
                            string value = node.InnerText;
                            string propValue = document.GetProperty(value);
                            dictIndex.Add(key, propValue);
                        }
                    }

                    // Loading the full document makes properties available that the cursor row may
                    // lack.
                    document.Load();

                    // Second pass fills only keys that are still empty, so values from the first
                    // pass are never overwritten.
                    foreach (XmlNode node in nodeFieldMap.ChildNodes)
                    {
                        if (node.Attributes != null)
                        {
                            string key = node.Attributes["key"].InnerText;
                            string value = node.InnerText;
                            if (dictIndex[key].ToString() == String.Empty)
                            {
                                string propValue = document.GetProperty(value);
                                dictIndex[key] = propValue;
                            }
                        }
                    }

                    // Read the document status
                    DocumentStatus vfoStatus = GetDocStatus(document);
                    // Accessible is stored as null so that callers can read a non-null status as "needs
                    // attention".
                    if (vfoStatus != DocumentStatus.Accessible)
                    {
                        dictIndex.Add(StatusField, vfoStatus);
                    }
                    else
                    {
                        dictIndex.Add(StatusField, null);
                    }

                }
                else
                {
                    // A known table with no matching row is reported as inaccessible, with no
                    // field values.
                    dictIndex.Add(StatusField, DocumentStatus.InAccessible);
                }
            }
            return dictIndex;
        }

        /// <summary>
        /// Clears DocsUrl and then, when the file sits in a folder below a CHECKOUT folder, sets it
        /// to the URL of the archived root document. Example:
        /// ...\CHECKOUT\&lt;handle&gt;\binder.bnd loads &lt;handle&gt;. Any exception is logged,
        /// and the document then stays unlinked or keeps the URL set so far.
        /// </summary>
        public void BeforeOpen(BinderDocument binderDocument)
        {
            try
            {
                // Cleared first, so files opened from anywhere else are treated as not yet
                // archived.
                binderDocument.DocsUrl = string.Empty;
                FileInfo file = new FileInfo(binderDocument.FileName);
                if (file.Directory != null)
                {
                    // The parent folder name is compared in upper case, so "Checkout" also
                    // matches.
                    if (file.Directory.Parent != null && file.Directory.Parent.Name.ToUpper() == "CHECKOUT")
                    {
                        // Update the file's LastWriteTime in order to prevent DMS from treating the file as newly created
                        try
                        {
                            // A failure here is only logged; linking continues.
                            File.SetLastWriteTime(binderDocument.FileName, DateTime.Now);
                        }
                        catch(Exception ex)
                        {
                            WriteLogFile("Setzen des Datei-Änderungsdatum fehlgeschlagen; Details:" + ex);                         
                        }
                        
                        // The name of the file's own folder is used as the document handle passed
                        // to Load.
                        string xHDoc = file.Directory.Name;
                        IDocument document = DMS.Application.CreateDoc();
                        document.Load(xHDoc);
                        // The handle may point to an element; loading CheckRootUID(0) switches to
                        // the root document, whose Dbname and UNIQUE_DOK_ID form the URL.
                        document.Load(document.CheckRootUID(0));
                        binderDocument.DocsUrl = "PELDEREL://" + document.Dbname +  "/" + document.GetProperty("UNIQUE_DOK_ID");

                        // The URL stays set even when the content check fails; only a message and
                        // a log entry follow.
                        if (CheckForIncorrectBndContent(document, binderDocument))
                        {
                            WriteLogFile("{0}\n\nDetails\n\tBinderDocument: {1}\n\tDocsUrl: {2}\n\txHDoc: {3}\n\tRootUID: {4}", Messages.GetContentFromId(6), binderDocument.FileName, binderDocument.DocsUrl, xHDoc, document.CheckRootUID(0));                                                        
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                WriteLogFile("Exception in BeforeOpen aufgetreten; Details: {0}", ex);
            }                        
        }
        
        // Ermittelt den zum Index zugehörige BND-Content
        private bool CheckForIncorrectBndContent(IDocument document, IBinderDocument binderDocument)
        {
            try
            {
                // Returns true when the first matching document's element 0 has an extension other
                // than .BND, and also on any exception, including when no row matches, so an
                // unclear state counts as incorrect. Several rows with the same id are only
                // logged, and the first one is checked.
                var uniqueDocId = document.GetProperty("UNIQUE_DOK_ID");            
                // This query includes SYSINDEXSTATE equal to 65000, unlike the lookups elsewhere,
                // which stop below it.
                ICursor cursor =
                    DMS.Application.SelectSQL(document.Dbname, string.Format("UNIQUE_DOK_ID = '{0}' AND SYSINDEXSTATE <= 65000", EscapeSqlValue(uniqueDocId)));

                if (cursor != null && cursor.Count > 0)
                {
                    if (cursor.Count > 1)
                    {
                        WriteLogFile("Information: Mehrere Dokumente mit gleicher UNIQUE_DOK_ID ({0}) gefunden", uniqueDocId);
                    }

                    IDocument content = cursor.Document;
                    content.Load();
                    // Only element 0 is checked; other elements are not looked at.
                    var subDocument = content.SubDocument(0);

                    var extension = Path.GetExtension(subDocument.FileName);
                    // The extension is compared in upper case, so ".bnd" passes; a file name with
                    // no extension gives an empty string, which does not equal ".BND" and counts
                    // as incorrect.
                    if (extension != null && extension.ToUpper() != ".BND")
                    {                                                
                        Messages.ShowErrorMessage(6);
                        WriteLogFile("{0}\n\nDetails:\tBinderDocument: {1}\n\tDocsUrl: {2}\n\tRootUID: {3}\n", Messages.GetContentFromId(6), binderDocument.FileName, binderDocument.DocsUrl, document.CheckRootUID(0));                        
                        return true;
                    }
                    return false;
                }

                // Raised so that the catch below logs it and returns true.
                throw new SapApiException("DMS konnte Dokument nicht finden oder enthält eine Leere Struktur, CursorObject-Problem");
            }
            catch (Exception e)
            {
                WriteLogFile("Exception in CheckCorrectBndContent aufgetreten; Details: {0}", e.ToString());
                // The exception is turned into text with ToString before it is logged.
                return true;
            }            
        }

        // Prüft, ob die UNIQUE_DOK_ID des Dokuments mehrfach vorhanden ist
        private bool CheckForMultipleUniqueDocIds(IDocument document)
        {            
            // True when two or more rows up to SYSINDEXSTATE 65000 share the document's
            // UNIQUE_DOK_ID; a null cursor gives false.
            var uniqueDocId = document.GetProperty("UNIQUE_DOK_ID");
            ICursor cursor = DMS.Application.SelectSQL(document.Dbname, string.Format("UNIQUE_DOK_ID = '{0}' AND SYSINDEXSTATE <= 65000", EscapeSqlValue(uniqueDocId)));            
                
            if (cursor != null && cursor.Count >= 2)
            {
                return true;
            }
            return false;                                                
        }

        /// <summary>
        ///  Prüft die Anwesenheit einer Notiz im übergebenen Dokument.
        /// </summary>
        /// <param name="strTable">Die Tabelle.</param>
        /// <param name="document">Das Dokument.</param>
        /// <returns>True, wenn vorhanden</returns>
        private bool IsDmsNoticePresent(string strTable, IDocument document)
        {
            // Three spellings count as present ("Ja", "1", "YES"), each compared case-sensitively;
            // the table argument does not affect the result.
            if (document.GetProperty("SHOW_BEMERKUNG") == SAP_TRUE || document.GetProperty("SHOW_BEMERKUNG") == "1" || document.GetProperty("SHOW_BEMERKUNG") == "YES")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns an AfterSaveResult cast to int. A binder without a URL is archived for the first
        /// time; Save As releases the old checkout and archives a new document; a plain save adds a
        /// revision to the linked document.
        /// </summary>
        public int AfterSave(BinderDocument binderDocument, bool bSaveAs)
        {
            if (string.IsNullOrEmpty(binderDocument.DocsUrl))
            {
                return (int)MakeInitialRevision(binderDocument);
            }            
            else                
            {
                if (bSaveAs)
                {                           
                    // The old document's checkout is released before the copy is archived, so the
                    // original stays in the archive unchanged.
                    Discard(binderDocument);
                    return (int)MakeInitialRevision(binderDocument);
                }
                return (int)MakeRevision(binderDocument);
            }
        }

        /// <summary>
        /// Lets the user pick a table, creates a document there from the binder file, and indexes
        /// it with the archiving mask. Cancelling either dialog returns UserCancelOperation. On
        /// success the document is left checked out for further editing.
        /// </summary>
        private AfterSaveResult MakeInitialRevision(BinderDocument binderDocument)
        {
            FrmTables frmTables = new FrmTables();
            if (frmTables.ShowDlg(DialogType.Archivierung) == DialogResult.OK)
            {
                string table = frmTables.GetTableName();

                IDocument document = DMS.Application.CreateDoc();
                // The table must be set before InsertFile and TryIndex, so that the document and
                // its mask belong to it.
                document.Dbname = table;
                document.InsertFile(binderDocument.FileName);
                string strDescriptionField = SettingsSapLib.GetDescriptionField(table);
                    
                if (strDescriptionField != string.Empty)
                {
                    // The description field is filled in advance with the name of the binder's
                    // root node, so the user sees it already set in the index mask.
                    document.SetProperty(strDescriptionField, binderDocument.BndTree._rootNode.Bezeichnung);
                }
                    
                string mask = SettingsSapLib.GetMask(table, MaskType.Archivierung);

                if (document.TryIndex(mask, true))
                {                    
                    // DocsUrl is set before the access check, so the binder stays linked even when
                    // NoAclRights is returned.
                    binderDocument.DocsUrl = "PELDEREL://" + document.Dbname +  "/" + document.GetProperty("UNIQUE_DOK_ID");
                    // The access check searches the archive again by the new URL, so it sees the
                    // rights as stored after indexing.
                    if (!IsUserAllowedToAccessDocument(binderDocument))
                    {
                        Messages.ShowInfoMessage(9, GetDokuNr(document));
                        return AfterSaveResult.NoAclRights;
                    }
                        
                    // A failed checkout reports Failure, although the document has already been
                    // archived.
                    if (!document.CheckOut(1))
                    {
                        return AfterSaveResult.Failure;
                    }
                    return AfterSaveResult.OK;
                }                
                return AfterSaveResult.UserCancelOperation;
            }            
            return AfterSaveResult.UserCancelOperation;
        }

        /// <summary>
        /// Adds a revision for a binder that is already archived. Checks run in this order: write
        /// access, checkout by another user, binder content, optional index mask. Then the content
        /// is replaced and write access is checked again. Any exception is logged and returns the
        /// starting value Failure; a cursor without a first row also ends in Failure.
        /// </summary>
        private AfterSaveResult MakeRevision(BinderDocument binderDocument)
        {
            AfterSaveResult afterSaveResult = AfterSaveResult.Failure;
            try
            {
                string table = GetTableName(binderDocument.DocsUrl);
                string id = GetID(binderDocument.DocsUrl);
                IApplication sapApplication = DMS.Application;
                string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
                ICursor cursor = sapApplication.SelectSQL(table, selection);
                // Raised so the catch logs it, and the method then returns Failure.
                if (cursor == null)
                {
                    throw new SapApiException("DMS konnte Dokument nicht finden oder enthält eine Leere Struktur, CursorObject-Problem");
                }
                // A document that cannot be seen in the selection is treated like a missing right,
                // with message 10.
                if (cursor.Count <= 0)
                {
                    Messages.ShowInfoMessage(10);
                    return AfterSaveResult.NoAclRights;
                }
                else
                {
                    if (cursor.First())
                    {
                        IDocument document = cursor.Document;
                        // Write access is checked before the lock test, so a user without rights
                        // gets the ACL message and the checkout is released.
                        if (IsUserNotAllowedToAccessDocument(document))
                        {
                            return DiscardRevisionCausedByAclViolation(document);
                        }

                        // A checkout held by another user returns Locked before anything is loaded
                        // or changed.
                        if (IsDocumentCheckedOutByOtherUser(document, sapApplication))
                        {
                            return AfterSaveResult.Locked;       
                        }
                        
                        // The full load is needed before the content check, which reads element 0.
                        document.Load();
                        if (CheckForIncorrectBndContent(document, binderDocument))
                        {
                            return AfterSaveResult.IncorrectContent;
                        }

                        // Überschreibe Daten, wenn die Index-Maske immer angezeigt werden soll
                        if (SettingsSapLib.ShowAlwaysIndexMask())
                        {
                            var mask = SettingsSapLib.GetMask(table, MaskType.Archivierung);
                            // Cancelling the index mask stops before any content is changed.
                            if (!document.EditIndex(mask))
                            {
                                return AfterSaveResult.UserCancelOperation;
                            }
                        }
                        // Only an OK result leads to the second access check; other results are
                        // returned as they are.
                        afterSaveResult = MakeRevisionOnCoreServer(binderDocument, document);
                        if (afterSaveResult == AfterSaveResult.OK)
                        {
                            // Check user ACLs again in case of changes for own document access
                            if (IsUserNotAllowedToAccessDocument(binderDocument))
                            {
                                // Rights may have changed through the index edit just saved, so
                                // losing them releases the checkout.
                                return DiscardRevisionCausedByAclViolation(document);
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
               // The exception is appended to the message text itself, not passed as a format
               // argument.
               WriteLogFile("Beim Erzeugen der Revision ist ein Fehler aufgetreten; Details: " + ex);
            }
            return afterSaveResult;
        }

        /// <summary>
        /// The order is needed: the revision comment and version go onto the document first, then
        /// the content is replaced, and only then are both saved in one new revision.
        /// </summary>
        private AfterSaveResult MakeRevisionOnCoreServer(BinderDocument binderDocument, IDocument document)
        {            
            SetRevisionComment(binderDocument, document);
            UpdateDocumentWithNewContent(binderDocument, document);            
            if(!SaveDocumentChangesAndCheckOutAgain(binderDocument, document))
                return AfterSaveResult.Failure;

            return AfterSaveResult.OK; 
        }

        /// <summary>
        /// Saves the revision while locked and then renews the checkout with Discard(1) and
        /// CheckOut(1). It returns false only when the content is still empty after the retries. A
        /// failed lock only shows message 5; the method still discards, checks out again and
        /// returns true.
        /// </summary>
        private bool SaveDocumentChangesAndCheckOutAgain(BinderDocument binderDocument, IDocument document)
        {
            if (document.Lock())
            {
                // Zero elements right after InsertFile is treated as a content problem worth
                // retrying, because saving would store an empty revision.
                if (document.NumElems == 0)
                {
                    // True from RetryDocumentLoad means still empty after every reload; message 8
                    // is shown, while the log uses the text of message 7.
                    if (RetryDocumentLoad(document))
                    {
                        Messages.ShowErrorMessage(8);
                        WriteLogFile("{0}\n\nDetails:\tBinderDocument: {1}\n\tDocsUrl: {2}\n\tRootUID: {3}\n", Messages.GetContentFromId(7), binderDocument.FileName, binderDocument.DocsUrl, document.CheckRootUID(0));
                        // The lock is released before returning, so a failed save never leaves the
                        // document locked.
                        document.Unlock();
                        return false;
                    }
                }
                document.SaveChanges(true); // Das true erzwingt eine neue Revision....Das false spart eine Revision
                document.Unlock();
            }
            else
            {
                // No revision is saved in this branch.
                Messages.ShowInfoMessage(5);
            }

            document.Discard(1);
            document.CheckOut(1);
            return true;
        }

        /// <summary>
        /// Reloads the document up to four times (i from 0 to 3), waiting one second after each
        /// empty load, so the longest wait is about four seconds. It returns true when it still has
        /// no elements and false as soon as one appears.
        /// </summary>
        private static bool RetryDocumentLoad(IDocument document)
        {
            const int maxTries = 3;                            
            bool result = true;

            for (int i = 0; i <= maxTries;i++)
            {
                document.Load();
                if (document.NumElems > 0)
                {
                    result = false;
                    break;
                }

                // Sleep blocks the calling thread, which is the UI thread when called from a save.
                System.Threading.Thread.Sleep(1000);
            }
            return result;
        }

        /// <summary>
        /// Deletes every page from 1 to NumElems and inserts the binder file in their place, so the
        /// new revision holds only the current file. The deletion is skipped for a document with no
        /// pages.
        /// </summary>
        private static void UpdateDocumentWithNewContent(BinderDocument binderDocument, IDocument document)
        {
            int numPages = document.NumElems;
            if (numPages > 0)
            {
                document.DeletePages(1, numPages);
            }                    
            document.InsertFile(binderDocument.FileName);
        }

        private static void SetRevisionComment(BinderDocument binderDocument, IDocument document)
        {            
            FileInfo file = new FileInfo(binderDocument.FileName);
            const string comment = "Datei geändert: ";  
            string strVersion = document.GetProperty("SvRevVersion"); // Hole die Versionsnummer
            // Same version rule as in SetNewUniqueDokID, but the comment names the changed file,
            // for example "Datei geändert: akte.bnd".
            if (strVersion == String.Empty)
            {
                document.AddProperty("svRevVersion", true, "1");
                document.AddProperty("svRevComment", true, comment + file.Name);
            }
            else
            {
                // int.Parse throws on a non-numeric version; MakeRevision catches this and returns
                // Failure.
                int version = int.Parse(strVersion) + 1;
                document.SetProperty("svRevVersion", version.ToString(CultureInfo.InvariantCulture));
                document.SetProperty("svRevComment", comment + file.Name);
            }
        }

        /// <summary>
        /// True when CheckedBy names someone other than the current user; the names are compared
        /// case-insensitively by full name. An empty CheckedBy means not checked out, and the
        /// result is false.
        /// </summary>
        private bool IsDocumentCheckedOutByOtherUser(IDocument document, IApplication application)
        {
            if (document.CheckedBy() != string.Empty && document.CheckedBy().ToLower() != application.CurrentUser.Fullname.ToLower())
            {
                // Message 4 gets the current user's full name as its argument.
                Messages.ShowInfoMessage(4, application.CurrentUser.Fullname);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Write access ("W") is the only right checked; without it the user counts as not allowed.
        /// </summary>
        private bool IsUserNotAllowedToAccessDocument(IDocument document)
        {
            return document.CheckAccess("W") ? false : true;            
        }

        private bool IsUserAllowedToAccessDocument(IDocument document)
        {
            return !IsUserNotAllowedToAccessDocument(document);
        }

        /// <summary>
        /// Looks the document up again by the binder URL and checks write access on the freshly
        /// loaded copy. Every path that cannot confirm access returns true: no row, no first row,
        /// or an exception.
        /// </summary>
        private bool IsUserNotAllowedToAccessDocument(BinderDocument binderDocument)
        {
            try
            {
                string table = GetTableName(binderDocument.DocsUrl);
                string id = GetID(binderDocument.DocsUrl);
                IApplication sapApplication = DMS.Application;
                string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
                ICursor cursor = sapApplication.SelectSQL(table, selection);
                if (cursor == null)
                {
                    throw new SapApiException("DMS konnte Dokument nicht finden oder enthält eine Leere Struktur, CursorObject-Problem");
                }
                if (cursor.Count <= 0)
                {
                    return true;
                }
                else
                {
                    if (cursor.First())
                    {
                        IDocument document = cursor.Document;
                        // The document is loaded before the check, so CheckAccess sees the current
                        // state after the save.
                        document.Load();

                        return IsUserNotAllowedToAccessDocument(document);
                    }
                }
            }
            catch(Exception ex)
            {
                WriteLogFile("Beim Überprüfen der ACL Rechte ist Fehler aufgetreten; Details: " + ex);
            }
            return true;
        }

        private bool IsUserAllowedToAccessDocument(BinderDocument binderDocument)
        {
            return !IsUserNotAllowedToAccessDocument(binderDocument);
        }

        /// <summary>
        /// Shows message 10, releases the lock and discards the checkout, so no partial changes
        /// remain checked out.
        /// </summary>
        private static AfterSaveResult DiscardRevisionCausedByAclViolation(IDocument document)
        {            
            Messages.ShowInfoMessage(10);                
            document.Unlock();
            document.Discard(1);
            return AfterSaveResult.NoAclRights;
        }

        /// <summary>
        /// Releases the checkout of the document at the binder URL. Nothing happens when no row
        /// matches. Exceptions from the DMS are not caught here.
        /// </summary>
        private void Discard(BinderDocument binderDocument)
        {
            string table = GetTableName(binderDocument.DocsUrl);            
            string id = GetID(binderDocument.DocsUrl);
            IApplication sapApplication = DMS.Application;
            string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
            ICursor cursor = sapApplication.SelectSQL(table, selection);
            if (cursor != null && cursor.First())
            {
                IDocument document = cursor.Document;
                
                document.Load();
                document.Unlock();
                document.Discard(1);
            }
        }

        /// <summary>
        /// Same release as Discard, but guarded against an empty id or unknown table, and any
        /// exception is logged instead of reaching the caller.
        /// </summary>
        public void AfterClose(BinderDocument binderDocument)
        {            
            string id = GetID(binderDocument.DocsUrl);
            string table = GetTableName(binderDocument.DocsUrl);

            try
            {
                if (id != string.Empty && TableExists(table))
                {
                    IApplication sapApplication = DMS.Application;
                    string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
                    ICursor cursor = sapApplication.SelectSQL(table, selection);
                    if (cursor != null && cursor.First())
                    {
                        IDocument document = cursor.Document;
                        document.Load();
                        document.Unlock();
                        document.Discard(1);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLogFile("Exception in AfterClose aufgetreten; Details: {0}", ex);
            }                        
        }

        /// <summary>
        /// Liest die Dokument-ID aus der übergebenen URL aus und sucht hiermit das Dokument in der entsprechenden Datenbank/Tabelle.
        /// Das gefundene Dokument wird geladen und ausgecheckt.
        /// </summary>
        /// <param name="strDocsUrl">Die Url des BinderDocuments/Knotens.</param>
        public bool CheckOut(string strDocsUrl)
        {
            // Stays false when the id or table is invalid, when no row matches, or when an
            // exception is logged.
            bool bResult = false;
            string id = GetID(strDocsUrl);
            string table = GetTableName(strDocsUrl);
            try
            {
                if (id != string.Empty && TableExists(table))
                {
                    IApplication sapApplication = DMS.Application;
                    string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
                    ICursor cursor = sapApplication.SelectSQL(table, selection);
                    // Only the first matching row is checked out, even if several rows share the
                    // id.
                    if (cursor != null && cursor.First())
                    {
                        IDocument document = cursor.Document;
                        document.Load();

                        // Dokument auschecken
                        bResult = document.CheckOut(0);
                    }
                }
            }
            catch (Exception ex)
            {
                WriteLogFile("Exception in CheckOut aufgetreten; Details: {0}", ex);
            }
            return bResult;
        }

        /// <summary>
        /// Opens the document at the URL for editing. Note documents open in the note script. Mail
        /// documents with an SYSELMID open in the mail script. Everything else opens in the image
        /// editor. A note flagged through SHOW_BEMERKUNG is shown first in the mail and image
        /// paths.
        /// </summary>
        public void Edit(string strDocsUrl)
        {
            string id = GetID(strDocsUrl);
            string table = GetTableName(strDocsUrl);
            if (id != string.Empty && TableExists(table))
            {
                IApplication sapApplication = DMS.Application;
                string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
                ICursor cursor = sapApplication.SelectSQL(table, selection);
                if (cursor != null && cursor.First())
                {
                    IDocument document = cursor.Document;
                    document.Load();

                    // The application property is compared in upper case here, so "Notiz" also
                    // counts as a note.
                    if (document.GetProperty("TORDEREL_ANWENDUNG").ToUpper() == "NOTIZ")
                    {
                        sapApplication.RunScript("DMSNotizen!EditIndexNote", document.UID);
                        return;
                    }

                    // Keine Fehleranzeige hierbei, weil Link-Aufruf unbedingt beim ROOT-Element funktionieren muss!
                    if (!string.IsNullOrEmpty(document.GetProperty("MAIL_DOK_ID")))
                    {
                        // A mail document without SYSELMID matches neither branch, so nothing
                        // opens and no message is shown.
                        if (!string.IsNullOrEmpty(document.GetProperty("SYSELMID")))
                        {
                            if (IsDmsNoticePresent(table, document))
                            {
                                ShowNativeNotice(document, true);
                            }
                            // The mail script gets the hex UID, while the note script above gets
                            // the plain UID.
                            sapApplication.RunScript("ELM!OpenMail", document.HexUID);
                            return;
                        }
                    }
                    else
                    {
                        if (IsDmsNoticePresent(table, document))
                        {
                            ShowNativeNotice(document, true);
                        }
                        // EditImage is called after the note window, so the note is shown before
                        // the document opens.
                        document.EditImage();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the archiving index mask for the document and, when the user confirms, saves a new
        /// revision with a higher svRevVersion. Unlike Edit, there is no check for an empty id or
        /// unknown table before the query.
        /// </summary>
        public void Index(string strDocsUrl)
        {
            string id = GetID(strDocsUrl);
            string table = GetTableName(strDocsUrl);
            IApplication sapApplication = DMS.Application;
            string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
            ICursor cursor = sapApplication.SelectSQL(table, selection);
            if (cursor != null && cursor.First())
            {
                IDocument document = cursor.Document;
                document.Load();

                // Compared exactly, without upper-casing, so only "NOTIZ" goes to the note script.
                if (document.GetProperty("TORDEREL_ANWENDUNG") == "NOTIZ")
                {
                    sapApplication.RunScript("DMSNotizen!EditIndexNote", document.UID);
                    return;
                }

                string mask = SettingsSapLib.GetMask(table, MaskType.Archivierung);
                
                if (document.EditIndex(mask))
                {
                    // Locking happens only after the user confirms the mask, so a cancelled edit
                    // changes nothing.
                    document.Lock();
                    // Erzeuge immer eine neue Revision für die Revisionsliste
                    string strVersion = document.GetProperty("SvRevVersion"); // Hole die Versionsnummer
                    // The version rule matches SetRevisionComment, but no revision comment is
                    // written here.
                    if (strVersion == String.Empty)
                    {
                        document.AddProperty("svRevVersion", true, "1");
                    }
                    else
                    {
                        int version = int.Parse(strVersion) + 1;
                        document.SetProperty("svRevVersion", version.ToString(CultureInfo.InvariantCulture));
                    }

                    document.SaveChanges(true); // Das true erzwingt eine neue Revision....Das false spart eine Revision
                    document.Unlock();
                }
            }
        }

        public string ShowNotice(string strDocsUrl)
        {
            string id = GetID(strDocsUrl);
            string table = GetTableName(strDocsUrl);
            // Documents in these tables always show their note, whatever SHOW_BEMERKUNG says.
            var exceptions = new[] {"I_KAMMER"};
            if (id != string.Empty && TableExists(table))
            {
                IApplication sapApplication = DMS.Application;
                string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
                ICursor cursor = sapApplication.SelectSQL(table, selection);
                if (cursor != null && cursor.First())
                {
                    IDocument document = cursor.Document;
                    document.Load();

                    // Only the exact value "Ja" counts here, unlike IsDmsNoticePresent, which also
                    // accepts "1" and "YES".
                    if (document.GetProperty("SHOW_BEMERKUNG") == SAP_TRUE || exceptions.Contains(table))
                    {
                        return ShowNativeNotice(document, false);
                    }
                }
            }
            // Null means the document was not found or has no note to show.
            return null;
        }

        /// <summary>
        /// Builds "DOKU_NR|BETREFF|BEMERKUNG" from the document, for example "17|Offer|text". It
        /// returns "1" when the note dialog service showed it, the joined string when showInOwnView
        /// is false or Init fails, and "-1" when every way of showing the note failed.
        /// </summary>
        private string ShowNativeNotice(IDocument document, bool showInOwnView)
        {
            string notice = string.Empty;
            string strDokuNr = string.Empty;
            string strBetreff = string.Empty;
            string strNotiz = string.Empty;

            try
            {
                strDokuNr = document.GetProperty("DOKU_NR");
                strBetreff = document.GetProperty("BETREFF");
                strNotiz = document.GetProperty("BEMERKUNG");

                // The joined string is built before any UI, so it is the return value whenever no
                // dialog takes over.
                notice = strDokuNr + "|" + strBetreff + "|" + strNotiz;
                if (showInOwnView)
                {
                    var noteDialogService = DmsServiceProvider.GetService<INoteDialogService>();
                    // Init receives the note text in plain mode; only when it succeeds are the
                    // title, subject and number set and the dialog shown.
                    if (noteDialogService.Init(strNotiz, string.Empty, NoteDialogMode.Plain))
                    {
                        noteDialogService.SetTitle("Notiz");
                        noteDialogService.SetBetreff(strBetreff);
                        noteDialogService.SetDokNr(strDokuNr);
                        noteDialogService.ShowNotiz(true);
                        // "1" tells the caller the note was shown in the dialog, not returned as
                        // text.
                        return ("1");
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {                                    
                    // The fallback message box needs both the number and the subject; an empty
                    // note text is still shown.
                    if (strDokuNr != string.Empty && strBetreff != string.Empty)
                    {
                        string formatedNotice = "DokNr.:\t" + strDokuNr + "\n" + "Betreff:\t" + strBetreff + "\n\n" + "Bemerkung:\n" + strNotiz;
                        MessageBox.Show(formatedNotice, "Notiz", MessageBoxButtons.OK);
                        return strDokuNr + "|" + strBetreff + "|" + strNotiz;
                    }
                    // Raised on purpose so that the inner catch logs it and returns "-1".
                    throw new Exception("Fehler bei der Ermittlung der Notizinhalte: DokNr, Betreff oder Bemerkung", ex);
                }
                catch (Exception dmsEx)
                {
                    WriteLogFile("Fehler beim Aufruf des Bemerkungs/Notizfensters via SharedLayer - Details: {0}", dmsEx);
                    return "-1";
                }
            }
            return notice;
        }

        /// <summary>
        /// Passes elem and options to PrintImage unchanged; an invalid id or unknown table prints
        /// nothing.
        /// </summary>
        public void Print(string strDocsUrl, int elem, string options)
        {
            string id = GetID(strDocsUrl);
            string table = GetTableName(strDocsUrl);
            if (id != string.Empty && TableExists(table))
            {
                IApplication sapApplication = DMS.Application;
                string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
                ICursor cursor = sapApplication.SelectSQL(table, selection);
                if (cursor != null && cursor.First())
                {
                    IDocument document = cursor.Document;
                    document.Load();
                    document.PrintImage(elem, options);
                }
            }   
        }

        /// <summary>
        /// Opens the settings dialog only for a user whose group role profile has "1" as the
        /// seventh character of Commands. Otherwise, or without a current user, it shows error
        /// message 2.
        /// </summary>
        public void Options()
        {
            bool userIsAdmin = false;
            IApplication sapApplication = DMS.Application;
            IUser user = sapApplication.CurrentUser;
            if (user != null)
            {
                // Each group name from the ";"-separated list is resolved to its group, then to
                // the profile of the group's role.
                foreach (string userGroupString in user.Groups.Split(';'))
                {
                    IGroup group = sapApplication.SearchGroup(userGroupString);
                    IProfile profile = sapApplication.SearchProfile(group.Role);

                    // Commands must have at least seven characters before character 6 is read. For
                    // example, "0000001" passes, and "000000" fails without an exception.
                    if (profile.Commands.Length >= 7 && profile.Commands.Substring(6, 1) == "1")
                    {
                        userIsAdmin = true;
                        break;
                    }
                }

                // One qualifying group is enough; the loop stops at the first.
                if (userIsAdmin)
                {
                    var SettingsDlg = new SettingsDlg();
                    SettingsDlg.ShowDialog();
                }
                else
                {
                    Messages.ShowErrorMessage(2);
                }
            }
            else
            {
                Messages.ShowErrorMessage(2);
            }
        }

        /// <summary>
        /// Opens the document at the URL in the DMS viewer. A null cursor shows a message box,
        /// while an empty result does nothing.
        /// </summary>
        public void Structure(string strDocsUrl)
        {
            IApplication sapApplication = DMS.Application;
            string id = GetID(strDocsUrl);
            string table = GetTableName(strDocsUrl);
            string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
            ICursor cursor = sapApplication.SelectSQL(table, selection);
            if (cursor != null)
            {
                if (cursor.First())
                {
                    IDocument document = cursor.Document;
                    document.Load();
                    // The arguments 0, true and false are passed to View unchanged.
                    document.View(0, true, false);
                }
            }
            else
            {
                MessageBox.Show("Konnte Dokument nicht in den Datenbanken finden.");
            }
        }
        #endregion Methoden
        
        private IApplication SapApp
        {
            get
            {
                // ?? tries again on every access while DMS.Application is null, so a later call
                // can still pick up the object.
                return sapApp ?? (sapApp = DMS.Application);
            }
        }

        /// <summary>
        /// Searches the cached index tables for a document whose UNIQUE_DOK_ID equals the given
        /// GUID and returns its URL, or an empty string. Input that is not a GUID never reaches a
        /// query, so the unescaped literal below can only hold GUID characters.
        /// </summary>
        public string GetDocsUrl(string uniqueDocId)
        {
            // The table cache is built once; tables created later are not searched by this
            // instance.
            if (dbIndexTables == null)
            {
                // get index tables
                dbIndexTables = GetIndexTablesOfDatabase();
                // sort the index tables for sql queries
                dbTables = new List<string>(dbIndexTables);
            }

            Guid guid;
            if (SapApp != null && dbIndexTables.Any() && Guid.TryParse(uniqueDocId, out guid))
            {
                ICursor cursor = null;
                string table = null;
                // The GUID text is used as given, so its casing must match the stored
                // UNIQUE_DOK_ID.
                var selection = string.Format("UNIQUE_DOK_ID = '{0}' AND SYSINDEXSTATE < 65000", uniqueDocId);
                // Tables are tried in order until one returns rows, so a table that matched
                // recently costs one query.
                foreach (var tableName in dbTables)
                {
                    cursor = SapApp.SelectSQL(tableName, selection);
                    if (cursor != null && cursor.Count > 0)
                    {
                        table = tableName;
                        break;
                    }                          
                }
                
                if (table != null && dbTables.First() != table)
                {
                    // the last seen table found a match, so move it to the head of the list for next search
                    dbTables = new List<string> { table };
                    // Example: with tables A, B, C and a hit in C, the order becomes C, A, B. The
                    // rest keep their original order from dbIndexTables.
                    var tables = dbIndexTables.Where(indexTable => !dbTables.Contains(indexTable));
                    dbTables.AddRange(tables);
                }

                // The URL is built from the table of the first hit, even if other tables hold the
                // same id.
                if (cursor != null && cursor.First())
                {
                    return string.Format("PELDEREL://{0}/{1}", table, uniqueDocId);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the document number of the single document at the URL, or null when the URL
        /// cannot be split or the selection does not give exactly one loaded row.
        /// </summary>
        public string GetDokuNr(string docsUrl)
        {
            var id = GetID(docsUrl);
            var table = GetTableName(docsUrl);
            // No TableExists check here; an unknown table ends up in SelectSQL.
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(table))
            {
                return null;
            }

            // get the sql query selection parameter
            var selection = string.Format("UNIQUE_DOK_ID = '{0}' AND SYSINDEXSTATE < 65000", EscapeSqlValue(id));

            // perform sql query
            var cursor = DMS.Application.SelectSQL(table, selection);

            // if we get a result and can move to the first entry
            // get back the internal document
            if (cursor == null || cursor.Count != 1 || !cursor.First() || cursor.Document == null)
            {
                return null;
            }

            // lookup DOKU_NR property with fallback to BELEG_NR
            const string defaultProperty = "DOKU_NR";
            var property = defaultProperty;
            // The table name is compared in upper case; only I_BELEG reads BELEG_NR instead of
            // DOKU_NR.
            if (table.ToUpper() == "I_BELEG")
            {
                property = "BELEG_NR";
            }

            // return the property value
            return cursor.Document.GetProperty(property);
        }

        private string GetDokuNr(IDocument document)
        {
            if (document == null)
            {
                // A fixed placeholder, so that MakeInitialRevision can always pass a text to
                // message 9.
                return "<NOT DEFINED>";
            }
            
            if (document.Dbname.ToUpper() == "I_BELEG")
            {
                return document.GetProperty("BELEG_NR");
            }

            return document.GetProperty("DOKU_NR");
        }

        // returns all urls for the files that are contained in the given array
        public string[] GetDocUrlsFromFiles(string[] strFiles)
        {
            // Passes each entry of strFiles to SelectFolder and adds one URL per returned
            // document, in cursor order. Duplicates are kept, and entries with no result add
            // nothing.
            IApplication sapApplication = DMS.Application;

            var docUrls = new List<string>();
            foreach (string file in strFiles)
            {
                // One DMS query per array entry; an empty array returns an empty array without any
                // query.
                ICursor cursor = sapApplication.SelectFolder(file);
                if (cursor != null && cursor.First())
                {
                    do
                    {
                        var doc = cursor.Document;
                        doc.Load();
                        // Each document is loaded so that its Dbname and UNIQUE_DOK_ID are
                        // available for the URL.
                        docUrls.Add("PELDEREL://" + doc.Dbname + "/" + doc.GetProperty("UNIQUE_DOK_ID"));
                    } while (cursor.Next());
                }
            }
            return docUrls.ToArray();
        }

        public int GetDocStatus(string strDocsUrl)
        {
            IApplication sapApplication = DMS.Application;
            string id = GetID(strDocsUrl);
            string table = GetTableName(strDocsUrl);
            
            // A URL that cannot be split is reported as inaccessible without any query.
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(table))
            {
                return (int)DocumentStatus.InAccessible;
            }

            string selection = "UNIQUE_DOK_ID = '" + EscapeSqlValue(id) + "' AND SYSINDEXSTATE < 65000";
            ICursor cursor = sapApplication.SelectSQL(table, selection);
            // A null cursor leaves status at 0, which is returned as it is.
            int status = 0;
            if (cursor != null)
            {
                if (cursor.First())
                {
                    IDocument document = cursor.Document;
                    document.Load();
                    status = (int) GetDocStatus(document);                                        
                }
                else
                {
                    // A known cursor without a first row means the document is not visible, so it
                    // counts as inaccessible.
                    status = (int) DocumentStatus.InAccessible;
                }
            }
            
            return status;
        }

        // Ermittelt den Anwendungsstatus des Knotens
        private DocumentStatus GetDocStatus(IDocument document)
        {
            // Later checks override earlier ones, so the order decides priority: secured beats
            // checked out, and checked out beats link. A checked-out document that is also a link
            // is reported as CheckedOut.
            var vfoStatus = IsDmsDocumentLink(document) ? DocumentStatus.LinkDocument : DocumentStatus.Accessible;
            vfoStatus = IsDmsDocumentCheckedOut(document) ? DocumentStatus.CheckedOut : vfoStatus;
            vfoStatus = IsDmsDocumentSecured(document) ? DocumentStatus.InAccessible : vfoStatus;
            return vfoStatus;
        }

        private bool IsDmsDocumentCheckedOut(IDocument document)
        {
            string checkedBy = document.CheckedBy();
            int isFlagsSet = 0;
            // XXFLAGS must parse as an integer; otherwise only CheckedBy decides.
            bool success = int.TryParse(document.GetProperty("XXFLAGS"), out isFlagsSet);
            // Bit 0x10 is taken out as 0 or 1. For example, 48 gives (48 & 16) / 16 = 1 and 32
            // gives 0; zero and negative values give 0.
            isFlagsSet = isFlagsSet > 0 ? (isFlagsSet & 0x10) / 0x10 : 0;            
            
            // Read as (success && flag) || checkedBy not empty, so a name in CheckedBy alone is
            // enough.
            if (success && isFlagsSet == 1 || !string.IsNullOrEmpty(checkedBy))
            {                
                return true;
            }
            return false;
        }

        // Prüft das übergebene Dokument, ob es einen Archivlink enthält.
        //return True, wenn der Link vorhanden ist
        private bool IsDmsDocumentLink(IDocument document)
        {
            int isFlagsSet = 0;
            bool success = int.TryParse(document.GetProperty("XXFLAGS"), out isFlagsSet);
            // Same extraction for bit 0x200. For example, 512 gives 1 and 1024 gives 0; a value
            // that cannot be parsed leaves the result false.
            isFlagsSet = isFlagsSet > 0 ? (isFlagsSet & 0x200) / 0x200 : 0;            
            
            if (success && isFlagsSet == 1)
            {
                return true;
            }

            return false;
        }

        // Prüft, ob das übergebene Dokument gesichert ist; gesicherte Dokumente werden derzeit nicht unterschieden.
        //<returns>Immer false</returns>
        private bool IsDmsDocumentSecured(IDocument document)
        {
            return false;
        }

        /// <summary>
        /// Writes a log file.
        /// </summary>
        /// <param name="message">The Message</param>
        /// <param name="args">The arguments.</param>
        private void WriteLogFile(string message, params object[] args)
        {
            // Write all text to a unique log file to avoid file sharing violation:
            // the log file name include the date/time up to seconds

            try
            {
                // The file name includes the time down to the second, for example SapApi_ followed
                // by 14 digits, in KonfigDB.LogPath.
                string file = Path.Combine(KonfigDB.LogPath, string.Format("SapApi_{0}.log", DateTime.Now.ToString("yyyyMMddHHmmss")));
                // StreamWriter in append mode creates the file or adds to it, so calls within the
                // same second share one file.
                using (StreamWriter log = new StreamWriter(file, true))
                {
                    log.WriteLine("--------------------------------------------------------------------------------");
                    log.WriteLine("{0} {1} {2}\t\t{3}", Application.ProductName, "SapApi.dll", Application.ProductVersion, DateTime.Now.ToString("F"));
                    log.WriteLine();
                    log.WriteLine("Command line: {0}", Environment.CommandLine);
                    log.WriteLine("Log path:     {0}", Path.GetDirectoryName(file));
                    log.WriteLine("User name:    {0}", Environment.UserName);
                    log.WriteLine("Machine name: {0}", Environment.MachineName);
                    log.WriteLine("Temp path:    {0}", Path.GetTempPath());
                    log.WriteLine(".NET runtime: {0}", Environment.Version);
                    log.WriteLine("--------------------------------------------------------------------------------");
                    log.WriteLine();
                    // message is used as a composite format string with args. Any error while
                    // writing, including a bad format, is swallowed by the empty catch, so logging
                    // never throws to the caller.
                    log.WriteLine(message, args);
                }
            }
            catch
            {
            }
        }
    }
}
