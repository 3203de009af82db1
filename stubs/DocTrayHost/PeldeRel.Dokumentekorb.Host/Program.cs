// Stand-in for the document-tray host program. Usage: DocTrayHost <verb> [arguments]
//   connect                 connect the plug-in, list its import folders and live-OCR targets,
//                           hand the viewer extension an OCR result
//   globalsettings          show the global settings page in the settings window; OK runs the
//                           page's save action (as the page's own save button does), then the saved
//                           settings are printed
//   masksettings [role] [page id]
//                           sign in with the role (default Administrator), load the plug-in's
//                           settings pages into the settings window (tree of mask parts and their
//                           configurations), select the page, OK saves, then the tree is printed
//   indexmask <file> [provider]
//                           open the index mask (default IndexMaskProvider) in a window, point
//                           it at a tray document made from the file (its analyser and ZUGFeRD data
//                           read from <file>.analyser.xml / <file>.zugferd.xml), OK archives it
//   companymask <file>      the same with the company mask and its extenders
// Each verb prints what the plug-in answers; the exit code is 0 when the job ran, 1 when it failed,
// 2 on a wrong command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Torderel.Framework.Windows.Forms;
using System.Windows.Forms;
using PeldeRel.Dokumentekorb.Common;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework.MicroParts.SettingsDialog;
using Torderel.Framework.SettingsModel;

namespace PeldeRel.Dokumentekorb.Host
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("Usage: DocTrayHost connect [ocr text] | globalsettings | masksettings [role] [page id]");
                return 2;
            }

            using (var host = new TrayHost())
            {
                switch (args[0].ToLowerInvariant())
                {
                    case "connect":
                        return Connect(host, args.Length > 1 ? args[1] : "live OCR text");
                    case "masksettings":
                        return MaskSettings(host, args.Length > 1 ? args[1] : "Administrator", args.Length > 2 ? args[2] : null);
                    case "indexmask":
                        if (args.Length < 2)
                            break;
                        return IndexMask(host, args[1], args.Length > 2 ? args[2] : "IndexMaskProvider");
                    case "associationmask": return AssociationMask.Run(host, args);
                    case "companymask": return args.Length < 2 ? 2 : IndexMask(host, args[1], "CompanyMaskProvider");
                    case "globalsettings":
                        return GlobalSettings(host);
                    default:
                        Console.Error.WriteLine("Unknown verb " + args[0]);
                        return 2;
                }
            }
            Console.Error.WriteLine("Usage: DocTrayHost indexmask <file> [provider]");
            return 2;
        }

        private static int Connect(TrayHost host, string ocrText)
        {
            Console.WriteLine("Plug-ins connected: " + string.Join(", ", host.PlugIns.Select(p => p.GetType().FullName)));
            foreach (var import in host.GetExtensions<IDocTrayImportExtension>())
            {
                foreach (var folder in import.GetPlugInImportFolders())
                    Console.WriteLine("Import folder: " + folder.Path + " masks " + string.Join(";", folder.FileMasks) + " (" + folder.UserHintImportBehavior + ")"
                                      + (folder.BackupPath == null ? string.Empty : " backup " + folder.BackupPath));
            }

            var listener = host.RootWorkItem.Items.AddNew<OcrNoteListener>();
            foreach (var viewer in host.GetExtensions<IDocTrayViewerExtension>())
            {
                foreach (var target in viewer.GetLiveOcrTargets())
                {
                    Console.WriteLine("Live-OCR target: " + target.Key + " = " + target.Value);
                    viewer.ProcessLiveOcrResult(target.Key, ocrText);
                }
                Console.WriteLine("OCR note event: " + (listener.LastNote ?? "(none)"));
            }
            return 0;
        }
    
        private static int IndexMask(TrayHost host, string file, string providerName)
        {
            var listener = new MessageListener();
            var form = host.MainWindow;
            form.Text = "Dokumentenkorb - " + Path.GetFileName(file);
            {
                var workspace = new DeckWorkspace { Dock = DockStyle.Fill };
                var ok = new Button { Text = "Ablegen", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.Add(workspace);
                form.Controls.Add(ok);
                var provider = host.ShowIndexMask(providerName, workspace, listener);
                // The tray sizes its index-mask pane once the window is up (the mask measures only visible fields)
                // and selects the document there, when the mask has loaded its lists.
                var document = host.OpenDocument(file);
                form.Shown += (sender, e) => { form.Height += 1; provider.ShowIndex(document); };
                if (form.ShowDialog() != DialogResult.OK)
                    return 0;
                var archived = provider.Archive(new List<ITrayDocument> { document });
                Console.WriteLine("Archived: " + archived.Count + " document(s)");
                return archived.Count == 1 ? 0 : 1;
            }
        }

        private static int GlobalSettings(TrayHost host)
        {
            var workItem = host.RunWorkItem("Torderel.PeldeRel.DocTrayPlugIn.Workflow.GlobalSettingsWorkItem");
            var view = workItem.Items.Select(i => i.Value).OfType<Control>().Single();
            using (var form = new Form { Text = "Globale Einstellungen", Width = 640, Height = 400, StartPosition = FormStartPosition.CenterScreen })
            {
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                view.Dock = DockStyle.Fill;
                form.Controls.Add(view);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog() == DialogResult.OK && !host.ActionManager.Execute("PeldeRel.Dokumentekorb.DiagPro.PlugIn.ActionKey.SaveGlobalSettings"))
                    return 1;
            }

            var settings = host.RootWorkItem.Services.Get<ISettingsManager>(true).ReadSettings<GlobalSettings>("PeldeRel.Dokumentekorb.SettingsContext.Enterprise", "PeldeRel.Settings.GlobalSettings");
            Console.WriteLine("Saved settings: UseLegacyBetreff=" + settings.UseLegacyBetreff + ", EnableEditBetreff=" + settings.EnableEditBetreff + ", IsDirty=" + settings.IsDirty);
            return 0;
        }
    
        private static int MaskSettings(TrayHost host, string role, string pageId)
        {
            host.SignIn(Environment.UserName, role);
            var extension = host.GetExtensions<IDocTraySettingsExtension>().Single();
            var root = new SettingsDialogItem("PeldeRel.Dokumentekorb", "Dokumentenkorb", null, null);
            extension.LoadSettingsWorkItems(root);
            var pages = Flatten(root).Where(i => i.SmartPart != null).ToList();
            foreach (var item in Flatten(root).Skip(1))
                Console.WriteLine(item.Key + ": " + item.Description);
            if (pages.Count == 0)
            {
                Console.WriteLine("No settings pages for role " + role + ".");
                extension.DisposeSettingsWorkItems();
                return 0;
            }

            var page = pages.FirstOrDefault(p => p.Key == pageId) ?? pages[0];
            extension.UpdateSettingsPage(page.Key);
            page.WorkItem.Activate();
            var view = (Control)page.SmartPart;
            DialogResult result;
            using (var form = new Form { Text = "Einstellungen - " + page.Description, Width = 900, Height = 700, StartPosition = FormStartPosition.CenterScreen })
            {
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                view.Dock = DockStyle.Fill;
                form.Controls.Add(view);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                result = form.ShowDialog();
                form.Controls.Remove(view);
            }

            if (result == DialogResult.OK)
                extension.SaveSettings();
            Console.WriteLine((result == DialogResult.OK ? "Saved page " : "Closed page ") + page.Key);
            extension.DisposeSettingsWorkItems();
            return 0;
        }

        private static IEnumerable<SettingsDialogItem> Flatten(SettingsDialogItem item)
        {
            yield return item;
            foreach (var child in item.Items.SelectMany(Flatten))
                yield return child;
        }
    }
}
