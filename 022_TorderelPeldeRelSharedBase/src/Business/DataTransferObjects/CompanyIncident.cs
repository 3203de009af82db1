/*
 * Declares the record for table N_VORGANG, exposed as DmsModel.ICompanyIncident. An incident
 * carries its own number and description and points to its client by both MANDANT_ID and
 * MANDANT_NR. Unlike the project, commodity and cost records, this class declares no SYSTIMESTAMP
 * property, only the modify user, row id and index state.
 */
using System;

using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using DmsModel = Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Business object for incidents of a DMS company.
    /// </summary>
    /// 
    [DmsDtoAttribute (typeof (DmsModel.ICompanyIncident))]
    [DmsDataModelTableNameAttribute ("N_VORGANG")]
    public class CompanyIncident : DmsBaseDto, DmsModel.ICompanyIncident
    {
        /// <summary>
        /// Number of the incident
        /// </summary>
        [DmsDataModelMappingAttribute("VORGANG_NR")]
        public string Number { get; set; }

        /// <summary>
        /// Description of the incident
        /// </summary>
        [DmsDataModelMappingAttribute("VORGANG_BEZ")]
        public string Description { get; set; }

        /// <summary>
        /// Client ID of the incident
        /// </summary>
        [DmsDataModelMappingAttribute("MANDANT_ID")]
        public string ClientId { get; set; }

        /// <summary>
        /// Company number
        /// </summary>
        [DmsDataModelMappingAttribute("MANDANT_NR")]
        public string ClientNumber { get; set; }

        /// <summary>
        /// Setters hold values as given, null included. Any check on the user name is left to
        /// whoever fills the record.
        /// </summary>
        [DmsDataModelMappingAttribute("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }
        /// <summary>
        /// Rowid of the database table the incident is stored in
        /// </summary>
        [DmsDataModelMappingAttribute("SYSROWID")]
        public string SysRowId { get; set; }

        /// <summary>
        /// Index state of the incident.
        /// If index state is 0, no indexation was set.
        /// </summary>
        [DmsDataModelMappingAttribute("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }
    }
}
