/*
 * The DMS system configuration held in the data model (SYS_TORDEREL).
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    public interface IConfigurationService
    {
        /// <summary>
        /// Returns the same ISysTorderel type that ISysTorderelPersistenceService reads, but this
        /// service offers reads only.
        /// </summary>
        ISysTorderel GetSysTorderel();

        /// <summary>
        /// EO classic and EO comfort are asked for separately, each as its own bool.
        /// </summary>
        bool IsMasterDataSystemEoClassic();

        bool IsMasterDataSystemEoComfort();

        FormatTypeResponsibleEmployeeOrPartner GetFormatTypeResponsibleEmployeeOrPartner();

        AdvocateDefaultClient GetAdvocateDefaultClient();

        AdvocateDefaultOrder GetAdvocateDefaultOrder();
    }
}
