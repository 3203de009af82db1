/*
 * Sets up trace-code creation for the workflow module of the metadata plugin. Create adds the
 * workflow module, the base class's component and the system layer to a number, and no op-code
 * fields are declared yet.
 */
using System.Diagnostics.CodeAnalysis;
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Op-Codes für SGE.Metadata.Plugin.Workflow
    /// </summary>
    [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
    public sealed class WorkflowModule : SgeMetadataPluginComponent
    {
        // ReSharper disable once MemberHidesStaticFromOuterClass
        private const Module MODULE = Module.Workflow;

        /// <summary>
        /// Fügt einem Op-Code die Modul-ID der erzeugenden Komponente an.
        /// </summary>
        /// <param name="code">Code, der leicht verständlich ist.</param>
        /// <param name="tags">Optionale Tags</param>
        /// <returns>Op-Code-Instanz</returns>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
        {
            // Any code built here gets the same tuple shape as PluginBaseModule, with module 2 in
            // place of 1.
            return new OPCode(OPDomain.Torderel, (int)COMPONENT, (int)Layer.System, (int)MODULE, code, tags);
        }
    }
}
