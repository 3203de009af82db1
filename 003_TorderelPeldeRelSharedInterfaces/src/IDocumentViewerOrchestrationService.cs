namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Provides methods to control the document viewer form.
    /// </summary>
    /// <version>1.0</version>
    public interface IDocumentViewerOrchestrationService
    {
        /// <summary>
        /// Gets a value indicating whether the viewer is already started or not.
        /// </summary>
        /// <version>1.0</version>
        bool ViewerStarted { get; }

        /// <summary>
        /// Shows the document on the viewer.
        /// </summary>
        /// <param name="documentId">the document Id</param>
        /// <version>1.0</version>
        void ShowDocument(string documentId);

        /// <summary>
        /// Closes the viewer.
        /// </summary>
        /// <version>1.0</version>
        void CloseViewer();
    }
}
