/*
 * Supplies the shared component value and the module numbering for the metadata plugin's op-code
 * classes. Derived classes read COMPONENT and pick one Module member as their own module, so every
 * code they build carries the same component.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    /// <summary>
    /// Komponenten für SGE.Metadata
    /// </summary>
    public abstract class SgeMetadataPluginComponent : DmsApplication
    {
        #region Constants

        /// <summary>
        /// The derived classes pass this const into each OPCode they create.
        /// </summary>
        protected const DmsApplication.Component COMPONENT = DmsApplication.Component.SgeMetadataPlugin;

        #endregion

        #region Module-ID-Enumeration

        /// <summary>
        /// Liste aller Modul-IDs für <see cref="COMPONENT"/>
        /// </summary>
        protected enum Module
        {
            /// <summary>
            /// The value 0 names no project, so each module class chooses a nonzero member.
            /// </summary>
            None = 0,

            /// <summary>
            /// Code aus dem Projekt SGE.Metadata.Plugin
            /// </summary>
            PluginBase = 1,

            /// <summary>
            /// Code aus dem Projekt SGE.Metadata.Plugin.Workflow
            /// </summary>
            Workflow = 2,

            /// <summary>
            /// Code aus dem Project SGE.Metadata.Plugin.Data
            /// </summary>
            Data = 3,

            /// <summary>
            /// Code aus dem Project SGE.Metadata.Plugin.Presentation
            /// </summary>
            Presentation = 4
        }

        #endregion
    }
}
