/*
 * Files one tray document through the association mask with its index values preloaded from a
 * .index.xml file beside it: P1 as the index person and P2 as an extra person to receive a copy. A
 * temporary folder serves as the configuration store and as the data folder holding a list of two
 * persons. The message manager's Ask hook records each question and answers yes. After Archive the
 * test reads i_kammer and expects one row per person, in insertion order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Npgsql;
using PeldeRel.Dokumentekorb.Host;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.Messages;
using Torderel.Framework.Windows.Forms;
using Xunit;

namespace Enterprise.Tests.P004
{
    /// <summary>
    /// The association mask files a tray document into the archive and, once the person says
    /// yes, copies it to the extra persons picked in its multi-indexing section.
    /// </summary>
    [Collection("Archive session")]
    public class AssociationMaskTests
    {
        [Fact]
        public void Archive_FilesTheDocumentAndCopiesItToTheExtraPersons()
        {
            var folder = Path.Combine(Path.GetTempPath(), "p004-associationmask");
            // The folder is wiped first so nothing from an earlier run is left behind.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            var contract = Directory.CreateDirectory(Path.Combine(folder, "PeldeRel.Contract.1.0")).FullName;
            // The person list holds exactly P1 and P2, the two ids used in the index values below.
            File.WriteAllText(Path.Combine(contract, "Person.xml"), "<Dms xmlns=\"http://xml.torderel.de/Dms/v01\"><Person>"
                + "<Person ID=\"P1\" ShortID=\"1001\" Description=\"Berger, Anna\" /><Person ID=\"P2\" ShortID=\"1002\" Description=\"Huber, Max\" /></Person></Dms>");
            var store = Path.Combine(folder, "configdb.xml");
            new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "K0005201"), new XAttribute("installed", "true"),
                new XAttribute("progPath", Path.GetTempPath()), new XAttribute("logPath", Path.GetTempPath())))).Save(store);
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            var file = Path.Combine(folder, "protokoll.pdf");
            File.WriteAllText(file, "%PDF-1.4");
            // Keys take the form mask.field; Persons holds a semicolon-terminated list, here only
            // "P2;", and Copy asks for a copy rather than a move.
            File.WriteAllText(file + ".index.xml", new XElement("SerializedIndexData", new XElement("IndexDataItems",
                Item("IndexMask.Person", "P1"), Item("MultiIndexingDataView.MultiIndexArchiveType", "Copy"), Item("MultiIndexingDataView.Persons", "P2;"))).ToString());

            var previousData = Environment.GetEnvironmentVariable("TORDEREL_SDD_DATA");
            // The previous value is saved and restored in finally, whatever the outcome.
            Environment.SetEnvironmentVariable("TORDEREL_SDD_DATA", folder);
            try
            {
                using (var host = new TrayHost())
                using (var workspace = new DeckWorkspace())
                {
                    // Collects the id of each question asked through the hook below; answering Yes
                    // lets the copy to P2 go ahead.
                    var questions = new List<string>();
                    ((MessageManager)host.RootWorkItem.Services.Get<IMessageManager>(true)).Ask = message =>
                    {
                        questions.Add(message.MessageId);
                        return MessageResult.Yes;
                    };
                    var provider = host.ShowIndexMask("AssociationMaskProvider", workspace, new MessageListener());
                    var document = host.OpenDocument(file);
                    provider.ShowIndex(document);

                    Assert.Single(provider.Archive(new List<ITrayDocument> { document }));
                    // Exactly one question, DKO10056, must be asked; no prompt or a second one
                    // fails the test.
                    Assert.Equal(new[] { "DKO10056" }, questions);
                    // Rows are ordered by sysrowid, so P1, the index person, comes before P2, the
                    // copy.
                    Assert.Equal(new[] { "P1", "P2" }, PersonsFiledUnder(document.Guid.Value));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("TORDEREL_SDD_DATA", previousData);
            }
        }

        private static XElement Item(string key, string value)
        {
            return new XElement("IndexDataItem", new XElement("Key", key), new XElement("Value", value));
        }

        private static List<string> PersonsFiledUnder(Guid documentGuid)
        {
            using (var connection = new NpgsqlConnection(Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms"))
            using (var command = new NpgsqlCommand("select person_id from i_kammer where upper(unique_dok_id) = upper(@guid) order by sysrowid", connection))
            {
                // Both sides are upper-cased because Guid.ToString gives lowercase while the
                // stored id may differ in case.
                command.Parameters.AddWithValue("guid", documentGuid.ToString());
                connection.Open();
                var persons = new List<string>();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        persons.Add(reader.GetString(0));
                return persons;
            }
        }
    }
}
