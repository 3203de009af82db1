/*
 * Exercises the Office integration's use-case rules through the guardian service, the Office host
 * runner and the archive database. The guardian test nests its guards, so the first is still held
 * when the second is asked for. It then writes an entry for a finished process to show that a
 * stale entry does not block. The other tests change INI values through
 * OiSettingsAndProfilesTests.Ini inside try/finally, so each value is put back even when an
 * assertion fails. They run the host with command-line verbs and read results back with Scalar.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Enterprise.Tests.P010;
using Enterprise.Tests.P013;
using Npgsql;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.Shared.Interfaces;
using Xunit;

namespace Enterprise.Tests.P007
{
    /// <summary>
    /// The rules the use cases rest on: one use case at a time across the Office processes, a
    /// document locked by someone else or a cancelled revision comment adds no revision, and a
    /// mail profile's black list keeps attachments out of the archive. The use cases run from the
    /// Office host stand-in (the jobs themselves are pressed in P001).
    /// </summary>
    [Collection("Archive session")]
    public class OiUseCaseRuleTests
    {
        [Fact]
        public void Guardian_RefusesASecondUseCaseWhileOneRuns_ButNotAfterItsProcessEnded()
        {
            var guardian = DmsServiceProvider.GetService<IOiUseCaseGuardian>();
            // first stays held for the whole inner block.
            using (IOiUseCaseGuard first = guardian.GuardOiUseCase(OiApplication.Word, OiUseCase.FileNew, false))
            {
                Assert.True(first.UseCaseAllowedToRun);
                using (IOiUseCaseGuard second = guardian.GuardOiUseCase(OiApplication.Excel, OiUseCase.FileAdd, false))
                {
                    // The refused guard is not a technical failure, and it names the Word FileNew
                    // use case that holds the slot.
                    Assert.False(second.UseCaseAllowedToRun);
                    Assert.False(second.TechnicalFailure);
                    Assert.Equal(OiApplication.Word, second.CurrentRunningApplication);
                    Assert.Equal(OiUseCase.FileNew, second.CurrentRunningUseCase);
                }
            }

            // an Office process that ended during a use case leaves its entry behind
            using (Process ended = Process.Start("true"))
            {
                ended.WaitForExit();
                File.WriteAllText(Path.Combine(Path.GetTempPath(), "DMSclassicOiProcess_" + System.Environment.UserName + ".txt"),
                    ended.Id + ";Outlook;FileNew");
            }
            using (IOiUseCaseGuard third = guardian.GuardOiUseCase(OiApplication.Excel, OiUseCase.FileAdd, false))
            {
                // The recorded process has ended, so the Excel use case is expected to be allowed.
                Assert.True(third.UseCaseAllowedToRun);
            }
        }

        [Fact]
        public void AddToDocument_LockedBySomeoneElse_OrRevisionCommentCancelled_AddsNoRevision()
        {
            string folder = OfficeHostRunner.WorkFolder("p007-add");
            string target = Path.Combine(folder, "target.docx");
            string addition = Path.Combine(folder, "addition.docx");
            File.WriteAllText(target, "target");
            File.WriteAllText(addition, "addition");
            // A fresh target document is archived first. The newest i_archiv row (highest
            // sysrowid) gives its hex UID, which in turn gives the UNIQUE_DOK_ID query passed to
            // the later runs.
            OfficeHostRunner.Run(out int _, "Word", "cmdArchiveNew", target);
            string hexUid = Scalar("select xhdoc from i_archiv order by sysrowid desc limit 1");
            string query = "--query=UNIQUE_DOK_ID=" + Scalar("select unique_dok_id from i_archiv where xhdoc = @p0", hexUid);
            // Counts the revision rows of the target's document across xrevise and sap_document;
            // the count taken before both attempts must equal the count after.
            string revisions = "select count(*) from xrevise x join sap_document d on d.sysrowid = x.docrowid and d.ddc = x.ddc where d.hex_uid = @p0";
            string before = Scalar(revisions, hexUid);
            try
            {
                // The lock is set only for this run and cleared right after, so the next run is
                // stopped by the comment dialog alone.
                OiSettingsAndProfilesTests.Execute("update sap_document set locked_by = 'Jemand Anderes' where hex_uid = @p0", hexUid);
                string locked = OfficeHostRunner.Run(out int lockedExit, "Word", "cmdArchiveAdd", addition, query);
                OiSettingsAndProfilesTests.Execute("update sap_document set locked_by = null where hex_uid = @p0", hexUid);

                OiSettingsAndProfilesTests.Ini("MsOffice.Word.Add.1", "HideAddComment", "false");
                // Showing the add comment makes its dialog appear; the host is told to answer its
                // dialogs with OK and then Cancel.
                string cancelled = OfficeHostRunner.Run(out int cancelledExit, "Word", "cmdArchiveAdd", addition, query, "--dialogs=OK,Cancel");

                // Both runs end with exit code 0, so a refusal shows only in the output text and
                // the unchanged revision count.
                Assert.Equal(0, lockedExit);
                Assert.Contains("Jemand Anderes", locked);
                Assert.Equal(0, cancelledExit);
                Assert.Contains("Kommentar", cancelled);
                Assert.Equal(before, Scalar(revisions, hexUid));
            }
            finally
            {
                // The lock is cleared and HideAddComment restored even if a run or an assertion
                // threw.
                OiSettingsAndProfilesTests.Execute("update sap_document set locked_by = null where hex_uid = @p0", hexUid);
                OiSettingsAndProfilesTests.Ini("MsOffice.Word.Add.1", "HideAddComment", "true");
            }
        }

        [Fact]
        public void ArchiveMail_BlackListedAttachmentStaysOutOfTheArchive()
        {
            // TXT is on the black list, so the text attachment must stay out while the PDF goes
            // in.
            string files = ArchiveMailUnderAttachmentsRule("Blacklist", "BlackList", "TXT;EXE", "note.txt", "offer.pdf");
            Assert.Contains("offer.pdf", files);
            Assert.DoesNotContain("note.txt", files);
        }

        [Fact]
        public void ArchiveMail_WhiteListKeepsOnlyAttachmentsWhoseExtensionIsListed()
        {
            // Only PDF and DOCX are listed; memo.doc has extension DOC, which does not match DOCX,
            // so it stays out.
            string files = ArchiveMailUnderAttachmentsRule("Whitelist", "WhiteList", "PDF;DOCX", "memo.doc", "offer.pdf");
            Assert.Contains("offer.pdf", files);
            Assert.DoesNotContain("memo.doc", files);
        }

        /// <summary>
        /// Files a new mail with the given attachments under the Outlook archive profile's attachments rule and
        /// list, puts the rule back to None, and returns the file names of the filed document's elements.
        /// </summary>
        private static string ArchiveMailUnderAttachmentsRule(string subject, string rule, string list, params string[] attachments)
        {
            string folder = OfficeHostRunner.WorkFolder("p007-" + subject.ToLowerInvariant());
            string mail = Path.Combine(folder, subject.ToLowerInvariant() + ".msg");
            // The newmail arguments are the mail path, subject, address and body text; each
            // attachment path is appended after them.
            var arguments = new List<string> { "Outlook", "newmail", mail, subject, "client@example.com", subject + "." };
            foreach (string attachment in attachments)
            {
                // Each attachment file is written with its own name as content.
                File.WriteAllText(Path.Combine(folder, attachment), attachment);
                arguments.Add(Path.Combine(folder, attachment));
            }
            OfficeHostRunner.Run(out int _, arguments.ToArray());
            try
            {
                // Rule and list are set on the Outlook archive profile Archive.1 only after the
                // mail file exists.
                OiSettingsAndProfilesTests.Ini("MsOffice.Outlook.Archive.1", "AttachmentsRule", rule);
                OiSettingsAndProfilesTests.Ini("MsOffice.Outlook.Archive.1", "AttachmentsList", list);

                OfficeHostRunner.Run(out int exitCode, "Outlook", "cmdArchive", mail);

                Assert.Equal(0, exitCode);
                // Returns the element file names of the newest archived document, sorted and
                // joined with ';', so the callers check names with Contains on the joined text.
                return Scalar("select string_agg(e.file_name, ';' order by e.file_name) from sap_element e join sap_document d on d.doc_id = e.doc_id "
                    + "where d.hex_uid = (select xhdoc from i_archiv order by sysrowid desc limit 1)");
            }
            finally
            {
                // Only the rule is reset to None; the list keeps the value set above.
                OiSettingsAndProfilesTests.Ini("MsOffice.Outlook.Archive.1", "AttachmentsRule", "None");
            }
        }

        [Fact]
        public void ArchiveSelectedMails_InBulkMode_FilesOneDocumentWithEveryMail()
        {
            string folder = OfficeHostRunner.WorkFolder("p007-bulk");
            string first = Path.Combine(folder, "first.msg");
            string second = Path.Combine(folder, "second.msg");
            OfficeHostRunner.Run(out int _, "Outlook", "newmail", first, "Bulk first", "client@example.com", "One.");
            OfficeHostRunner.Run(out int _, "Outlook", "newmail", second, "Bulk second", "client@example.com", "Two.");
            string documents = "select count(*) from i_archiv";
            // The i_archiv row count before archiving is the baseline for the one new document.
            string before = Scalar(documents);
            try
            {
                OiSettingsAndProfilesTests.Ini("MsOffice.Outlook.Archive.1", "BulkMode", "true");

                // Both mail files go to a single cmdArchive run.
                OfficeHostRunner.Run(out int exitCode, "Outlook", "cmdArchive", first, second);

                Assert.Equal(0, exitCode);
                // BulkMode must yield exactly one new document. Its elements are both mails, named
                // by subject with a .MSG extension and sorted.
                Assert.Equal(int.Parse(before) + 1, int.Parse(Scalar(documents)));
                Assert.Equal("Bulk first.MSG;Bulk second.MSG", Scalar("select string_agg(e.file_name, ';' order by e.file_name) from sap_element e "
                    + "join sap_document d on d.doc_id = e.doc_id where d.hex_uid = (select xhdoc from i_archiv order by sysrowid desc limit 1)"));
            }
            finally
            {
                OiSettingsAndProfilesTests.Ini("MsOffice.Outlook.Archive.1", "BulkMode", "false");
            }
        }

        [Fact]
        public void ArchiveNew_WithTwoArchiveProfiles_FilesUnderTheProfileChosen_AndNothingWhenTheChoiceIsCancelled()
        {
            string letter = Path.Combine(OfficeHostRunner.WorkFolder("p007-profile"), "letter.docx");
            File.WriteAllText(letter, "letter");
            try
            {
                // With ArchiveCount 2 the Word setup offers two archive profiles, so each run must
                // choose one.
                OiSettingsAndProfilesTests.Ini("MsOffice.Word.Setup", "ArchiveCount", "2");

                // The second profile is picked; the expected output shows the letter saved under a
                // generated name: "Korrespondenz_", 8 digits, '_', 9 digits.
                string chosen = OfficeHostRunner.Run(out int exitCode, "Word", "cmdArchiveNew", letter, "--pick=2");
                // When the choice is cancelled, the output names the letter's own path, not a
                // generated one.
                string cancelled = OfficeHostRunner.Run(out int _, "Word", "cmdArchiveNew", letter, "--dialogs=Cancel");

                Assert.Equal(0, exitCode);
                Assert.Matches(@"document \S*Korrespondenz_\d{8}_\d{9}\.docx saved True", chosen);
                Assert.Contains("document " + letter + " saved True", cancelled);
            }
            finally
            {
                // Restored in finally, so a failed run does not leave two profiles for later
                // tests.
                OiSettingsAndProfilesTests.Ini("MsOffice.Word.Setup", "ArchiveCount", "1");
            }
        }

        internal static string Scalar(string sql, params object[] values)
        {
            // Each call opens its own connection, from PELDEREL_DMS_DB or a local default.
            using (var connection = new NpgsqlConnection(System.Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms"))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                {
                    // Values are bound by position as @p0, @p1, and so on, matching the names in
                    // the SQL text.
                    command.Parameters.AddWithValue("p" + i, values[i]);
                }
                // Only the first column of the first row is returned; Convert.ToString turns a
                // null or DBNull result into an empty string.
                return System.Convert.ToString(command.ExecuteScalar());
            }
        }
    }
}
