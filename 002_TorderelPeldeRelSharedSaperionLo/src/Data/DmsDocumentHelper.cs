/*
 * Converts the UID a user sees in the archive client into the document's hex UID by loading it.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    [DmsService(typeof(IDmsDocumentHelper))]
    public class DmsDocumentHelper : IDmsDocumentHelper
    {
        public string ConvertFrontendUidToHexUid(string frontendUid)
        {
            using (var document = SaperionComApi.Application.CreateDoc())
            {
                document.Load(frontendUid);
                return document.HexUid;
            }
        }
    }
}
