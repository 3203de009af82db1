// Stand-in for the Office host programs. It does what Word, Excel, PowerPoint or Outlook do for a
// COM add-in: start the application, create the add-in by its ProgID, call OnConnection, fetch the
// ribbon XML by GetCustomUI, call the ribbon's callbacks (onLoad, labels, tips, images, enabled
// states), then open the named files and press one named button (its onAction callback), and at
// the end disconnect the add-in. Usage:
//   OfficeHost <Word|Excel|PowerPoint|Outlook> <button-id[,button-id...]|ribbon|send|newmail> [file ...] [--ribbon=<id>] [--pressed]
// A disabled button (its getEnabled callback answers false) is not pressed.
// Outlook: the .msg files become the explorer's selection; with a mail ribbon (--ribbon=Microsoft.Outlook.Mail.Read)
// the first one is open in an inspector. "send" puts each mail into Sent Items, as sending does.
// "newmail <file.msg> <subject> <to> <body> [attachment ...]" writes a mail file.
// --dialogs=<OK|Cancel|Yes|No>[,...] are the person's answers to the dialogs the add-in shows, in turn, the last
// for every later one (default OK).
// --query=<FIELD>=<value> (repeatable) is what the person enters into that field of a dialog, such as the
// archive client's query window; --pick=<n> picks the n-th row of a dialog's list, such as its hit list or the profile choice.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Torderel.PeldeRel.Shared.Interfaces.Utilities;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Office.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: OfficeHost <Word|Excel|PowerPoint|Outlook> <button-id|ribbon|send|newmail> [file ...] [--ribbon=<id>] [--pressed]");
                return 2;
            }
            string host = args[0];
            string button = args[1];
            string[] files = args.Skip(2).Where(a => !a.StartsWith("--")).ToArray();
            string ribbonId = args.Where(a => a.StartsWith("--ribbon=")).Select(a => a.Substring(9)).FirstOrDefault();
            bool pressed = args.Contains("--pressed");
            string answer = args.Where(a => a.StartsWith("--dialogs=")).Select(a => a.Substring(10)).FirstOrDefault() ?? "OK";
            ILookup<string, string> fields = args.Where(a => a.StartsWith("--query=") && a.IndexOf('=', 8) > 8)
                .ToLookup(a => a.Substring(8, a.IndexOf('=', 8) - 8), a => a.Substring(a.IndexOf('=', 8) + 1));
            int pick = args.Where(a => a.StartsWith("--pick=")).Select(a => int.Parse(a.Substring(7))).FirstOrDefault();

            if (button == "newmail")
            {
                WriteMail(files);
                return 0;
            }
            object application = CreateApplication(host, ref ribbonId);
            DialogAnswerer.Start(answer.Split(',').Select(a => (DialogResult)Enum.Parse(typeof(DialogResult), a, true)).ToArray(), Console.Out, fields, pick);
            return Run(application, host, button, files, ribbonId, pressed, Console.Out);
        }

        /// <summary>Runs the host's part for one button press; returns 0, or 1 when the button is not on the ribbon.</summary>
        public static int Run(object application, string host, string button, string[] files, string ribbonId, bool pressed, TextWriter output)
        {
            bool outlook = application is Outlook.Application;
            string progId = outlook ? "Torderel.PeldeRel.OI.AddIn.OfficeApp.OutlookConnect" : "Torderel.PeldeRel.OI.AddIn.OfficeApp.Connect";
            object addIn = ProgIdActivator.CreateInstance(progId);
            Array custom = new object[0];
            // Office hands a COMAddIn object as the third argument; here the add-in itself stands
            // in for it.
            Call(addIn, "OnConnection", application, ExtensibilityValue(addIn, "ext_ConnectMode", "ext_cm_Startup"), addIn, custom);
            Call(addIn, "OnStartupComplete", custom);

            string xml = (string)Call(addIn, "GetCustomUI", ribbonId);
            output.WriteLine("ribbon {0}: {1} characters", ribbonId, xml.Length);
            int result = 0;
            if (!string.IsNullOrEmpty(xml))
            {
                XElement ui = XElement.Parse(xml);
                string onLoad = (string)ui.Attribute("onLoad");
                if (onLoad != null) { Call(addIn, onLoad, RibbonProxy.Create(addIn, "IRibbonUI", null)); }
                string loadImage = (string)ui.Attribute("loadImage");
                // Only controls sitting directly in a group get their callbacks called; Office
                // also renders controls nested in boxes and button groups.
                foreach (XElement control in ui.Descendants().Where(e => e.Attribute("id") != null && e.Parent?.Name.LocalName == "group"))
                {
                    ShowControl(addIn, control, loadImage, output);
                }
                OpenFiles(application, button, files, outlook, ribbonId);
                foreach (string step in button.Split(','))
                {
                    if (step == "send") { Send(application, files); }
                    else { result |= Press(addIn, ui, step, pressed, output); }
                }
            }
            ReportDocuments(application, output);

            Call(addIn, "OnBeginShutdown", custom);
            Call(addIn, "OnDisconnection", ExtensibilityValue(addIn, "ext_DisconnectMode", "ext_dm_HostShutdown"), custom);
            return result;
        }

        private static object CreateApplication(string host, ref string ribbonId)
        {
            switch (host.ToLowerInvariant())
            {
                case "word":
                    ribbonId = ribbonId ?? "Microsoft.Word.Document";
                    return new Microsoft.Office.Interop.Word.Application();
                case "excel":
                    ribbonId = ribbonId ?? "Microsoft.Excel.Workbook";
                    return new Microsoft.Office.Interop.Excel.Application();
                case "powerpoint":
                    ribbonId = ribbonId ?? "Microsoft.PowerPoint.Presentation";
                    return new Microsoft.Office.Interop.PowerPoint.Application();
                case "outlook":
                    ribbonId = ribbonId ?? "Microsoft.Outlook.Explorer";
                    return new Outlook.Application();
                default:
                    throw new ArgumentException("unknown Office application " + host);
            }
        }

        private static void ShowControl(object addIn, XElement control, string loadImage, TextWriter output)
        {
            string id = (string)control.Attribute("id");
            object ribbonControl = RibbonProxy.Create(addIn, "IRibbonControl", id);
            string label = (string)control.Attribute("label") ?? Call(addIn, (string)control.Attribute("getLabel"), ribbonControl) as string;
            string tip = Call(addIn, (string)control.Attribute("getSupertip"), ribbonControl) as string;
            object enabled = Call(addIn, (string)control.Attribute("getEnabled"), ribbonControl) ?? true;
            string image = (string)control.Attribute("image");
            object picture = image != null ? Call(addIn, loadImage, image) : Call(addIn, (string)control.Attribute("getImage"), ribbonControl);
            output.WriteLine("control {0}: label '{1}', tip '{2}', enabled {3}, image {4}", id, label, tip, enabled, picture != null ? "loaded" : "<none>");
        }

        private static int Press(object addIn, XElement ui, string button, bool pressed, TextWriter output)
        {
            if (button == "ribbon") { return 0; }
            XElement control = ui.Descendants().FirstOrDefault(e => (string)e.Attribute("id") == button);
            string onAction = (string)control?.Attribute("onAction");
            if (onAction == null)
            {
                output.WriteLine("button {0} is not on the ribbon", button);
                return 1;
            }
            if (Call(addIn, (string)control.Attribute("getEnabled"), RibbonProxy.Create(addIn, "IRibbonControl", button)) is bool enabled && !enabled)
            {
                output.WriteLine("button {0} is disabled", button);
                return 1;
            }
            output.WriteLine("press {0} -> {1}", button, onAction);
            if (control.Name.LocalName == "toggleButton") { Call(addIn, onAction, RibbonProxy.Create(addIn, "IRibbonControl", button), pressed); }
            else { Call(addIn, onAction, RibbonProxy.Create(addIn, "IRibbonControl", button)); }
            return 0;
        }

        /// <summary>The add-in declares the extensibility enumerations itself (embedded interop types).</summary>
        private static object ExtensibilityValue(object addIn, string enumName, string member)
        {
            return Enum.Parse(addIn.GetType().Assembly.GetType("Extensibility." + enumName, true), member);
        }

        private static object Call(object addIn, string callback, params object[] arguments)
        {
            if (string.IsNullOrEmpty(callback)) { return null; }
            MethodInfo method = addIn.GetType().GetMethod(callback, BindingFlags.Public | BindingFlags.Instance);
            // A missing callback throws here; Office reports a missing callback only when add-in
            // user interface errors are shown, and otherwise goes on.
            if (method == null) { throw new MissingMethodException(addIn.GetType().Name, callback); }
            return method.Invoke(addIn, arguments);
        }

        private static void OpenFiles(object application, string button, string[] files, bool outlook, string ribbonId)
        {
            if (button.StartsWith("send")) { return; }
            foreach (string file in files)
            {
                if (application is Microsoft.Office.Interop.Word.Application word) { word.Documents.Open(file); }
                else if (application is Microsoft.Office.Interop.Excel.Application excel) { excel.Workbooks.Open(file); }
                else if (application is Microsoft.Office.Interop.PowerPoint.Application powerPoint) { powerPoint.Presentations.Open(file); }
                else if (outlook)
                {
                    var mail = (Outlook.MailItem)((Outlook.Application)application).Session.OpenSharedItem(file);
                    ((Outlook.Application)application).Explorer.Selection.Add(mail);
                    if (ribbonId != "Microsoft.Outlook.Explorer" && ((Outlook.Application)application).Inspector == null)
                    {
                        ((Outlook.Application)application).Inspector = new Outlook.Inspector(mail);
                    }
                }
            }
        }

        /// <summary>
        /// No ItemSend event is raised and nothing passes through the Outbox; Outlook raises
        /// ItemSend before a mail goes out.
        /// </summary>
        private static void Send(object application, string[] files)
        {
            var outlook = (Outlook.Application)application;
            foreach (string file in files)
            {
                var mail = (Outlook.MailItem)outlook.Session.OpenSharedItem(file);
                outlook.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail).Items.Put(mail);
            }
        }

        private static void ReportDocuments(object application, TextWriter output)
        {
            IEnumerable<dynamic> documents = null;
            if (application is Microsoft.Office.Interop.Word.Application word) { documents = word.Documents.Cast<dynamic>(); }
            else if (application is Microsoft.Office.Interop.Excel.Application excel) { documents = excel.Workbooks.Cast<dynamic>(); }
            else if (application is Microsoft.Office.Interop.PowerPoint.Application powerPoint) { documents = powerPoint.Presentations.Cast<dynamic>(); }
            foreach (dynamic document in documents ?? Enumerable.Empty<dynamic>())
            {
                output.WriteLine("document {0} saved {1}", document.FullName, document.Saved);
                foreach (DocumentProperty property in document.CustomDocumentProperties)
                {
                    output.WriteLine("  property {0} = {1}", property.Name, property.Value);
                }
                if (document is Microsoft.Office.Interop.Word.Document letter)
                {
                    foreach (Microsoft.Office.Interop.Word.Hyperlink link in letter.Hyperlinks)
                    {
                        output.WriteLine("  link {0} -> {1}", link.TextToDisplay, link.Address);
                    }
                }
            }
            if (application is Outlook.Application outlook)
            {
                foreach (object item in outlook.Explorer.Selection.Cast<object>().Concat(outlook.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail).Items.Cast<object>()))
                {
                    var mail = (Outlook.MailItem)item;
                    output.WriteLine("mail {0} ({1}) saved {2}", mail.Subject, mail.FileName, mail.Saved);
                    foreach (Outlook.UserProperty property in mail.UserProperties)
                    {
                        output.WriteLine("  property {0} = {1}", property.Name, property.Value);
                    }
                    foreach (Outlook.Attachment attachment in mail.Attachments)
                    {
                        output.WriteLine("  attachment {0} ({1})", attachment.DisplayName, attachment.FileName);
                    }
                }
            }
        }

        private static void WriteMail(string[] arguments)
        {
            var mail = new Outlook.MailItem { Subject = arguments[1], To = arguments[2], Body = arguments[3] };
            foreach (string attachment in arguments.Skip(4)) { mail.Attachments.Add(attachment); }
            mail.SaveAs(arguments[0], Outlook.OlSaveAsType.olMSGUnicode);
        }
    }
}
