/*
 * The work item behind the extended tracing page of the ProDiag plug-in. It lists the installed
 * components named in the plug-in configuration with their tracing state (read through the system
 * manager), shows the page in the shell's main workspace when it runs, and writes every
 * component's tracing entry back when the person saves after a change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Torderel.Framework.EventModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.PresentationModel;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Interfaces;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Presentation;
using Torderel.ProDiag.PlugInInterfaces;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics
{
    /// <summary>
    /// Holds one list of component rows, built on first read, which the page edits in place.
    /// ResetTracings and OnSave walk that same list, so a save writes exactly the rows the page
    /// shows. A dirty flag ties edits to the shell's save topic: SetDirty or ResetTracings raise
    /// it, and OnSave writes only while it is raised, then lowers it. The default values are read
    /// from the system manager's configuration on each access and are not cached. Both injected
    /// services must be set before any property is read, because every getter and the list build go
    /// through them.
    /// </summary>
    public class ExtendedTracingsWorkItem : UIWorkItem, IExtendedTracingWorkItem
    {
        /// <summary>
        /// Assigned only in the TracingComponents getter and never rebuilt, so the rows reflect the
        /// installed components at the moment of the first read.
        /// </summary>
        private IList<ExtendedTracingComponentItem> _tracingComponents;
        /// <summary>
        /// Raised by SetDirty and ResetTracings and cleared only at the end of OnSave; a save
        /// without a change writes nothing.
        /// </summary>
        private bool _isDirty;

        [ServiceDependency]
        public ISystemManager SystemManager { get; set; }

        [ServiceDependency]
        public IProDiagShellManager ProDiagShellManager { get; set; }

        public IList<ExtendedTracingComponentItem> TracingComponents
        {
            // The ?? assignment builds the list once; an empty list (no installed component) is
            // not null, so it is cached too and not read again.
            get { return _tracingComponents ?? (_tracingComponents = ReadTracingComponents()); }
        }

        public bool DefaultTraceEnabled
        {
            get { return SystemManager.Configuration.DefaultTraceEnabled; }
        }

        public string DefaultTraceLevel
        {
            get { return SystemManager.Configuration.DefaultTraceLevel; }
        }

        public bool DefaultExceptionTraceEnabled
        {
            get { return SystemManager.Configuration.DefaultExceptionTraceEnabled; }
        }

        public bool IsAdvancedModeActive
        {
            get { return ProDiagShellManager.IsAdvancedMode; }
        }

        public void SetDirty()
        {
            _isDirty = true;
        }

        public void ResetTracings()
        {
            foreach (var component in TracingComponents)
            {
                // Every row gets the configuration defaults, but the first-chance flag only where
                // the component supports it; other rows keep the value read from the system.
                component.IsTraceActive = DefaultTraceEnabled;
                component.TraceLevel = DefaultTraceLevel;
                if (component.IsFirstChanceExpAvaiable)
                {
                    component.IsFirstChanceExpActive = DefaultExceptionTraceEnabled;
                }
            }
            // Marks the page dirty even when every row already held the defaults, so the next save
            // writes all rows.
            SetDirty();
        }

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            var smartPart = Items.AddNew<ExtendedTracingSmartPart>(Globals.SmartPartKeys.ExtendedTracings);
            // The page is added under a fixed key and shown in the shell's main workspace when the
            // work item starts running.
            Workspaces[ProDiagShellNames.MainWorkspace].Show(smartPart);
        }

        [EventSubscription(ProDiagShellNames.SaveTopic)]
        public void OnSave(object sender, EventArgs e)
        {
            // The save topic may fire with no change on this page; leaving early keeps the stored
            // tracing entries untouched.
            if (!_isDirty)
            {
                return;
            }
            // Writes every row, not only the changed ones; the first-chance flag only for
            // components listed in FirstChanceExceptionsComponents.
            foreach (var component in TracingComponents)
            {
                SystemManager.WriteTracingEnabledProperty(component.ComponentNumber, component.IsTraceActive);
                SystemManager.WriteTracingLevelProperty(component.ComponentNumber, component.TraceLevel);
                if (component.IsFirstChanceExpAvaiable)
                {
                    SystemManager.WriteFirstChanceExpTracingEnabledFlagProperty(component.ComponentNumber, component.IsFirstChanceExpActive);
                }
            }
            // Cleared only after all writes; if a write throws, the flag stays raised and the next
            // save writes every row again.
            _isDirty = false;
        }

        private IList<ExtendedTracingComponentItem> ReadTracingComponents()
        {
            var components = new List<ExtendedTracingComponentItem>();
            // Rows follow the order of the configured component list; components that IsInstalled
            // rejects get no row.
            foreach (var componentId in SystemManager.Configuration.Components)
            {
                if (!IsInstalled(componentId))
                {
                    continue;
                }
                var logPathNotFound = false;
                // The call reports a missing path through the ref flag; IsLogPathExists is true
                // only when the path was found and the directory exists on disk.
                var logPath = SystemManager.GetLogPath(componentId, ref logPathNotFound);
                components.Add(new ExtendedTracingComponentItem
                {
                    ComponentNumber = componentId,
                    DisplayName = SystemManager.GetDisplayName(componentId),
                    LogPath = logPath,
                    IsLogPathExists = !logPathNotFound && Directory.Exists(logPath),
                    IsTraceActive = SystemManager.ReadTracingEnabledFlag(componentId),
                    TraceLevel = SystemManager.ReadTracingLevel(componentId),
                    IsFirstChanceExpAvaiable = SystemManager.Configuration.FirstChanceExceptionsComponents.Contains(componentId),
                    IsFirstChanceExpActive = SystemManager.ReadFirstChanceExpTracingEnabledFlag(componentId)
                });
            }
            return components;
        }

        private bool IsInstalled(string componentId)
        {
            try
            {
                // Any exception from the system manager counts as not installed, so one failing
                // component drops out of the list instead of breaking the page.
                return SystemManager.IsInstalled(componentId);
            }
            catch (Exception)
            {
                // A component that the environment does not know is not installed.
                return false;
            }
        }
    }
}
