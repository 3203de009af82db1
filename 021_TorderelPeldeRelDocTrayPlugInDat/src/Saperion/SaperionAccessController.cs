/*
 * Archive access for the document tray over the shared archive layer (ISaperionApplication from
 * the service provider): log in with the user and password of the settings PELDEREL_DMS_USER and
 * PELDEREL_DMS_PASSWORD (default ADMIN with an empty password), read the archive client's settings,
 * file a new document into an archive table with its files and index values, copy or link an
 * archived document (found by its UNIQUE_DOK_ID) to other index values, and look up a document's
 * archive number, and run the archive client's selection business objects (persons, courses,
 * occasions, file numbers, topic rules, filing-frame information) as its scripts: each hands back
 * the chosen id(s), or the current value when the user cancels.
 */
using System;
using System.Collections.Generic;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion;

namespace Torderel.PeldeRel.Data.Saperion
{
    [Service(typeof(ISaperionAccessController))]
    public class SaperionAccessController : ISaperionAccessController
    {
        private const string TraceCategory = "Torderel.PeldeRel.Data.Saperion";

        private ISaperionApplication application;

        private ISaperionApplication Application
        {
            get { return this.application ?? (this.application = DmsServiceProvider.GetService<ISaperionApplication>()); }
        }

        public bool IsUserLogged { get; private set; }

        public int CurrentUserID
        {
            get
            {
                int id;
                return int.TryParse(this.Application.CurrentUser.Id, out id) ? id : 0;
            }
        }

        public bool Initialize()
        {
            try
            {
                return this.Application != null;
            }
            catch (Exception ex)
            {
                Tracer.Error(TraceCategory, ex);
                return false;
            }
        }

        public void UserLogin()
        {
            this.Application.Login(
                Environment.GetEnvironmentVariable("PELDEREL_DMS_USER") ?? "ADMIN",
                Environment.GetEnvironmentVariable("PELDEREL_DMS_PASSWORD") ?? string.Empty);
            this.IsUserLogged = true;
        }

        public string GetCurrentUserLangname()
        {
            return this.Application.UserFullName;
        }

        public string ReadCachedString(string section, string key, string defaultValue = "")
        {
            return this.Application.ReadString(section, key, defaultValue);
        }

        public bool AddNewDocument(string documentType, string documentName, List<string> files, Dictionary<string, string> properties)
        {
            IDocument document = this.Application.CreateDoc();
            document.Dbname = documentType;
            document.Name = documentName;
            foreach (string file in files)
            {
                document.InsertFile(file);
            }

            SetProperties(document, properties);
            return document.Store();
        }

        public bool CopyDocumentBo(string documentGuid, string documentType, Dictionary<string, string> properties)
        {
            IDocument source = this.FindDocument(documentGuid, documentType);
            if (source == null)
            {
                return false;
            }

            IDocument copy = source.Clone();
            SetProperties(copy, properties);
            return copy.Store();
        }

        public bool CreateDocumentLinkBo(string documentGuid, string documentType, Dictionary<string, string> properties)
        {
            IDocument source = this.FindDocument(documentGuid, documentType);
            if (source == null)
            {
                return false;
            }

            IDocument link = source.CreateLink();
            SetProperties(link, properties);
            return link.Store();
        }

        public string GetDocNrByUniqueDocId(string documentGuid, string database)
        {
            IDocument document = this.FindDocument(documentGuid, database);
            return document == null ? string.Empty : document.Uid;
        }

        public string RunBoAktenzeichenAuswahl(string selectedId)
        {
            return this.RunBo("BoAktenzeichenAuswahl", selectedId);
        }

        public string RunBoBeschreibungAuswahl(string selectedTopicRule, string area, string folder, string register)
        {
            return this.RunBo("BoBeschreibungAuswahl", new[] { selectedTopicRule, area, folder, register });
        }

        public void RunBoAblageRahmenInfo()
        {
            this.RunBo("BoAblageRahmenInfo", null);
        }

        public string RunBoPersonAuswahl(string selectedId)
        {
            return this.RunBo("BoPersonAuswahl", selectedId);
        }

        public string RunBoPersonAuswahlMulti(string selectedIds)
        {
            return this.RunBo("BoPersonAuswahlMulti", selectedIds);
        }

        public string RunBoLehrgangAuswahl(string selectedId)
        {
            return this.RunBo("BoLehrgangAuswahl", selectedId);
        }

        public string RunBoLehrgangAuswahlMulti(string selectedIds)
        {
            return this.RunBo("BoLehrgangAuswahlMulti", selectedIds);
        }

        public string RunBoEreignisAuswahl(string selectedId)
        {
            return this.RunBo("BoEreignisAuswahl", selectedId);
        }

        /// <summary>
        /// Runs the archive client's business object with its parameter and returns its answer as text.
        /// </summary>
        private string RunBo(string businessObject, object parameter)
        {
            return Convert.ToString(this.Application.RunScript(businessObject, parameter));
        }

        private static void SetProperties(IDocument document, Dictionary<string, string> properties)
        {
            foreach (KeyValuePair<string, string> property in properties)
            {
                document.SetProperty(property.Key, property.Value);
            }
        }

        /// <summary>
        /// Finds the archived document whose UNIQUE_DOK_ID is the Guid (any archive table when none is named).
        /// </summary>
        private IDocument FindDocument(string documentGuid, string database)
        {
            string condition = string.Format("UNIQUE_DOK_ID = '{0}'", Guid.Parse(documentGuid).ToString().ToUpperInvariant());
            IEnumerable<string> tables = string.IsNullOrEmpty(database) ? new[] { "I_ARCHIV", "I_KAMMER" } : new[] { database };
            foreach (string table in tables)
            {
                ICursor cursor = this.Application.SelectQuery(table, condition);
                if (cursor != null && cursor.First())
                {
                    return cursor.Document;
                }
            }

            return null;
        }
    }
}
