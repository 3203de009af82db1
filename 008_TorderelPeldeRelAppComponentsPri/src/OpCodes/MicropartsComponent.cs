namespace Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes
{
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes;

    /// <summary>
    /// Defines the Micropart component and its modules.
    /// </summary>
    public class MicropartsComponent : DmsApplication
    {
        /// <summary>
        /// Defines the component.
        /// </summary>
        protected const Component COMPONENT = Component.Microparts;

        /// <summary>
        /// Defines all modules of the Microparts.
        /// </summary>
        protected enum Module
        {
            /// <summary>
            /// Kein Modul.
            /// </summary>
            None,

            /// <summary>
            /// Modul des Berichtsdialogs
            /// </summary>
            ReportDialog,

            /// <summary>
            /// Modul des Notizdialogs
            /// </summary>
            NoteDialog,

            /// <summary>
            /// Modul des MultiIndex-Dialogs.
            /// </summary>
            MultiIndexDialog,

            /// <summary>
            /// Modul der Feldhandler.
            /// </summary>
            FieldHandlers,

            /// <summary>
            /// Modul der korporativen, hier kundenspezifischen Feldhandler.
            /// </summary>
            CorporateFieldHandlers,

            /// <summary>
            /// Modul des DataBrowseDialogs.
            /// </summary>
            DataBrowseDialog,
        }
    }
}
