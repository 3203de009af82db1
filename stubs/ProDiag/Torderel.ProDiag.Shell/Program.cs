// Stand-in for the ProDiag diagnostics shell. Usage: ProDiag.exe <plug-in assembly> <work item>
// [--save]. It registers the environment and its shell manager as services, registers the
// plug-in's services, opens its window, adds the plug-in's work item class of that name (full or
// short) under its full name and runs it; the work item shows its smart part in the window. A
// person changes values and presses Save; --save presses Save once the window shows, then closes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torderel.Framework.Environment;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;
using Torderel.ProDiag.PlugInInterfaces;

namespace Torderel.ProDiag.Shell
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            var names = args.Where(a => !a.StartsWith("--")).ToList();
            if (names.Count != 2)
            {
                Console.Error.WriteLine("Usage: ProDiag.exe <plug-in assembly> <work item> [--save]");
                return 2;
            }
            var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, names[0] + ".dll"));
            var type = assembly.GetTypes().FirstOrDefault(t => typeof(WorkItem).IsAssignableFrom(t) && (t.FullName == names[1] || t.Name == names[1]));
            if (type == null)
            {
                Console.Error.WriteLine("No work item " + names[1] + " in " + names[0] + ".");
                return 2;
            }

            Application.EnableVisualStyles();
            var root = new WorkItem();
            var shellManager = new ProDiagShellManager();
            root.Services.Add<IEnvironmentManager>(new EnvironmentManager());
            root.Services.Add<IProDiagShellManager>(shellManager);
            PlugInLoader.RegisterServices(root, assembly);
            using (var shell = new ShellForm(root, shellManager))
            {
                var workItem = root.WorkItems.AddNew(type, type.FullName);
                workItem.Run();
                if (args.Contains("--save"))
                    shell.Shown += (s, e) => shell.BeginInvoke(new Action(() => { shell.Save(); shell.Close(); }));
                Application.Run(shell);
            }
            root.Terminate();
            return 0;
        }
    }
}
