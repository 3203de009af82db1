/*
 * Creates the native archive document of a new DMS document: an empty document of the archive
 * table (DDC) that the DMS document was created for (its CtxtDocument context).
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    using System;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;
    using Torderel.PeldeRel.Shared.Saperion;

    [DmsService(typeof(IDmsNativeDocumentComposer))]
    public sealed class DmsNativeDocumentComposer : IDmsNativeDocumentComposer
    {
        public void CreateNewNativeDocument(IDmsDocument dmsDocument)
        {
            if (dmsDocument == null)
            {
                throw new ArgumentNullException(nameof(dmsDocument), "NO DMS-document given!");
            }
            IDocument nativeDocument = DmsServiceProvider.GetService<ISaperionApplication>().CreateDoc();
            nativeDocument.New();
            nativeDocument.Dbname = dmsDocument.GetParameterValue("CtxtDocument");
            dmsDocument.NativeDocument = nativeDocument;
        }
    }
}
