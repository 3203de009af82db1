/*
 * An optional diagnostics service that shows a document's metadata.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Diagnostics
{
    using System;
    using System.Collections.Generic;

    public interface IOiDocumentMetadataVisualizer
    {
        void RequestDocumentMetadata(Action<IDictionary<string, string>> deliverDocumentMetadata);

        void ShowDocumentMetadata(string applicationName, string documentName, string additionalInfo);
    }
}
