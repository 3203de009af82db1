/*
 * Drives the add-in through a separate host process started by OfficeHostRunner and checks the
 * lines that process prints: ribbon controls with label, tooltip and enabled state, pressed
 * buttons, and properties written to a mail. Setup values are written to the shared configuration
 * database before a run and taken back afterwards. The class is in the "Archive session"
 * collection, so xUnit runs it one test at a time together with the other classes of that
 * collection.
 */
using System.IO;
using Xunit;

namespace Enterprise.Tests.P013
{
    /// <summary>
    /// The add-in as the Office host joins it: connected by ProgID, asked for its ribbon, its
    /// tooltips, images and button states, a button pressed, disconnected, and the mail send mode.
    /// </summary>
    [Collection("Archive session")]
    public class AddInTests
    {
        [Fact]
        public void Word_AttachesAndShowsTheRibbonWithGermanTips()
        {
            string folder = OfficeHostRunner.WorkFolder("p013-e1");
            string letter = Path.Combine(folder, "letter.docx");
            File.WriteAllText(letter, "Dear client,\r\n");

            // The second argument names what the host does: "ribbon" lists the controls, a button
            // name presses that button, and a comma-separated list runs its steps in order.
            string output = OfficeHostRunner.Run(out int exitCode, "Word", "ribbon", letter);

            Assert.Equal(0, exitCode);
            Assert.Contains("control cmdQuery: label 'Query', tip 'Dokumente aus PELDEREL öffnen', enabled True", output);
            Assert.Contains("control cmdInsertLink: label 'Insert link', tip 'Fügt einen Verweis zu einem PELDEREL Dokument hinzu'", output);
            Assert.Contains("document " + letter + " saved True", output);
        }

        [Fact]
        public void Tooltips_AreEnglishWhenTheSetupSaysSo_AndEachHostGetsItsRibbon()
        {
            string folder = OfficeHostRunner.WorkFolder("p013-english");
            string sheet = Path.Combine(folder, "sheet.xlsx");
            File.WriteAllText(sheet, "a;b\r\n");
            // The Language value switches tooltips to English; it is deleted in finally so later
            // runs see the German tips again.
            OfficeHostRunner.SetSetup("Excel", "Language", "English");
            try
            {
                string excel = OfficeHostRunner.Run(out int exitCode, "Excel", "ribbon", sheet);
                Assert.Equal(0, exitCode);
                Assert.Contains("tip 'Archive active document as a new PELDEREL document'", excel);
            }
            finally
            {
                OfficeHostRunner.SetSetup("Excel", "Language", null);
            }
            string presentation = Path.Combine(folder, "talk.pptx");
            File.WriteAllText(presentation, "slides");
            // The Language value was written only to the Excel section and is already deleted, so
            // this host shows the German tip.
            string powerPoint = OfficeHostRunner.Run(out int pptExit, "PowerPoint", "ribbon", presentation);
            Assert.Contains("control cmdArchiveNew:", powerPoint);
            Assert.Contains("tip 'Aktives Dokument als neues PELDEREL Dokument archivieren'", powerPoint);
        }

        [Fact]
        public void Outlook_ButtonsTheSetupDoesNotShowAreDisabledAndNotPressed()
        {
            string folder = OfficeHostRunner.WorkFolder("p013-disabled");
            string mail = Path.Combine(folder, "mail.msg");
            // This first run only creates the mail file that the next run opens; its exit code is
            // discarded.
            OfficeHostRunner.Run(out int _, "Outlook", "newmail", mail, "Offer", "client@example.com", "Text");
            OfficeHostRunner.SetSetup("Outlook", "ShowArchiveButton", "FALSE");
            try
            {
                string output = OfficeHostRunner.Run(out int exitCode, "Outlook", "cmdArchive", mail);
                // Exit code 1 means the pressed button did not act: it is listed as disabled, and
                // no archived property is written to the mail.
                Assert.Equal(1, exitCode);
                Assert.Contains("control cmdArchive: label 'Archive', tip 'Aktives Dokument in PELDEREL archivieren', enabled False", output);
                Assert.Contains("button cmdArchive is disabled", output);
                Assert.DoesNotContain("SaperionOiIsArchived", output);
            }
            finally
            {
                // The value is set back to "TRUE" so later runs show the archive button again.
                OfficeHostRunner.SetSetup("Outlook", "ShowArchiveButton", "TRUE");
            }
        }

        [Fact]
        public void SentMail_IsArchivedOnlyAfterTheSendModeToggle()
        {
            string folder = OfficeHostRunner.WorkFolder("p013-send");
            string mail = Path.Combine(folder, "sent.msg");
            OfficeHostRunner.Run(out int _, "Outlook", "newmail", mail, "Sent offer", "client@example.com", "Offer sent.");
            OfficeHostRunner.SetSetup("Outlook", "SendMode", "SendMessageOnly");

            // With SendMessageOnly set, a plain send leaves the mail without the archived
            // property.
            string sendOnly = OfficeHostRunner.Run(out int sendOnlyExit, "Outlook", "send", mail, "--ribbon=Microsoft.Outlook.Mail.Compose");
            Assert.Contains("control cmdShowSendMode: label 'Nur senden'", sendOnly);
            Assert.DoesNotContain("SaperionOiIsArchived", sendOnly);

            // Pressing cmdShowSendMode before sending switches the mode, so this send archives the
            // mail and writes the archived property as True.
            string toggled = OfficeHostRunner.Run(out int exitCode, "Outlook", "cmdShowSendMode,send", mail, "--ribbon=Microsoft.Outlook.Mail.Compose");
            Assert.Equal(0, exitCode);
            Assert.Contains("press cmdShowSendMode -> OnActionTb", toggled);
            Assert.Contains("property SaperionOiIsArchived = True", toggled);
        }

        [Fact]
        public void UnknownButton_IsNotPressed()
        {
            string folder = OfficeHostRunner.WorkFolder("p013-unknown");
            string letter = Path.Combine(folder, "letter.docx");
            File.WriteAllText(letter, "text");

            string output = OfficeHostRunner.Run(out int exitCode, "Word", "cmdOpenConfig", letter);

            // A button that the ribbon does not offer makes the host exit with 1 and print why.
            Assert.Equal(1, exitCode);
            Assert.Contains("button cmdOpenConfig is not on the ribbon", output);
        }
    }
}
