using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Enterprise.Tests.P007;
using Enterprise.Tests.P010;
using Enterprise.Tests.P013;
using Xunit;

namespace Enterprise.Tests.P001
{
    /// <summary>
    /// The Office adapters' jobs pressed from the Office host stand-in: query and open, archive
    /// as a new document, add as a revision, insert a link, Outlook bulk archiving.
    /// </summary>
    [Collection("Archive session")]
    public class OfficeAdapterJobTests
    {
        private const string ExcelProfile = "MsOffice.Excel.Archive.1";

        [Fact]
        public void ArchiveNew_FilesTheLetterAndWritesTheDmsPropertiesIntoIt()
        {
            string letter = Letter("p001-e3", "offer-e3.docx");

            string output = OfficeHostRunner.Run(out int exitCode, "Word", "cmdArchiveNew", letter);

            Assert.Equal(0, exitCode);
            Assert.Contains("press cmdArchiveNew -> ArchiveNew", output);
            Assert.Contains("property PELDEREL_BETREFF = offer-e3.docx", output);
            Assert.DoesNotContain("dialog ", output);
        }

        [Fact]
        public void Query_OpensTheHitThePersonPicks_WithItsDmsProperties()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            OfficeHostRunner.Run(out int _, "Word", "cmdArchiveNew", Letter("p001-e2-older", "older-" + tag + ".docx"));
            OfficeHostRunner.Run(out int _, "Word", "cmdArchiveNew", Letter("p001-e2-newer", "newer-" + tag + ".docx"));

            string output = OfficeHostRunner.Run(out int exitCode, "Word", "cmdQuery", "--query=BETREFF=*-" + tag + ".docx", "--pick=1");

            Assert.Equal(0, exitCode);
            Assert.Contains("dialog 'Trefferliste SUCHE_SB: 2 Dokumente'", output);
            Assert.Contains("older-" + tag + ".docx saved True\n  property PELDEREL_DOKU_NR = ", output.Replace("\r", ""));
        }

        [Fact]
        public void QueryInExcel_OpensTheFoundWorkbook_NotANewOneFromItAsTemplate()
        {
            string workbook = "prices-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".xlsx";
            OfficeHostRunner.Run(out int _, "Excel", "cmdArchiveNew", Letter("p001-e2-excel", workbook));

            string output = OfficeHostRunner.Run(out int exitCode, "Excel", "cmdQuery", "--query=BETREFF=" + workbook);

            Assert.Equal(0, exitCode);
            Assert.Contains(workbook + " saved True\n  property PELDEREL_DOKU_NR = ", output.Replace("\r", ""));
        }

        [Fact]
        public void AddToDoc_AddsTheLetterAsARevisionOfTheDocumentQueried()
        {
            string target = "target-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".docx";
            OfficeHostRunner.Run(out int _, "Word", "cmdArchiveNew", Letter("p001-e4-target", target));
            string letter = Letter("p001-e4", "revision.docx");

            string output = OfficeHostRunner.Run(out int exitCode, "Word", "cmdArchiveAdd", letter, "--query=BETREFF=" + target);

            Assert.Equal(0, exitCode);
            Assert.Contains("press cmdArchiveAdd -> AddToDoc", output);
            Assert.Contains("property PELDEREL_BETREFF = " + target, output);
            Assert.DoesNotContain("DMS-OI", output);
        }

        [Fact]
        public void InsertLink_PutsADmsLinkIntoTheLetter()
        {
            string linked = "linked-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".docx";
            OfficeHostRunner.Run(out int _, "Word", "cmdArchiveNew", Letter("p001-e5-linked", linked));
            string letter = Letter("p001-e5", "letter.docx");

            string output = OfficeHostRunner.Run(out int exitCode, "Word", "cmdInsertLink", letter, "--query=BETREFF=" + linked);

            Assert.Equal(0, exitCode);
            Assert.DoesNotContain("DMS-OI", output);
            Assert.Contains("  link ", output);
        }

        [Fact]
        public void InsertLink_InOutlook_AttachesALinkToTheDocumentToTheMail()
        {
            string offer = "offer-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".docx";
            OfficeHostRunner.Run(out int _, "Word", "cmdArchiveNew", Letter("p001-e5-outlook", offer));
            string mail = Path.Combine(OfficeHostRunner.WorkFolder("p001-e5-mail"), "offer.msg");
            OfficeHostRunner.Run(out int _, "Outlook", "newmail", mail, "Offer", "client@example.com", "Please see the link.");

            string output = OfficeHostRunner.Run(out int exitCode, "Outlook", "cmdInsertLink", mail, "--ribbon=Microsoft.Outlook.Mail.Compose", "--query=BETREFF=" + offer);

            Assert.Equal(0, exitCode);
            Assert.DoesNotContain("Statuscode", output);
            Assert.Matches(@"^  attachment \d+_" + offer + @" \(\d+_" + offer + @"\.DLK\)$", output.Replace("\r", "").Split('\n').Single(l => l.StartsWith("  attachment ")));
        }

        [Fact]
        public void ShowDocumentMetadata_ListsTheCustomPropertiesOfTheWorkbookBeingArchived()
        {
            string workbook = Path.Combine(OfficeHostRunner.WorkFolder("p001-e7"), "prices.xlsx");
            File.WriteAllText(workbook, "Artikel;Preis\r\n");
            File.WriteAllText(workbook + ".office.xml", "<document><custom name=\"Kategorie\" type=\"4\">Preisliste</custom></document>");
            Directory.CreateDirectory(OfficeHostRunner.UserConfigFolder);
            string settings = Path.Combine(OfficeHostRunner.UserConfigFolder, "DMSClassicOISettings.xml");
            File.WriteAllText(settings, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "010_TorderelPeldeRelAppComponentsBas", "config", "DMSClassicOISettings.xml"))
                .Replace("<ShowDocumentMetadata>false<", "<ShowDocumentMetadata>true<"));
            string fieldCount = OiUseCaseRuleTests.Scalar("select value from sap_ini where section = @p0 and key = 'FieldCount'", ExcelProfile);
            string output;
            try
            {
                OiSettingsAndProfilesTests.Ini(ExcelProfile, "SaperionField.2", "WI_BEZ");
                OiSettingsAndProfilesTests.Ini(ExcelProfile, "SourceType.2", "Property");
                OiSettingsAndProfilesTests.Ini(ExcelProfile, "Source.2", "Kategorie");
                OiSettingsAndProfilesTests.Ini(ExcelProfile, "FieldCount", "2");
                output = OfficeHostRunner.Run(out int _, "Excel", "cmdArchiveNew", workbook);
            }
            finally
            {
                File.Delete(settings);
                OiSettingsAndProfilesTests.Ini(ExcelProfile, "FieldCount", fieldCount);
            }

            Assert.Contains("dialog 'Dokument-Metadaten': Anwendung: Microsoft Excel\nDokument: " + workbook + "\nZusatzinformation: <keine Angabe>\nMetadaten:\n    Kategorie = Preisliste -> OK",
                output.Replace("\r", ""));
        }

        [Fact]
        public void ArchiveNew_InExcel_MapsANumberCustomPropertyToItsField()
        {
            string workbook = Letter("p001-e3-excel", "stock-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".xlsx");
            File.WriteAllText(workbook + ".office.xml", "<document><custom name=\"Kategorie\" type=\"1\">42</custom></document>");

            OfficeHostRunner.Run(out int exitCode, "Excel", "cmdArchiveNew", workbook);

            Assert.Equal(0, exitCode);
            Assert.Equal("42", OiUseCaseRuleTests.Scalar("select wi_bez from i_archiv where betreff = @p0", Path.GetFileName(workbook)));
        }

        [Fact]
        public void ArchiveFromExplorer_FilesEverySelectedMail_ButNotOneTheMailArchiveFiledAlready()
        {
            string folder = OfficeHostRunner.WorkFolder("p001-e6");
            string first = Path.Combine(folder, "first.msg");
            string second = Path.Combine(folder, "second.msg");
            string attachment = Path.Combine(folder, "note.txt");
            File.WriteAllText(attachment, "attached");
            OfficeHostRunner.Run(out int _, "Outlook", "newmail", first, "Offer", "client@example.com", "Offer attached.", attachment);
            OfficeHostRunner.Run(out int _, "Outlook", "newmail", second, "Reminder", "client@example.com", "Reminder.");
            string filed = Path.Combine(folder, "filed.msg");
            XElement mail = XElement.Load(second);
            mail.Add(new XElement("property", new XAttribute("name", "DOCID"), new XAttribute("type", 1), "4711"));
            mail.Save(filed);

            string output = OfficeHostRunner.Run(out int exitCode, "Outlook", "cmdArchive", first, second, filed);

            Assert.Equal(0, exitCode);
            Assert.Contains("mail Offer (" + first + ") saved False\n  property SaperionOiIsArchived = True", output.Replace("\r", ""));
            Assert.Contains("mail Reminder (" + second + ") saved False\n  property SaperionOiIsArchived = True", output.Replace("\r", ""));
            Assert.Contains("dialog 'PELDEREL classic Office Integration': Dieses Mail wurde bereits", output);
            Assert.DoesNotContain("mail Reminder (" + filed + ") saved False", output);
        }

        [Fact]
        public void ArchiveFromExplorer_AMailThatCannotBeSaved_IsReportedAndNotMarkedArchived()
        {
            string subject = "unsaved-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string mail = Path.Combine(OfficeHostRunner.WorkFolder("p001-e6-unsaved"), "mail.msg");
            OfficeHostRunner.Run(out int _, "Outlook", "newmail", mail, subject, "client@example.com", "Text.");
            // the mail is saved into the temporary folder under its subject: a folder of that name fails every attempt
            string blocked = Path.Combine(Path.GetTempPath(), "Saperion", "Office", subject + ".MSG");
            Directory.CreateDirectory(blocked);
            string output;
            try
            {
                output = OfficeHostRunner.Run(out int _, "Outlook", "cmdArchive", mail);
            }
            finally
            {
                Directory.Delete(blocked);
            }

            Assert.Contains("konnte nicht erfolgreich gespeichert werden", output);
            Assert.DoesNotContain("SaperionOiIsArchived", output);
        }

        [Fact]
        public void Archive_WithNoDocumentOpen_TellsThePersonAndFilesNothing()
        {
            string output = OfficeHostRunner.Run(out int exitCode, "Word", "cmdArchiveNew");

            Assert.Equal(0, exitCode);
            Assert.Contains("dialog 'PELDEREL classic Office Integration': Es ist kein Dokument zur Ablage vorhanden!", output);
            Assert.DoesNotContain("document ", output);
        }

        private static string Letter(string folderName, string name)
        {
            string letter = Path.Combine(OfficeHostRunner.WorkFolder(folderName), name);
            File.WriteAllText(letter, "Dear client,\r\nplease find our offer.\r\n");
            return letter;
        }
    }
}
