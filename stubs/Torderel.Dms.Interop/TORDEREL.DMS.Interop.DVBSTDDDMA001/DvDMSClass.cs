// Stand-in for the classic DMS COM server: the DMS. It works on the archive server stand-in in
// the name of this work station's archive session (logging in with PELDEREL_ARCHIVE_USER /
// PELDEREL_ARCHIVE_PASSWORD, default ADMIN with no password, when there is none). Each document is
// filed as an archive document of table I_ARCHIV with its file, its index data (unique id,
// subject, client, order, area, folder, register) and its other data as document properties. The
// areas are the rows of table dvdms_bereich in the DMS database (PELDEREL_DMS_DB). It shows no
// windows: the file-identification dialog is not shown, and it has none of the optional features.
using System;
using System.Globalization;
using Npgsql;

namespace TORDEREL.DMS.Interop.DVBSTDDDMA001
{
    public class DvDMSClass : IDvDMS
    {
        private const string DefaultConnectionString = "Host=127.0.0.1;Username=dms;Password=dms;Database=dms";
        private const string ArchiveTable = "I_ARCHIV";

        private readonly global::Saperion.Application archive = new global::Saperion.Application();

        public DvDMSClass()
        {
            if (string.IsNullOrEmpty(archive.UserName))
                archive.Login(Environment.GetEnvironmentVariable("PELDEREL_ARCHIVE_USER") ?? "ADMIN",
                    Environment.GetEnvironmentVariable("PELDEREL_ARCHIVE_PASSWORD") ?? string.Empty);
        }

        /// <summary>The area with this id, else with this name, else the first one serving this receiver group; null when none.</summary>
        public IDvBereich FindBereich(string id, string name, string fuBId)
        {
            int number;
            var condition = !string.IsNullOrEmpty(id) && int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? "id = @p"
                : !string.IsNullOrEmpty(name) ? "upper(name) = upper(@p)"
                : !string.IsNullOrEmpty(fuBId) && int.TryParse(fuBId, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? "fub_id = @p"
                : null;
            if (condition == null)
                return null;
            using (var connection = new NpgsqlConnection(Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? DefaultConnectionString))
            using (var command = new NpgsqlCommand("select id, name, fub_id from dvdms_bereich where " + condition + " order by id limit 1", connection))
            {
                command.Parameters.AddWithValue("p", condition == "upper(name) = upper(@p)" ? (object)name : int.Parse(condition == "id = @p" ? id : fuBId, CultureInfo.InvariantCulture));
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return null;
                    return new DvBereichClass { Id = reader.GetInt32(0), Name = reader.GetString(1), FuBId = reader.IsDBNull(2) ? 0 : reader.GetInt32(2) };
                }
            }
        }

        public bool IsUniqueDocIDUsed(string uniqueDocId)
        {
            var cursor = archive.SelectQuery(ArchiveTable, "unique_dok_id is not null");
            for (bool found = cursor.First(); found; found = cursor.Next())
            {
                if (string.Equals(cursor.Document.GetProperty("unique_dok_id"), uniqueDocId, StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            return false;
        }

        public bool IsFeatureSupported(string feature)
        {
            return false;
        }

        /// <summary>
        /// Files every document of the collection and gives them back, filed: with their unique id
        /// (the given one, else a new one), the batch's serial-letter id (the first document's, else a
        /// new one) and the archived file as Pfad.
        /// </summary>
        public object SaveDokumentColl(IDvDMSDokumentColl documents, IDvBereich bereich, IDvOrdner ordner, IDvRegister register,
            object fileIdent, int showFileIdentDialog, int saveMode)
        {
            if (documents == null)
                throw new ArgumentNullException("documents");
            if (bereich == null)
                throw new ArgumentNullException("bereich");
            var area = string.IsNullOrEmpty(bereich.Name) ? FindBereich(bereich.Id.ToString(CultureInfo.InvariantCulture), null, null) : bereich;
            var areaText = area != null ? area.Name : bereich.Id.ToString(CultureInfo.InvariantCulture);
            var filed = new DvDMSDokumentCollClass();
            string serialLetterId = null;
            for (int i = 1; i <= documents.Count; i++)
            {
                var document = documents.Item(i);
                if (serialLetterId == null)
                    serialLetterId = !string.IsNullOrEmpty(document.Serienbrief_ID) ? document.Serienbrief_ID : NewId("DVDMS.Serienbrief_ID");
                document.Serienbrief_ID = serialLetterId;
                if (string.IsNullOrEmpty(document.UniqueDokID))
                    document.UniqueDokID = NewId("DVDMS.UniqueDokID");

                var archived = new global::Saperion.Document { Dbname = ArchiveTable, Name = document.Dokumentbeschreibung ?? System.IO.Path.GetFileName(document.Pfad) ?? string.Empty };
                archived.SetProperty("unique_dok_id", document.UniqueDokID, true);
                archived.SetProperty("betreff", document.Dokumentbeschreibung ?? string.Empty, true);
                archived.SetProperty("mandant", document.DMSFuBParameter.EmpfNr ?? (document.ObjektNummer != "-1" ? document.ObjektNummer : null) ?? string.Empty, true);
                archived.SetProperty("auftrag", document.Auftrag ?? string.Empty, true);
                archived.SetProperty("bereich", areaText, true);
                archived.SetProperty("ordner", ordner == null ? string.Empty : ordner.Name ?? ordner.Id.ToString(CultureInfo.InvariantCulture), true);
                archived.SetProperty("register", register == null ? string.Empty : register.Name ?? register.Id.ToString(CultureInfo.InvariantCulture), true);
                AddProperty(archived, "Serienbrief_ID", document.Serienbrief_ID);
                AddProperty(archived, "Anwendung", document.Anwendung);
                AddProperty(archived, "Jahr", document.Jahr);
                AddProperty(archived, "Monat", document.Monat);
                AddProperty(archived, "Vorlage", document.Vorlage);
                AddProperty(archived, "Stichworte", document.Stichworte);
                var custom = document as DvDMSDokumentClass;
                if (custom != null)
                    foreach (var property in custom.CustomProperties)
                        AddProperty(archived, property.Key, property.Value);
                if (!string.IsNullOrEmpty(document.Pfad) && System.IO.File.Exists(document.Pfad))
                    archived.InsertFile(document.Pfad);
                if (!archived.Store())
                    throw new InvalidOperationException("Filing failed: " + archived.LastErrorMsg);

                if (custom != null)
                    custom.ArchiveUid = archived.UID;
                document.Pfad = archived.FileFullName;
                filed.RegSB_Dokument((DvDMSDokument)document);
            }
            return filed;
        }

        private string NewId(string context)
        {
            return archive.GetUniqueId(context, 1).ToString(CultureInfo.InvariantCulture);
        }

        private static void AddProperty(global::Saperion.Document archived, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                archived.AddProperty(name, true, value);
        }
    }
}
