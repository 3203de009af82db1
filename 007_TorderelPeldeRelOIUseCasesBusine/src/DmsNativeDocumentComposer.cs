/*
 * Creates the native archive document of a new DMS document: an empty document of the archive
 * table (DDC) that the DMS document was created for (its CtxtDocument context); the table's index
 * fields become the DMS document's (empty) properties, and it gets a new unique document id and,
 * where the table has one, the next document number.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
    using System;
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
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
            var saperionApplication = DmsServiceProvider.GetService<ISaperionApplication>();
            IDocument nativeDocument = saperionApplication.CreateDoc();
            nativeDocument.New();
            nativeDocument.Dbname = dmsDocument.GetParameterValue("CtxtDocument");
            dmsDocument.NativeDocument = nativeDocument;
            foreach (IDdcField field in saperionApplication.DdcFields(nativeDocument.Dbname))
            {
                if (!dmsDocument.Properties.Exists(field.Name))
                {
                    dmsDocument.Properties.AsDmsDocumentPropertiesInternal().AddOrUpdate(
                        new DmsDocumentPropertyModifiable { NameProperty = field.Name, StringValueProperty = string.Empty, DataStoreInformationProperty = true });
                }
            }
            if (dmsDocument.Properties.Exists("UNIQUE_DOK_ID") && string.IsNullOrEmpty(dmsDocument.UniqueDocId))
            {
                dmsDocument.UniqueDocId = Guid.NewGuid().ToString().ToUpperInvariant();
            }
            if (dmsDocument.Properties.Exists("DOKU_NR") && string.IsNullOrEmpty(dmsDocument.Properties.GetPropertyValue("DOKU_NR")))
            {
                dmsDocument.Properties.SetPropertyValue("DOKU_NR", saperionApplication.GetUniqueId("DOKU_NR", 1).ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
