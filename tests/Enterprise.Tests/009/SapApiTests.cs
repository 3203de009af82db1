/*
 * Calls SapApi directly against documents that BinderFixture archives, and reads archive documents
 * back through Saperion's SelectSQL by the URL's last segment. The tests cover unknown or
 * malformed URLs and the index data's field map. They also cover the Edit path for note and mail
 * documents, with a timer answering the note window. The last test follows a checked-out copy on
 * disk back to its URL and the document back to Accessible.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Enterprise.Tests.P006;
using PeldeRel.Custom.SapLib;
using PeldeRel.Custom.Vorgangsmappe;
using Xunit;

namespace Enterprise.Tests.P009
{
    /// <summary>
    /// The connector's rules and error paths that the binder's jobs rest on, against the archive
    /// stand-in.
    /// </summary>
    [Collection("Binder")]
    public class SapApiTests
    {
        private readonly BinderFixture _binder;
        /// <summary>
        /// A new SapApi per test, since xUnit builds the class anew for each test.
        /// </summary>
        private readonly SapApi _api = new SapApi();

        public SapApiTests(BinderFixture binder)
        {
            _binder = binder;
            binder.UseStore();
        }

        private static Saperion.Document Load(string url)
        {
            // Looks the document up by the part of the URL after its last '/', and asserts it
            // exists before returning it.
            var cursor = new Saperion.Application().SelectSQL("I_ARCHIV", "UNIQUE_DOK_ID = '" + url.Substring(url.LastIndexOf('/') + 1) + "'");
            Assert.True(cursor.First());
            return cursor.Document;
        }

        [Fact]
        public void UnknownOrMalformedUrls_AreReportedInaccessible()
        {
            // A well-formed URL with an unknown GUID still yields index data, whose Status is
            // InAccessible.
            Hashtable index = _api.GetIndexData("PELDEREL://I_ARCHIV/" + Guid.NewGuid().ToString("D").ToUpperInvariant());
            Assert.Equal(PeldeRel.Custom.SapLib.DocumentStatus.InAccessible, index["Status"]);
            // A URL with a single slash is InAccessible too, an unknown table gives empty index
            // data, a non-GUID gives an empty URL, and a non-URL gives a null number.
            Assert.Equal((int)PeldeRel.Custom.SapLib.DocumentStatus.InAccessible, _api.GetDocStatus("PELDEREL:/I_ARCHIV"));
            Assert.Empty(_api.GetIndexData("PELDEREL://NO_TABLE/1"));
            Assert.Equal(string.Empty, _api.GetDocsUrl("no guid"));
            Assert.Null(_api.GetDokuNr("no url"));
        }

        [Fact]
        public void IndexData_FollowsTheFieldMapOfTheSettingsFile()
        {
            Hashtable index = _api.GetIndexData(_binder.Urls[1]);
            Assert.Equal(_binder.Subjects[1], index["Betreff"]);
            Assert.Equal("10001", index["Mandant"]);
            // A reachable document carries no Status value, unlike the unknown one in the test
            // above.
            Assert.Null(index["Status"]);
            Assert.Equal(_binder.Subjects[1], _api.GetNodeDescription(_binder.Urls[1]));
            // The URL's last segment alone maps back to the full URL.
            Assert.Equal(_binder.Urls[1], _api.GetDocsUrl(_binder.Urls[1].Substring(_binder.Urls[1].LastIndexOf('/') + 1)));
        }

        [Fact]
        public void Edit_OfANoteOrMailDocument_RunsTheArchiveClientsNoteAndMailScripts()
        {
            string note = _binder.Archive("Notiz " + _binder.Tag, _binder.BinderFile);
            string mailFile = Path.Combine(_binder.Work, "Mail.eml");
            File.WriteAllText(mailFile, "Subject: Rueckfrage\r\n\r\nText");
            string mail = _binder.Archive("Mail " + _binder.Tag, mailFile);
            // Each tuple sets one property on one document and saves it. The note gets
            // TORDEREL_ANWENDUNG; the mail gets MAIL_DOK_ID and SYSELMID.
            foreach (var property in new[] { Tuple.Create(note, "TORDEREL_ANWENDUNG", "NOTIZ"), Tuple.Create(mail, "MAIL_DOK_ID", "<1@example>"), Tuple.Create(mail, "SYSELMID", "1") })
            {
                Saperion.Document document = Load(property.Item1);
                document.AddProperty(property.Item2, true, property.Item3);
                Assert.True(document.SaveChanges(false));
            }

            // The note script's edit window: the user writes the note text and confirms.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Waits for a visible modal form whose title starts with "Notiz"; ticks before it
                // opens do nothing.
                Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && f.Text.StartsWith("Notiz"));
                if (window == null)
                    return;
                timer.Stop();
                // The value goes into the second cell of the row whose first cell is BEMERKUNG;
                // setting DialogResult then closes the modal window.
                window.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "BEMERKUNG").Cells[1].Value = "Rueckruf " + _binder.Tag;
                window.DialogResult = DialogResult.OK;
            };
            timer.Start();
            _api.Edit(note);
            // Reloading proves that Edit saved the entered text into BEMERKUNG.
            Assert.Equal("Rueckruf " + _binder.Tag, Load(note).GetProperty("BEMERKUNG"));

            // The mail element is expected under the temp folder, in a folder named by the
            // document's HexUID, keeping its file name.
            string fetched = Path.Combine(Path.GetTempPath(), "Saperion", Load(mail).HexUID, "Mail.eml");
            try
            {
                _api.Edit(mail);
            }
            catch (Win32Exception)
            {
                // No desktop program opens a mail under Mono; the element is fetched before.
            }
            Assert.True(File.Exists(fetched));
        }

        [Fact]
        public void DroppedFiles_OfACheckedOutDocumentGiveItsUrl_OthersNone()
        {
            string url = _binder.Archive("Drop " + _binder.Tag, _binder.BinderFile);
            Saperion.Document document = Load(url);
            Assert.True(document.CheckOut(1));
            // The copy is looked for at the usual checkout path first.
            string checkedOut = Path.Combine(Path.GetTempPath(), "PelderelArchive", "checkout", document.HexUID, "Vorgang.bnd");
            if (!File.Exists(checkedOut))
                checkedOut = Directory.GetFiles(Path.GetDirectoryName(Path.GetDirectoryName(checkedOut)), "Vorgang.bnd", SearchOption.AllDirectories)[0];

            // Only the checked-out copy maps to a URL; the fixture's own binder file maps to none.
            Assert.Equal(new[] { url }, _api.GetDocUrlsFromFiles(new[] { checkedOut }));
            Assert.Empty(_api.GetDocUrlsFromFiles(new[] { _binder.BinderFile }));
            Assert.Equal((int)PeldeRel.Custom.SapLib.DocumentStatus.CheckedOut, _api.GetDocStatus(url));

            var binder = new BinderDocument { FileName = checkedOut, FileExt = "bnd" };
            // BeforeOpen fills DocsUrl from the checked-out file's name; AfterClose must bring the
            // document back to Accessible.
            _api.BeforeOpen(binder);
            Assert.Equal(url, binder.DocsUrl);
            _api.AfterClose(binder);
            Assert.Equal((int)PeldeRel.Custom.SapLib.DocumentStatus.Accessible, _api.GetDocStatus(url));
        }
    }
}
