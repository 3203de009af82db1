// Stand-in for the Goal host. Usage: Goal.exe [--extension <assembly>]... [--click] [--close]
// <mass-letter file>. It opens the mass letter (see MassLetter.Load) in a running application,
// loads the named extension assemblies (from the host folder), connects their IExtension classes,
// and shows the mass-letter admin dialog with the buttons of the classes marked for the admin
// dialog's extension point. --click clicks the first extension button once the dialog shows;
// --close closes the dialog after that. At the end it prints the mass letter's metadata and each
// letter's file and metadata.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TORDEREL.Framework.Interop.Office.Goal.Base;
using TORDEREL.Framework.Interop.Office.Goal.Business;
using TORDEREL.Framework.Interop.Office.Goal.Common;
using TORDEREL.Framework.Interop.Office.Goal.ComponentInterface;
using TORDEREL.Framework.Interop.Office.Goal.Extension;

namespace TORDEREL.Framework.Interop.Office.Goal.Host
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var assemblies = new List<string>();
            bool click = false, close = false;
            string file = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--extension" && i + 1 < args.Length)
                    assemblies.Add(args[++i]);
                else if (args[i] == "--click")
                    click = true;
                else if (args[i] == "--close")
                    close = true;
                else
                    file = args[i];
            }
            if (file == null)
            {
                Console.Error.WriteLine("Usage: Goal.exe [--extension <assembly>]... [--click] [--close] <mass-letter file>");
                return 2;
            }

            var application = new Application();
            application.Connect();
            var massLetter = MassLetter.Load(file, application);

            var types = assemblies.SelectMany(a => Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, a + ".dll")).GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract).ToList();
            var extensions = types.Where(t => typeof(IExtension).IsAssignableFrom(t))
                .Select(t => (IExtension)Activator.CreateInstance(t)).ToList();
            foreach (var extension in extensions)
                extension.Connect(application, ExtensionExecuteMode.Startup);
            var adminExtensions = types
                .Where(t => typeof(IExtensionContextMassletterUI4).IsAssignableFrom(t)
                            && t.GetCustomAttributes(typeof(ExtensionPointAttribute), false).Cast<ExtensionPointAttribute>()
                                .Any(a => a.Context == ExtensionContext.MassLetterAdminUserInterface))
                .Select(t => (IExtensionContextMassletterUI4)Activator.CreateInstance(t)).ToList();

            System.Windows.Forms.Application.EnableVisualStyles();
            using (var dialog = new MassLetterAdminDialog(massLetter, adminExtensions, click, close))
                System.Windows.Forms.Application.Run(dialog);

            foreach (var extension in extensions)
                extension.Disconnect();
            Print("MassLetter", (MetaData)massLetter.MetaData);
            for (int i = 0; i < massLetter.DocumentCount; i++)
            {
                Console.WriteLine("Letter " + (i + 1) + ": " + massLetter[i].Fullname);
                Print("  ", (MetaData)massLetter[i].MetaData);
            }
            return 0;
        }

        private static void Print(string title, MetaData metaData)
        {
            Console.WriteLine(title + " " + string.Join(" ", metaData.Keys.Select(k => k + "=" + metaData[k])));
        }
    }
}
