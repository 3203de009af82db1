// Stand-in for the document-tray host: the host's root work item with the services the host hands
// its plug-ins (framework managers, the data service, the DMS connection, the installed editions),
// the document-tray plug-in loaded from the host's folder (Torderel.PeldeRel.DocTrayPlugIn*.dll)
// through the framework's plug-in model and connected, and the plug-in's extensions as the host
// finds them: classes that implement an extension interface, and work items registered for one.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Torderel.Arbeitsplatz.IEO.InstalledEnvironmentManager.Services;
using Torderel.Framework.ActionModel;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.Data;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Environment;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.Security;
using Torderel.Framework.SettingsModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Validation;
using Torderel.Framework.Collections;
using Torderel.Framework.PresentationModel.Workspaces;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Sdd.Data.ClientInterfaces;
using Torderel.Sdd.UI.ClientInterfaces;

namespace PeldeRel.Dokumentekorb.Host
{
    public sealed class TrayHost : IDisposable
    {
        private readonly IList<IPlugIn> plugIns;

        public TrayHost()
        {
            RootWorkItem = new WorkItem();
            var services = RootWorkItem.Services;
            services.Add<IConfigurationManager>(new ConfigurationManager());
            services.Add<IPlugInManager>(new PlugInManager());
            services.Add<IMessageManager>(new MessageManager());
            services.Add<IEnvironmentManager>(new EnvironmentManager());
            services.Add<IResourceDataManager>(new ResourceDataManager());
            services.Add<IBenchmarkTraceService>(new BenchmarkTraceService());
            var dataFolder = new DataFolder();
            services.Add<IDataObjectCollectionAccess>(dataFolder);
            services.Add<IRequestHandler>(dataFolder);
            services.Add<IRequestHelper>(new RequestHelper());
            services.Add<IWindowPresentationService>(new WindowPresentationService(dataFolder));
            services.Add<IClientEditHost>(new ClientEditHost(dataFolder));
            services.Add<Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.IBusinessPartnerManager>(
                new Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.BusinessPartnerManager(dataFolder));
            services.Add<IApplicationIdleService>(new ApplicationIdleService());
            services.Add<IWorkItemManager>(new WorkItemManager());
            services.Add<IConnectionManager>(new ConnectionManager());
            services.Add<IInstalledEnvironmentManager>(new InstalledEnvironmentManager());
            services.Add<ISmartPartManager>(new SmartPartManager());
            services.Add<ISettingsManager>(new SettingsManager());
            services.Add<ISecurityManager>(new SecurityManager());
            services.Add<IValidationManager>(new ValidationManager());
            services.Add<Torderel.Framework.PresentationModel.CommandBars.ICommandBarManager>(new CommandBars());
            services.Add<Torderel.Framework.PresentationModel.IPresentationManager>(new Torderel.Framework.PresentationModel.PresentationManager());
            services.Add<ITypeCatalog>(new TypeCatalog());
            services.Add<Torderel.Framework.Utility.ITokenReplacer>(new Torderel.Framework.Utility.TokenReplacer());
            services.Add<Torderel.Framework.Dataelements.IDataelementManager>(new Torderel.Framework.Dataelements.DataelementManager());
            MainWindow = new System.Windows.Forms.Form { Text = "Dokumentenkorb", Width = 900, Height = 800, StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen };
            // The masks are laid out for a font that measures 6 x 13 pixels (their AutoScaleDimensions).
            // Mono's default font measures 7 x 14: the masks would grow by 7/6 while Mono leaves their
            // MinimumSize and MaximumSize (500 wide) unscaled, which cuts their fields off on the right.
            // At 7.5 points the default family measures 6 x 13, so the masks keep their design sizes.
            MainWindow.Font = new System.Drawing.Font(MainWindow.Font.FontFamily, 7.5f);
            services.Add<IShellWorkItem>(new Shell(MainWindow));
            RootWorkItem.Workspaces.Add(new ShellWorkspace((Shell)services.Get<IShellWorkItem>(true)), "ShellWorkspace");
            services.Add<Torderel.Framework.PresentationModel.Help.IHelpManager>(new Torderel.Framework.PresentationModel.Help.HelpManager());
            services.AddNew<ValidationMessageMapper, IValidationMessageMapper>();
            services.Add(Torderel.PeldeRel.Shared.Interfaces.DmsServiceProvider.GetService<Torderel.PeldeRel.AppComponents.Interfaces.WaitDialog.IWaitDialogManager>());
            Viewer = new TrayViewer();
            services.Add<IDocTrayViewerManager>(Viewer);
            services.Add<IDocTrayAutomationManager>(Viewer);
            services.Add<IPeaManager>(Viewer);
            ActionManager = RootWorkItem.Items.AddNew<ActionManager>();
            services.Add<IActionManager>(ActionManager);

            var folder = AppDomain.CurrentDomain.BaseDirectory;
            PlugInAssemblies = Directory.GetFiles(folder, "Torderel.PeldeRel.DocTrayPlugIn*.dll")
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                .Select(Assembly.LoadFrom)
                .ToArray();
            plugIns = PlugInLoader.Load(RootWorkItem, PlugInAssemblies);
            foreach (var plugIn in plugIns)
                plugIn.Connect();
        }

        public WorkItem RootWorkItem { get; private set; }

        public ActionManager ActionManager { get; private set; }

        /// <summary>
        /// The tray's window, the shell's main window.
        /// </summary>
        public System.Windows.Forms.Form MainWindow { get; private set; }

        internal TrayViewer Viewer { get; private set; }

        public Assembly[] PlugInAssemblies { get; private set; }

        public IList<IPlugIn> PlugIns
        {
            get { return plugIns; }
        }

        /// <summary>
        /// The plug-in's classes that implement the extension interface T, built in the root work item.
        /// </summary>
        public IList<T> GetExtensions<T>() where T : class
        {
            var workItems = PlugInLoader.GetExtensions<T>(RootWorkItem, PlugInAssemblies);
            var others = PlugInAssemblies.SelectMany(a => a.GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t) && !typeof(WorkItem).IsAssignableFrom(t))
                .Select(t => (T)RootWorkItem.Items.AddNew(t));
            return workItems.Concat(others).ToList();
        }

        /// <summary>
        /// The plug-in's work item registered under the id, built in the root work item and run.
        /// </summary>
        public WorkItem RunWorkItem(string id)
        {
            var type = PlugInAssemblies.SelectMany(a => a.GetTypes())
                .Single(t => t.GetCustomAttributes(typeof(WorkItemAttribute), false).Cast<WorkItemAttribute>().Any(w => w.Id == id));
            var workItem = RootWorkItem.WorkItems.AddNew(type, id);
            workItem.Run();
            return workItem;
        }

        /// <summary>
        /// Signs the user in to the user management with a built-in role (User, Operator,
        /// Administrator), as the host does at start: the thread then carries the user's principal.
        /// </summary>
        public void SignIn(string userName, string role)
        {
            var types = PlugInAssemblies.SelectMany(a => a.GetTypes()).ToList();
            var roleType = types.Single(t => t.FullName == "Torderel.PeldeRel.Interface.Nuko.NukoBuiltInRole");
            var identity = Activator.CreateInstance(types.Single(t => t.FullName == "Torderel.PeldeRel.Interface.Nuko.NukoIdentity"), userName, Enum.Parse(roleType, role, true));
            System.Threading.Thread.CurrentPrincipal = (System.Security.Principal.IPrincipal)Activator.CreateInstance(types.Single(t => t.FullName == "Torderel.PeldeRel.Interface.Nuko.NukoPrincipal"), identity);
        }

        /// <summary>
        /// The plug-in's index-mask provider of the given class (IndexMaskProvider, CompanyMaskProvider,
        /// AssociationMaskProvider), built and run in the root work item and shown in the workspace
        /// with the message listener, as the tray does when it opens its index mask.
        /// </summary>
        public ISingleSelectIndexMaskProvider ShowIndexMask(string providerName, IWorkspace workspace, IListMessageListener listener)
        {
            var type = PlugInAssemblies.SelectMany(a => a.GetTypes()).Single(t => t.Name == providerName && typeof(IIndexMaskProvider).IsAssignableFrom(t));
            var provider = (WorkItem)RootWorkItem.WorkItems.AddNew(type);
            provider.Run();
            var maskProvider = (ISingleSelectIndexMaskProvider)provider;
            maskProvider.ShowIndexMask(workspace, listener, new IndexMaskBehaviorData());
            return maskProvider;
        }

        /// <summary>
        /// A tray document made from the file (see TrayDocument).
        /// </summary>
        public ITrayDocument OpenDocument(string path)
        {
            return new TrayDocument(path);
        }

        public void Dispose()
        {
            foreach (var plugIn in plugIns)
                plugIn.Disconnect();
            RootWorkItem.Dispose();
            MainWindow.Dispose();
        }
    }
}
