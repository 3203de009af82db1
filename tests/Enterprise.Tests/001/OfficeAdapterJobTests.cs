using System.IO;
using System.Linq;
using System.Xml.Linq;
using Enterprise.Tests.P013;
using Xunit;

namespace Enterprise.Tests.P001
{
    /// <summary>
    /// The Office adapters' jobs pressed from the Office host stand-in: query and open (E2), archive
    /// as a new document (E3), add as a revision (E4), insert a link (E5), Outlook bulk archiving (E6).
    /// </summary>
    [Collection("Archive session")]
    public class OfficeAdapterJobTests
    {
        [Fact]
        public void E3_ArchiveNew_FilesTheLetterAndWritesTheDmsPropertiesIntoIt()
        {
            string letter = Letter("p001-e3", "offer-e3.docx");

            string output = OfficeHostRunner.Run(out int exitCode, "Word", "cmdArchiveNew", letter);

            Assert.Equal(0, exitCode);
            Assert.Contains("press cmdArchiveNew -> ArchiveNew", output);
            Assert.Contains("property PELDEREL_BETREFF = offer-e3.docx", output);
            Assert.DoesNotContain("dialog ", output);
        }

        [Fact]
        public void E2_Query_OpensTheFoundDocumentInWord()
        {
            string letter = Letter("p001-e2", "start.docx");
            OfficeHostRunner.Run(out int _, "Word", "cmdArchiveNew", letter);

            string output = OfficeHostRunner.Run(out int exitCode, "Word", "cmdQuery", letter);

            Assert.Equal(0, exitCode);
            string[] documents = output.Split('\n').Where(l => l.StartsWith("document ")).ToArray();
            Assert.Equal(2, documents.Length);
            Assert.DoesNotContain("dialog ", output);
        }

        [Fact]
        public void E4_AddToDoc_AddsTheLetterAsARevision()
        {
            string letter = Letter("p001-e4", "revision.docx");

            string output = OfficeHostRunner.Run(out int exitCode, "Word", "cmdArchiveAdd", letter);

            Assert.Equal(0, exitCode);
            Assert.Contains("press cmdArchiveAdd -> AddToDoc", output);
            Assert.Contains("property PELDEREL_BETREFF = ", output);
            Assert.DoesNotContain("dialog ", output);
        }

        [Fact]
        public void E5_InsertLink_PutsADmsLinkIntoTheLetter()
        {
            string letter = Letter("p001-e5", "linked.docx");

            string output = OfficeHostRunner.Run(out int exitCode, "Word", "cmdInsertLink", letter);

            Assert.Equal(0, exitCode);
            Assert.DoesNotContain("dialog ", output);
            Assert.Contains("  link ", output);
        }

        [Fact]
        public void E6_ArchiveFromExplorer_FilesEverySelectedMail_ButNotOneTheMailArchiveFiledAlready()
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
