/*
 * While DMS properties are written into a document, keeps the document's events from reaching the
 * add-in (and so the add-in from marking or re-processing the document), when the configuration
 * asks for it. Disposing the guard turns the events back on.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    using System;
    using AppComponents.Interfaces.OfficeIntegration;

    public sealed class OiNoContaminationGuardian : IDisposable
    {
        private IOfficeDocumentAdapter _documentAdapter;

        private OiNoContaminationGuardian(IOfficeDocumentAdapter documentAdapter)
        {
            _documentAdapter = documentAdapter;
            _documentAdapter?.ToggleEvents(false);
        }

        public static IDisposable Guard(bool noContamination, IOfficeDocumentAdapter documentAdapter)
        {
            return new OiNoContaminationGuardian(noContamination ? documentAdapter : null);
        }

        public void Dispose()
        {
            _documentAdapter?.ToggleEvents(true);
            _documentAdapter = null;
        }
    }
}
