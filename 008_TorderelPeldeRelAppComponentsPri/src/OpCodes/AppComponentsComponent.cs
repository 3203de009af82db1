namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes
{
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

    /// <summary>
    /// Defines the AppComponents component and its modules.
    /// </summary>
    public class AppComponentsComponent : DmsApplication
    {
        /// <summary>
        /// Defines the component.
        /// </summary>
        protected const Component COMPONENT = Component.AppComponents;

        /// <summary>
        /// Defines all modules of AppComponents.
        /// </summary>
        protected enum Module
        {
            /// <summary>
            /// No module
            /// </summary>
            None,

            /// <summary>
            /// Blank Page for the "behind the scene" in InterfaceWizard
            /// </summary>
            WizardEmptyPageView,

            /// <summary>
            /// WaitDialog for the InterfaceWizard
            /// </summary>
            WaitDialog,

            /// <summary>
            /// All Presentation Services
            /// All classes in "AppComponents.Services.Presentation"
            /// </summary>
            PresentationServices,

            /// <summary>
            /// Diagnostic-Cockpit (DCPT) related classes in Framework and DMS Folder
            /// </summary>
            DiagnosticsCockpit,
            
            /// <summary>
            /// All Application Services
            /// </summary>
            BaseServices,

            /// <summary>
            /// Associations in AppComponents
            /// </summary>
            Associations

        }
    }
}
