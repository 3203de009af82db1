/*
 * Builds short, localized display labels for master-data items. Each label comes from a format
 * string loaded from the resource manager under an item-specific key, with one identifying value
 * of the item inserted into it. Every overload returns an empty string instead of throwing when
 * the item or the resource manager is null, and some also do so when the item has nothing usable
 * to show. Company, client and case file labels prefer the number and fall back to the guid. Units
 * and document types use the number, and inbound and outbound types use the name.
 */
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.Framework.ResourceDataModel;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    /// <summary>
    ///     Helferklasse mit ein paar nützlichen Methoden auf den DMS Datentypen.
    /// </summary>
    internal static class DtoExtensions
    {
        /// <summary>
        ///     Gibt eine Bezeichnung für einen Datentyp <see cref="ICompany" />
        /// </summary>
        /// <param name="company">Einzusetzender Datentyp</param>
        /// <param name="resourceDataManager">Resourcemanager</param>
        /// <returns></returns>
        public static string GetBez(this ICompany company, IResourceDataManager resourceDataManager)
        {
            // The item is checked before the resource manager, so a null item never causes a
            // resource lookup. Both cases give the same empty result, so a caller cannot tell them
            // apart.
            if (company == null)
                return string.Empty;

            if (resourceDataManager == null)
                return string.Empty;

            // The format is read from the resource set named by the second argument, and the value
            // is inserted at {0}. With a format such as "Company {0}" and Number "12", the label
            // is "Company 12".
            var format = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCompany", "Torderel.PeldeRel.AppComponents.Resources");

            // A blank or whitespace-only number falls back to the guid, so a company whose Number
            // is "  " is labelled with its guid instead.
            if(!string.IsNullOrWhiteSpace(company.Number))
                return string.Format(format, company.Number);

            return string.Format(format, company.Guid);
        }

        /// <summary>
        ///     Gibt eine Bezeichnung für einen Datentyp <see cref="IClient" />
        /// </summary>
        /// <param name="client">Einzusetzender Datentyp</param>
        /// <param name="resourceDataManager">Resourcemanager</param>
        /// <returns></returns>
        public static string GetBez(this IClient client, IResourceDataManager resourceDataManager)
        {
            if (client == null)
                return string.Empty;

            if (resourceDataManager == null)
                return string.Empty;

            // Client labels use the same number-then-guid rule as company labels, with their own
            // resource key.
            var format = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleClient", "Torderel.PeldeRel.AppComponents.Resources");

            if(!string.IsNullOrWhiteSpace(client.Number))
                return string.Format(format, client.Number);

            return string.Format(format, client.Guid);
        }

        /// <summary>
        ///     Gibt eine Bezeichnung für einen Datentyp <see cref="ICaseFile" />
        /// </summary>
        /// <param name="caseFile">Einzusetzender Datentyp</param>
        /// <param name="resourceDataManager">Resourcemanager</param>
        /// <returns></returns>
        public static string GetBez(this ICaseFile caseFile, IResourceDataManager resourceDataManager)
        {
            if (caseFile == null)
                return string.Empty;

            if (resourceDataManager == null)
                return string.Empty;

            var format = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleCaseFile", "Torderel.PeldeRel.AppComponents.Resources");

            // The number is read from the case file's reference, not from the case file itself, so
            // CaseFileReference must be non-null. A blank number falls back to the case file guid.
            if (!string.IsNullOrWhiteSpace(caseFile.CaseFileReference.Number))
                return string.Format(format, caseFile.CaseFileReference.Number);

            return string.Format(format, caseFile.Guid);
        }

        /// <summary>
        ///     Gibt eine Bezeichnung für einen Datentyp <see cref="IUnit" />
        /// </summary>
        /// <param name="dto">Einzusetzender Datentyp</param>
        /// <param name="resourceDataManager">Resourcemanager</param>
        /// <returns></returns>
        public static string GetBez(this IUnit dto, IResourceDataManager resourceDataManager)
        {
            // Number is compared numerically. Negative numbers give an empty label, while 0 and
            // above are formatted, so a unit with Number 0 still gets a label such as "Unit 0".
            if (dto == null || dto.Number < 0)
                return string.Empty;

            if (resourceDataManager == null)
                return string.Empty;

            var format = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleUnit", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(format, dto.Number);
        }

        /// <summary>
        ///     Gibt eine Bezeichnung für einen Datentyp <see cref="IInboundDocumentType" />
        /// </summary>
        /// <param name="dto">Einzusetzender Datentyp</param>
        /// <param name="resourceDataManager">Resourcemanager</param>
        /// <returns></returns>
        public static string GetBez(this IInboundDocumentType dto, IResourceDataManager resourceDataManager)
        {
            // Document type labels check only for null and format the number whatever its value.
            if (dto == null)
                return string.Empty;

            if (resourceDataManager == null)
                return string.Empty;

            var format = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleInboundDocumentType", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(format, dto.Number);
        }

        /// <summary>
        ///     Gibt eine Bezeichnung für einen Datentyp <see cref="IInboundType" />
        /// </summary>
        /// <param name="dto">Einzusetzender Datentyp</param>
        /// <param name="resourceDataManager">Resourcemanager</param>
        /// <returns></returns>
        public static string GetBez(this IInboundType dto, IResourceDataManager resourceDataManager)
        {
            // A null or blank name ends the call before the resource lookup, because the name is
            // the only value the label shows.
            if (dto == null || string.IsNullOrWhiteSpace(dto.Name))
                return string.Empty;

            if (resourceDataManager == null)
                return string.Empty;

            var format = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleInboundType", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(format, dto.Name);
        }

        /// <summary>
        ///     Gibt eine Bezeichnung für einen Datentyp <see cref="IOutboundDocumentType" />
        /// </summary>
        /// <param name="dto">Einzusetzender Datentyp</param>
        /// <param name="resourceDataManager">Resourcemanager</param>
        /// <returns></returns>
        public static string GetBez(this IOutboundDocumentType dto, IResourceDataManager resourceDataManager)
        {
            if (dto == null)
                return string.Empty;

            if (resourceDataManager == null)
                return string.Empty;

            var format = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleOutboundDocumentType", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(format, dto.Number);
        }

        /// <summary>
        ///     Gibt eine Bezeichnung für einen Datentyp <see cref="IOutboundType" />
        /// </summary>
        /// <param name="dto">Einzusetzender Datentyp</param>
        /// <param name="resourceDataManager">Resourcemanager</param>
        /// <returns></returns>
        public static string GetBez(this IOutboundType dto, IResourceDataManager resourceDataManager)
        {
            // Outbound types follow the inbound-type rule: no label is built without a non-blank
            // name.
            if (dto == null || string.IsNullOrWhiteSpace(dto.Name))
                return string.Empty;

            if (resourceDataManager == null)
                return string.Empty;

            var format = resourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_MasterDataTransfer_ItemName_SingleOutboundType", "Torderel.PeldeRel.AppComponents.Resources");
            return string.Format(format, dto.Name);
        }
    }
}
