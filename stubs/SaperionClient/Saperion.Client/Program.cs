// Stand-in for the archive client (Saperion) as the host of the mask services of 019/020: it opens a mask of the
// stand-in archive and, step by step as given on the command line, calls the services the way the client's mask
// scripts call them (IDmsMaskHandler.Init when the mask opens, IMaskDataPresetService.SetCurrentMask and Set* for
// presets, IMaskControl.Execute when a field changes), then prints the mask's input fields.
using System;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Presentation;
using ApiMask = Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.Mask;
using Torderel.PeldeRel.Shared.Saperion.Presentation;

namespace Saperion.Client
{
    internal static class Program
    {
        private const string Usage =
            "usage: SaperionClient <script file>  |  SaperionClient <database> <mask> [step ...]\n" +
            "steps, run in the order given:\n" +
            "  login                      show the DMS login dialog and log in to the archive with its credentials\n" +
            "  user=<name>[:<password>]   log in to the archive\n" +
            "  context=<application>,<workflow>[,<processId>[,<employee>]]  store the application context on the mask's document\n" +
            "  init[=<hwnd>[,<title>]]    mask opened: IDmsMaskHandler.Init (hwnd 0 = the mask has no native window)\n" +
            "  client=<id> | order=<year number> | casefile=<number>   preset from master data (IMaskDataPresetService)\n" +
            "  set:<FIELD>=<value>        the user changes a field: IMaskControl.Execute\n" +
            "  preset=<FIELD>             the field's fixed preset from the cached mask definition\n" +
            "  initialized                IDmsMaskHandler.IsMaskInitialized for the mask's first control";

        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length == 1 && System.IO.File.Exists(args[0]))
            {
                return ScriptHost.Run(args[0]);
            }

            if (args.Length < 2)
            {
                Console.Error.WriteLine(Usage);
                return 1;
            }

            try
            {
                var application = new Saperion.Application();
                Saperion.Mask nativeMask = application.OpenQuery(args[0], args[1]);

                // The client keeps the file of each mask it opens in its system file cache.
                nativeMask.SaveAsXml();
                IMask mask = new ApiMask(nativeMask);
                foreach (string step in args.Skip(2))
                {
                    RunStep(application, nativeMask, mask, step);
                }

                foreach (IControl control in mask.Controls)
                {
                    if (control.Type == ControlFieldTypes.Input)
                    {
                        Console.WriteLine("{0} = {1}", control.Name, mask.Field(control.Name));
                    }
                }

                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 2;
            }
        }

        private static void RunStep(Saperion.Application application, object nativeMask, IMask mask, string step)
        {
            string name = step.Split('=', ':')[0];
            string value = step.Length > name.Length ? step.Substring(name.Length + 1) : string.Empty;
            switch (name)
            {
                case "login":
                    var loginDialog = DmsServiceProvider.GetService<IDmsLoginDialogService>();
                    if (!loginDialog.ShowLoginDialog())
                    {
                        throw new InvalidOperationException("login cancelled");
                    }

                    DmsCredentials credentials = loginDialog.GetCredentials();
                    application.Login(credentials.UserName, new System.Net.NetworkCredential(string.Empty, credentials.Password).Password);
                    Console.WriteLine("logged in as {0}", application.UserName);
                    break;
                case "user":
                    string[] user = value.Split(new[] { ':' }, 2);
                    application.Login(user[0], user.Length > 1 ? user[1] : string.Empty);
                    break;
                case "context":
                    string[] parts = value.Split(',');
                    var context = new ContextContainer
                    {
                        Application = (ApplicationContext)Enum.Parse(typeof(ApplicationContext), parts[0], true),
                        Workflow = (WorkflowContext)Enum.Parse(typeof(WorkflowContext), parts[1], true),
                        ProcessId = parts.Length > 2 ? int.Parse(parts[2], CultureInfo.InvariantCulture) : 0,
                        ResponsibleEmployee = parts.Length > 3 ? parts[3] : null,
                    };
                    mask.Document.SetProperty("DvApplicationContext", DmsServiceProvider.GetService<IContextContainerSerializer>().Serialize(context));
                    IContextContainer stored = DmsServiceProvider.GetService<IDmsContextContainerService>().GetContextContainerBasedOnMask(nativeMask);
                    Console.WriteLine("context on document: {0}, {1}, {2}, {3}", stored.Application, stored.Workflow, stored.ProcessId, stored.ResponsibleEmployee);
                    break;
                case "init":
                    string[] window = value.Split(new[] { ',' }, 2);
                    int hwnd = value.Length > 0 ? int.Parse(window[0], CultureInfo.InvariantCulture) : 0;
                    DmsServiceProvider.GetService<IDmsMaskHandler>().Init(nativeMask, hwnd, window.Length > 1 ? window[1] : null);
                    break;
                case "client":
                    Preset(nativeMask).SetClientData(DmsServiceProvider.GetService<IClientPersistenceService>().GetClientById(value));
                    break;
                case "order":
                    Preset(nativeMask).SetOrderData(DmsServiceProvider.GetService<IOrderPersistenceService>().GetOrderByYearNumber(value));
                    break;
                case "casefile":
                    Preset(nativeMask).SetCaseFileData(DmsServiceProvider.GetService<ICaseFilePersistenceService>().GetCaseFileByNumber(value));
                    break;
                case "set":
                    string[] field = value.Split(new[] { '=' }, 2);
                    mask.SetField(field[0], field[1]);
                    DmsServiceProvider.GetService<IMaskControl>().Execute(nativeMask, ControlId(mask, field[0]));
                    break;
                case "preset":
                    Console.WriteLine("preset of {0}: {1}", value, DmsServiceProvider.GetService<IMaskMetaInformationService>().GetFixedPresetFromField(mask, value));
                    break;
                case "initialized":
                    IControl first = mask.Controls.Cast<IControl>().First();
                    Console.WriteLine("mask initialized: {0}", DmsServiceProvider.GetService<IDmsMaskHandler>().IsMaskInitialized(first.HWnd));
                    break;
                default:
                    throw new ArgumentException("unknown step '" + step + "'\n" + Usage);
            }
        }

        private static IMaskDataPresetService Preset(object nativeMask)
        {
            IMaskDataPresetService preset = DmsServiceProvider.GetService<IMaskDataPresetService>();
            preset.SetCurrentMask(nativeMask);
            return preset;
        }

        /// <summary>The id the client hands its change script: the control's IDNr (8192 plus its place in the mask).</summary>
        private static int ControlId(IMask mask, string fieldName)
        {
            return mask.Controls.Cast<IControl>().First(c => c.Name == fieldName).IdNr;
        }
    }
}
