/*
 * Exercises the admin-dialog extension for mass letters against a PostgreSQL DMS database. Each
 * test writes a mass-letter file and its letters into a unique temp folder, loads it through a
 * connected application and hands it to the extension. The constructor inserts a uniquely named
 * area row, and Dispose deletes it again. Results are checked in the letters' metadata, on the
 * button passed to the handler, and in the i_archiv rows found by the document id written back to
 * each letter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Npgsql;
using Torderel.PeldeRel.AppComponents.Office.Extension;
using TORDEREL.Framework.Interop.Office.Goal.Business;
using Xunit;

namespace Enterprise.Tests.P016
{
    /// <summary>
    /// The Goal host's part: a running application, a mass letter with letters made here, the
    /// admin-dialog extension initialized with it and its button clicked. The letters are filed
    /// by the classic DMS stand-in into the archive stand-in on the DMS database.
    /// </summary>
    public class MassLetterExtensionTests : IDisposable
    {
        /// <summary>
        /// PELDEREL_DMS_DB overrides the connection string; without it, a local database is used.
        /// </summary>
        private static readonly string ConnectionString = Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms";
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "p016-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The eight-character random suffix keeps each test's area name distinct, so its insert
        /// and delete touch only its own row.
        /// </summary>
        private readonly string _area = "P016 " + Guid.NewGuid().ToString("N").Substring(0, 8);

        public MassLetterExtensionTests()
        {
            Directory.CreateDirectory(_folder);
            // The new id is max(id) + 1, or 1 on an empty table; fub_id 1 is the same value the
            // second test uses to look up its expected area.
            Sql("insert into dvdms_bereich (id, name, fub_id) values ((select coalesce(max(id), 0) + 1 from dvdms_bereich), @p, 1)", _area);
        }

        public void Dispose()
        {
            Sql("delete from dvdms_bereich where name = @p", _area);
            Directory.Delete(_folder, true);
        }

        private static object Sql(string statement, string value)
        {
            using (var connection = new NpgsqlConnection(ConnectionString))
            using (var command = new NpgsqlCommand(statement, connection))
            {
                command.Parameters.AddWithValue("p", value);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The file starts with a [MassLetter] section holding the root directory, an empty
        /// WorkflowCancel and the caller's batch lines. Each letter then adds a [Letter] section
        /// naming a text file that contains "Letter i", followed by its own lines.
        /// </summary>
        private MassLetter OpenMassLetter(string batchLines, params string[] letters)
        {
            var lines = new List<string> { "[MassLetter]", "RootDirectory=" + _folder, "WorkflowCancel=" };
            // Splitting on newlines with empty entries dropped means an empty string adds no
            // lines.
            lines.AddRange(batchLines.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            for (int i = 0; i < letters.Length; i++)
            {
                var file = Path.Combine(_folder, "letter" + i + ".txt");
                File.WriteAllText(file, "Letter " + i);
                lines.Add("[Letter]");
                lines.Add("File=" + file);
                lines.AddRange(letters[i].Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            var massLetterFile = Path.Combine(_folder, "massletter.txt");
            File.WriteAllLines(massLetterFile, lines);
            var application = new TORDEREL.Framework.Interop.Office.Goal.Base.Application();
            // The application is connected before Load receives it together with the file path.
            application.Connect();
            return MassLetter.Load(massLetterFile, application);
        }

        private static string ClickFilingButton(MassLetter massLetter, out Button button)
        {
            var extension = new ExtensionContextMassLetterUI();
            // Initialize must come before ExtendAdminDialogue, which returns the caption and click
            // handler. The handler is then called with a new button whose Tag holds the mass
            // letter.
            extension.Initialize(massLetter);
            extension.ExtendAdminDialogue(out string caption, out EventHandler handler);
            button = new Button { Text = caption, Tag = massLetter };
            handler(button, EventArgs.Empty);
            return caption;
        }

        [Fact]
        public void FilingButtonFilesEveryLetterAndWritesTheIdsBack()
        {
            // The batch names the constructor's area plus two folder values. Each letter has a
            // different value under 020001, expected later as the archive row's mandant (10001,
            // then 10002).
            var massLetter = OpenMassLetter("010602=" + _area + "\n010600=Korrespondenz\n010601=Serienbriefe",
                "020001=10001\n010103=Brief an Berger", "020001=10002\n010103=Brief an Kaya");

            var caption = ClickFilingButton(massLetter, out Button button);

            Assert.Equal("In Dokumentenmanagement ablegen", caption);
            // After filing, the handler is expected to have hidden the button it was called with.
            Assert.False(button.Visible);
            // WorkflowCancel was written empty into the file and must read False afterwards.
            Assert.Equal("False", massLetter.MetaData["WorkflowCancel"]);
            Assert.False(string.IsNullOrEmpty(massLetter.MetaData.Check("010998")));
            for (int i = 0; i < 2; i++)
            {
                var id = massLetter[i].MetaData.Check("010995");
                Assert.False(string.IsNullOrEmpty(id));
                // Filing must leave each letter's file content as it was written.
                Assert.Equal("Letter " + i, File.ReadAllText(massLetter[i].Fullname));
                // For i = 0 this expects "<area>|10001|Korrespondenz", concatenated from the
                // i_archiv row of the id written back to that letter.
                Assert.Equal(_area + "|1000" + (i + 1) + "|Korrespondenz", (string)Sql("select bereich || '|' || mandant || '|' || ordner from i_archiv where unique_dok_id = @p", id));
            }
        }

        [Fact]
        public void BatchWithoutAreaGoesToTheAreaOfItsReceiverGroupAndLettersNotToStoreKeepTheirFiles()
        {
            // With no batch lines the batch names no area. Letter 0 uses 020001, letters 1 and 2
            // use 004007, and letter 1 is marked StoreToDms=False.
            var massLetter = OpenMassLetter("", "020001=10001", "004007=10002\nStoreToDms=False", "004007=10003");
            var kept = massLetter[1].Fullname;

            ClickFilingButton(massLetter, out Button button);

            // The expected area is the lowest-id area with fub_id 1. The constructor's area also
            // has fub_id 1, but a higher id unless the table was empty.
            var receiverGroupArea = (string)Sql("select name from dvdms_bereich where fub_id = cast(@p as integer) order by id limit 1", "1");
            Assert.Equal(receiverGroupArea, (string)Sql("select bereich from i_archiv where unique_dok_id = @p", massLetter[0].MetaData.Check("010995")));
            // Letter 2 gives its value only under 004007 and is still expected as mandant 10003.
            Assert.Equal("10003", (string)Sql("select mandant from i_archiv where unique_dok_id = @p", massLetter[2].MetaData.Check("010995")));
            Assert.Equal("Letter 2", File.ReadAllText(massLetter[2].Fullname));
            // Letter 1 is not stored, so it keeps its path and gets no document id.
            Assert.Equal(kept, massLetter[1].Fullname);
            Assert.Null(massLetter[1].MetaData.Check("010995"));
        }

        [Fact]
        public void CaptionIsBlankOnlyForAMassLetterOfTheKanContext()
        {
            // KANCountTextPart=1 in the batch is the only difference between the two mass letters.
            var kanLetter = OpenMassLetter("KANCountTextPart=1", "020001=10001");
            var plainLetter = OpenMassLetter("", "020001=10001");

            var kanExtension = new ExtensionContextMassLetterUI();
            kanExtension.Initialize(kanLetter);
            kanExtension.ExtendAdminDialogue(out string kanCaption, out EventHandler kanHandler);
            var plainExtension = new ExtensionContextMassLetterUI();
            plainExtension.Initialize(plainLetter);
            // Neither handler is called; only the captions are compared.
            plainExtension.ExtendAdminDialogue(out string plainCaption, out EventHandler plainHandler);

            Assert.Equal(string.Empty, kanCaption);
            Assert.Equal("In Dokumentenmanagement ablegen", plainCaption);
        }
    }
}
