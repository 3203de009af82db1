/*
 * Declares the record for table N_PROJEKT, exposed as DmsModel.ICompanyProject. Each property
 * names its column through a DmsDataModelMappingAttribute. The project points to its client in
 * three ways and to a debtor/creditor by number.
 */
using System;
using System.Xml.Serialization;

using DmsModel = Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    [DmsDtoAttribute(typeof(DmsModel.ICompanyProject))]
    [DmsDataModelTableNameAttribute("N_PROJEKT")]
    public class CompanyProject : DmsBaseDto, DmsModel.ICompanyProject
    {
        [DmsDataModelMappingAttribute("PROJEKT_GUID")]
        public String Guid { get; set; }

        [DmsDataModelMappingAttribute("PROJEKT_NR")]
        public String Number { get; set; }

        [DmsDataModelMappingAttribute("PROJEKT_BEZ")]
        public String Description { get; set; }

        /// <summary>
        /// The client is named three ways: MANDANT_GUID, MANDANT_ID and MANDANT_NR. Nothing here
        /// keeps them in step, so code that writes a project must set each one its readers use.
        /// </summary>
        [DmsDataModelMappingAttribute("MANDANT_GUID")]
        public String ClientGuid { get; set; }

        [DmsDataModelMappingAttribute("MANDANT_ID")]
        public String ClientId { get; set; }

        [DmsDataModelMappingAttribute("MANDANT_NR")]
        public String ClientNumber { get; set; }

        /// <summary>
        /// DEBKRED_NR is also the column that DebCred.Number maps in N_DEBKRED.
        /// </summary>
        [DmsDataModelMappingAttribute("DEBKRED_NR")]
        public String DebKredNumber { get; set; }

        [DmsDataModelMappingAttribute("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        [DmsDataModelMappingAttribute("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        [DmsDataModelMappingAttribute("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        [DmsDataModelMappingAttribute("SYSROWID")]
        public string SysRowid { get; set; }
    }
}
