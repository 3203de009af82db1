/*
 * Answers configuration questions from the system row of the data model (SYS_TORDEREL): the
 * master-data system, how responsible employees are written, and the placeholder client and order.
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    [DmsService(typeof(IConfigurationService))]
    public sealed class ConfigurationService : IConfigurationService
    {
        public ISysTorderel GetSysTorderel()
        {
            // The service is resolved and the system row read again on every call, so each method
            // below reads it once per call.
            return DmsServiceProvider.GetService<ISysTorderelPersistenceService>().GetSysTorderel();
        }

        public bool IsMasterDataSystemEoClassic()
        {
            ISysTorderel sysTorderel = GetSysTorderel();
            // A missing system row gives false here and in the EoComfort check, so both checks can
            // be false at the same time.
            return sysTorderel != null && sysTorderel.MasterDataSystem == MasterDataSystems.EoClassic;
        }

        public bool IsMasterDataSystemEoComfort()
        {
            ISysTorderel sysTorderel = GetSysTorderel();
            return sysTorderel != null && sysTorderel.MasterDataSystem == MasterDataSystems.EoComfort;
        }

        public FormatTypeResponsibleEmployeeOrPartner GetFormatTypeResponsibleEmployeeOrPartner()
        {
            ISysTorderel sysTorderel = GetSysTorderel();
            FormatTypeResponsibleEmployeeOrPartner formatType;
            // EmployeeOrder is parsed without regard to case, so "number" gives Number.
            // Enum.TryParse also accepts numeric strings. A missing row, a null value or an
            // unparsable value all fall back to Number.
            return sysTorderel != null && Enum.TryParse(sysTorderel.EmployeeOrder, true, out formatType) ? formatType : FormatTypeResponsibleEmployeeOrPartner.Number;
        }

        public AdvocateDefaultClient GetAdvocateDefaultClient()
        {
            ISysTorderel sysTorderel = GetSysTorderel();
            // Gives null when there is no system row, so callers must check for it. Otherwise each
            // call builds a new object from the three placeholder-client fields.
            return sysTorderel == null ? null : new AdvocateDefaultClient
            {
                Identifier = sysTorderel.PlaceholderClientIdentifier,
                Number = sysTorderel.PlaceholderClientNumber,
                Name = sysTorderel.PlaceholderClientName
            };
        }

        public AdvocateDefaultOrder GetAdvocateDefaultOrder()
        {
            ISysTorderel sysTorderel = GetSysTorderel();
            // Likewise null without a system row; otherwise it carries the placeholder order's
            // year number and name.
            return sysTorderel == null ? null : new AdvocateDefaultOrder
            {
                YearNumber = sysTorderel.PlaceholderOrderYearNumber,
                Name = sysTorderel.PlaceholderOrderName
            };
        }
    }
}
