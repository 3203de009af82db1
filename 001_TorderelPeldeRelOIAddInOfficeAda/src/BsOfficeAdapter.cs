/*
 * Runs a flush-metadata operation on a managed document inside the office application's hosted
 * application domain. ProvideNativeDocumentMetadata walks a chain of late-bound objects: the hook
 * add-in, its component provider, the extension loader and then the compatibility extension. Each
 * link is tried only when the one before it is non-null, and every step is recorded. While the
 * chain runs, an assembly-resolve handler on the current domain loads extension assemblies from a
 * configured component folder, and a finally block removes it again. GetCrossAppDomainCaller
 * enumerates the process's domains through the CLR hosting runtime host, SearchGoalAppDomain picks
 * the domain by friendly name, and LoadInfrastructureAssembly creates the connector there whose
 * Execute receives the document's file name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using mscoree;
using unoidl.TORDEREL.Goal;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    internal static class BsOfficeAdapter
    {
        /// <summary>
        /// Returns true only when the compatibility extension was obtained and Execute was called
        /// on it. A missing link anywhere in the chain yields false with a recorded warning instead
        /// of an exception. Null arguments, or an application type other than 0 or 1, throw before
        /// anything is recorded.
        /// </summary>
        internal static bool ProvideNativeDocumentMetadata(
            dynamic application,
            int applicationType,
            IOfficeDocumentAdapter documentAdapter)
        {
            // Operation code handed to the connector's Execute; the recorded message calls this
            // operation FlushMetadata.
            const int flushMetadataOPCode = 306;
            var result = false;

            if (application == null) throw new ArgumentNullException("application", "NO application given!");

            // Only 0 and 1 pass; the same value is later handed unchanged to the extension
            // loader's LoadFile.
            if (applicationType != 0
                && applicationType != 1)
                throw new ArgumentOutOfRangeException(
                    "applicationType",
                    string.Format("INVALID applicationId {0}", applicationType));

            if (documentAdapter == null) throw new ArgumentNullException("documentAdapter", "NO document-adapter given!");

            // Every step message goes to this scope; its return value is set after the
            // try/finally, so it reflects the final result.
            using (IRecorderScope scope = DmsRecorder.RecordScope(
                Reasons.Interface,
                AdaptersModule.ProvideNativeDocumentMetadata,
                text: application.Name,
                traceCategory: null,
                instance: null))
            {
                // Attached before any late-bound object is touched, so assembly requests whose
                // names start with the extensions prefix, raised while the chain below is bound or
                // cast, are served from the configured folder.
                AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolveInCurrentDomain;

                // Each link starts as null; a link left null sends every later step to its warning
                // branch, so result stays false.
                dynamic onAddInConnect = null;
                dynamic onComponentProvider = null;
                dynamic onComponentLoader = null;
                dynamic onCompatibilityExtension = null;

                try
                {
                    var comAddIns = application.COMAddIns;
                    // The null-conditional covers a missing collection, and Count must be positive
                    // before indexing by ProgID. With Count 0 the warning is recorded and
                    // onAddInConnect stays null.
                    if (comAddIns?.Count != null
                        && comAddIns.Count > 0)
                    {
                        // https://stackoverflow.com/questions/37285327/connectable-object-with-dynamics
                        onAddInConnect = comAddIns["HookCairo.Connect"];
                        scope.RecordInformation(
                            string.Format(
                                "Hook-Addin: {0}",
                                onAddInConnect != null
                                    ? "OK"
                                    : "<null>"));
                    }
                    else
                        scope.RecordInformation("WARNING: NO COM add-ins in application");

                    // Connect is read late-bound as a boolean, so an add-in that is present but
                    // disconnected is treated like a missing one.
                    if (onAddInConnect != null
                        && onAddInConnect.Connect)
                    {
                        // The add-in's exposed Object supplies the ComponentProvider, from which
                        // the loader is then fetched by name.
                        onComponentProvider = onAddInConnect.Object.ComponentProvider;
                        scope.RecordInformation(
                            string.Format(
                                "component-provider = {0}",
                                onComponentProvider != null
                                    ? "OK"
                                    : "<null>"));
                    }
                    else
                        scope.RecordInformation("WARNING: Hook-Addin <null> OR NOT connected!");

                    if (onComponentProvider != null)
                    {
                        onComponentLoader = onComponentProvider.GetComponentFromName("IGoalExtensionLoader");
                        scope.RecordInformation(
                            string.Format(
                                "extension-loader = {0}",
                                onComponentLoader != null
                                    ? "OK"
                                    : "<null>"));
                    }
                    else
                        scope.RecordInformation("WARNING: NO component-provider (<null>)!");

                    if (onComponentLoader != null)
                    {
                        // The loader receives the extension's assembly name together with the
                        // validated application type.
                        onCompatibilityExtension =
                            onComponentLoader.LoadFile(
                                "TORDEREL.Framework.Interop.Office.Extensions.Compatibility",
                                applicationType);
                        scope.RecordInformation(
                            string.Format(
                                "compat-extension = {0}",
                                onCompatibilityExtension != null
                                    ? "OK"
                                    : "<null>"));
                    }
                    else
                        scope.RecordInformation("WARNING: extension-loader is <null>!");

                    if (onCompatibilityExtension != null)
                    {
                        // A new caller is created on every call; it can be null when the runtime
                        // host or the hosted domain is not found.
                        var crossDomainCaller =
                            GetCrossAppDomainCaller();

                        if (crossDomainCaller != null)
                        {
                            // The cast to IExtensionStartup makes the runtime binder pass the
                            // extension under that interface type. The single-element array carries
                            // the document's full file name as the operation's argument.
                            int opResult = crossDomainCaller.Execute(
                                (IExtensionStartup) onCompatibilityExtension,
                                flushMetadataOPCode,
                                new[] {documentAdapter.FullFileName});

                            scope.RecordInformation(
                                string.Format(
                                    "executed 'FlushMetadata' (306) with result '{0}'",
                                    opResult));

                            // Set once Execute has returned, whatever opResult holds; the operation
                            // result is only recorded.
                            result = true;
                        }
                        else
                            scope.RecordInformation(
                                "WARNING: cross-domain caller is <null>!");
                    }
                    else
                        scope.RecordInformation(
                            "WARNING: compatibility-extension is <null>!");
                }
                finally
                {
                    // Detaching in finally keeps the handler from staying on the domain after this
                    // call, whether the chain completed or threw.
                    AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolveInCurrentDomain;
                }

                scope.SetScopeReturnValue(
                    string.Format(
                        "metadata provided for '{0}' = {1}",
                        documentAdapter.FullFileName,
                        result));
            }

            return result;
        }

        /// <summary>
        /// Resolves only names that start with the extensions prefix, ignoring case. Any other
        /// name, or an empty one, returns null so the runtime goes on with its usual failure.
        /// </summary>
        private static Assembly OnAssemblyResolveInCurrentDomain(object sender, ResolveEventArgs args)
        {
            Assembly result = null;

            using (var scope = DmsRecorder.RecordScope(
                Reasons.Interface,
                AdaptersModule.OnAssemblyResolveInCurrentDomain,
                args.Name))
            {
                if (!string.IsNullOrEmpty(args.Name))
                {
                    // Both sides are upper-cased with the same culture, so the prefix test ignores
                    // the casing of the requested name.
                    var currentAssemblyName =
                        args.Name.ToUpper(System.Globalization.CultureInfo.CurrentCulture);

                    var dmsAssemblyName =
                        "TORDEREL.Framework.Interop.Office.Extensions"
                            .ToUpper(
                                System.Globalization.CultureInfo.CurrentCulture);

                    scope.RecordInformation(
                        string.Format(
                            "{0} > starts with?? > {1}",
                            currentAssemblyName,
                            dmsAssemblyName));

                    if (currentAssemblyName.StartsWith(dmsAssemblyName))
                    {
                        // NO dynamics here, because of Assembly-load into current domain below!!
                        var nameParts =
                            args.Name.Split(',')
                                .Select(np => np.Trim())
                                .ToArray();

                        if (nameParts.Length > 0)
                        {
                            var assemblyName = nameParts[0] + ".dll";
                            // The folder comes from the configuration database under this key and
                            // is joined with the file name below.
                            var componentProgPath =
                                DmsConfigDb.GetComponentProgPath("K0000133");

                            scope.RecordInformation(
                                string.Format(
                                    "load {0} in {1}",
                                    assemblyName,
                                    componentProgPath));

                            // LoadFrom loads the file into the current domain; if the file is
                            // missing, it throws and the exception leaves the handler.
                            result = Assembly.LoadFrom(
                                string.Format(
                                    "{0}",
                                    Path.Combine(componentProgPath, assemblyName)));
                        }
                        else
                            scope.RecordInformation("WARNINMG: NO name-parts from Split!");
                    }
                }
                else
                    scope.RecordInformation("WARNING: NO assembly-name given!");

                // Records the loaded assembly's full name, or "<null>" when nothing was resolved.
                scope.SetScopeReturnValue(
                    result?.ToString() ?? "<null>");
            }

            return result;
        }

        /// <summary>
        /// Returns the connector created in the hosted domain as dynamic, or null when the runtime
        /// host type, the host instance or the domain is not found.
        /// </summary>
        private static dynamic GetCrossAppDomainCaller()
        {
            object result = null;

            ICorRuntimeHost host = null;
            IntPtr handle = IntPtr.Zero;

            AppDomain goalDomain = null;

            using (var scope = DmsRecorder.RecordScope(
                Reasons.Interface,
                AdaptersModule.GetCrossAppDomainCaller))
            {
                try
                {
                    // https://msdn.microsoft.com/en-us/library/System.Type.GetTypeFromProgID(v=vs.110).aspx
                    Type corRuntimeHostType =
                        Torderel.PeldeRel.Shared.Interfaces.Utilities.ProgIdActivator.GetTypeFromProgID("CLRMetaData.CorRuntimeHost");

                    scope.RecordInformation(
                        string.Format(
                            "CORRuntimeHost-Type = {0}",
                            corRuntimeHostType != null
                                ? "OK"
                                : "<null>"));

                    // GetTypeFromProgID returns null rather than throwing when the ProgID is not
                    // registered, hence this check.
                    if (corRuntimeHostType != null)
                    {
                        // The type was successfully created.
                        host = Activator.CreateInstance(corRuntimeHostType) as ICorRuntimeHost;

                        scope.RecordInformation(
                            string.Format(
                                "host = {0}",
                                host != null
                                    ? "OK"
                                    : "<null>"));

                        // The "as" cast above yields null when the created COM object does not
                        // expose ICorRuntimeHost, so the search is skipped.
                        if (host != null)
                            // https://stackoverflow.com/questions/8847301/can-i-get-the-appdomain-for-the-current-thread-from-clr-hosting-api
                            goalDomain = SearchGoalAppDomain(
                                host,
                                out handle,
                                scope);
                        // No connector is created when no domain matched; result then stays null.
                        if (goalDomain != null)
                            result = LoadInfrastructureAssembly(goalDomain, scope);
                    }
                }
                finally
                {
                    // The domain enumeration is closed only if it was opened, and the COM host is
                    // released on every path, including when the search or the load threw.
                    if (host != null)
                    {
                        if (handle != IntPtr.Zero)
                            host.CloseEnum(handle);
                        Marshal.ReleaseComObject(host);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Walks every domain the host enumerates and returns the first whose friendly name equals
        /// "GoalAppDomain" exactly (ordinal, case-sensitive), or null once the enumeration runs
        /// out. The enumeration handle is left open for the caller to close.
        /// </summary>
        private static AppDomain SearchGoalAppDomain(ICorRuntimeHost host, out IntPtr enumHandle,
            IRecorderScope scope)
        {
            AppDomain result = null;

            // EnumDomains must come first to obtain the handle; the loop ends when NextDomain
            // yields null.
            host.EnumDomains(out enumHandle);
            object nextDomain;
            host.NextDomain(
                enumHandle,
                out nextDomain);
            while (nextDomain != null)
            {
                // dont use dynamic here - friendlyName not displayable - otherwise we get exception!??
                var curDomain = nextDomain as AppDomain;
                scope.RecordInformation(
                    string.Format(
                        "current domain = {0}",
                        curDomain?.FriendlyName ?? "<null>"));

                // The static string.Equals returns false for a null name, so an entry that is not
                // an AppDomain is skipped rather than throwing.
                if (string.Equals(
                    curDomain?.FriendlyName,
                    "GoalAppDomain"))
                {
                    // ich bin mir relativ sicher, dass es nur einen Container gibt!
                    result = curDomain;
                    scope.RecordInformation("GOAL app-domain FOUND!");
                    break;
                }

                // Advances to the next domain; without this call the loop would repeat on the same
                // entry.
                host.NextDomain(enumHandle, out nextDomain);
            }

            return result;
        }

        /// <summary>
        /// Creates the connector type inside the given domain from the infrastructure DLL in the
        /// folder configured under its key, and returns the unwrapped instance. Returning it as
        /// dynamic lets Execute bind at run time. A missing file or type makes
        /// CreateInstanceFromAndUnwrap throw to the caller.
        /// </summary>
        private static dynamic LoadInfrastructureAssembly(AppDomain goalDomain, IRecorderScope scope)
        {
            var infrastructureDllPath = Path.Combine(
                DmsConfigDb.GetComponentProgPath("K0000180"),
                "Torderel.PeldeRel.OI.AddIn.Infrastructure.dll");

            scope.RecordInformation(
                string.Format(
                    "infrastructure-DLL = {0}",
                    infrastructureDllPath));

            // https://stackoverflow.com/questions/1072609/architecture-compile-c-sharp-app-that-needs-to-load-own-dlls-dynamically
            // https://stackoverflow.com/questions/22164495/cross-appdomain-calls-and-ref-parameters?rq=1
            // https://stackoverflow.com/questions/4231330/how-to-cast-object-type-to-its-actual-type
            // 
            // auf diese Weise wird ALLES in der entsprechenden App-Domain 
            // ausgeführt - QUER nahezu über alle Apps
            object crossDomainCaller = goalDomain.CreateInstanceFromAndUnwrap(
                infrastructureDllPath,
                "Torderel.PeldeRel.OI.AddIn.Infrastructure.BsOfficeConnector");

            scope.RecordInformation("crossDomainCaller CREATED!");

            return crossDomainCaller;
        }
    }
}
