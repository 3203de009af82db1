/*
 * The data object interface of SysTorderel, the members its DTO in Shared.Base implements and its callers use.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;
    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;

    /// <summary>
    /// System-wide settings of the DMS data model as one DTO; unlike the other domain interfaces
    /// shown, it has no SysRowId.
    /// </summary>
    public interface ISysTorderel : IDmsBaseDto
    {
        bool Pocket { get; set; }
        /// <summary>
        /// MasterDataSystems comes from Shared.Base.PrivateInterfaces and is the only member here
        /// whose type is not bool, string or DateTime.
        /// </summary>
        MasterDataSystems MasterDataSystem { get; set; }
        string DdmaArchiveMask { get; set; }
        string DmsModelVersion { get; set; }
        bool UseOutbound { get; set; }
        bool UseInbound { get; set; }
        string Build { get; set; }
        bool OutboundReadonly { get; set; }
        bool OutboundCentral { get; set; }
        /// <summary>
        /// The four defaults are plain strings, not the ICostCentre, IBranch, ISubjectGroup or
        /// ICompany references that IOrder carries.
        /// </summary>
        string DefaultCostCentre { get; set; }
        string DefaultBranch { get; set; }
        string DefaultSubjectGroup { get; set; }
        string DefaultCompany { get; set; }
        string EmployeeOrder { get; set; }
        DateTime? CaseFileSyncDate { get; set; }
        string Scheme { get; set; }
        /// <summary>
        /// These five values hold the same fields as AdvocateDefaultClient (Identifier, Number,
        /// Name) and AdvocateDefaultOrder (YearNumber, Name).
        /// </summary>
        string PlaceholderClientIdentifier { get; set; }
        string PlaceholderClientNumber { get; set; }
        string PlaceholderClientName { get; set; }
        string PlaceholderOrderYearNumber { get; set; }
        string PlaceholderOrderName { get; set; }
        bool ExternalCaseFiles { get; set; }
        bool COPYGERBEZEICHNUNG1 { get; set; }
        bool MobileExtension { get; set; }
        bool GuidIdMapping { get; set; }
        DateTime SysTimeStamp { get; set; }
        string SysModifyUser { get; set; }
        int SysIndexState { get; set; }
    }
}
