using System;

using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using DmsModel = Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Business object for orderfiles of a DMS company.
    /// </summary>
    /// 
    [DmsDtoAttribute (typeof (DmsModel.ICompanyOrderfile))]
    [DmsDataModelTableNameAttribute ("N_AUFTRAGSAKTE")]
    public class CompanyOrderfile : DmsBaseDto, DmsModel.ICompanyOrderfile
    {
        /// <summary>
        /// Orderfile number
        /// </summary>
        [DmsDataModelMappingAttribute ("AUFTRAG_NR")]
        public string Number { get; set; }

        /// <summary>
        /// Orderfile description
        /// </summary>
        [DmsDataModelMappingAttribute ("AUFTRAG_BEZ")]
        public string Description { get; set; }

        /// <summary>
        /// Company number
        /// </summary>
        [DmsDataModelMappingAttribute ("MANDANT_NR")]
        public string ClientNumber { get; set; }

        /// <summary>
        /// Timestamp of the last modification
        /// </summary>
        [DmsDataModelMappingAttribute("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        /// <summary>
        /// Rowid of the database table the orderfile is stored in
        /// </summary>
        [DmsDataModelMappingAttribute("SYSROWID")]
        public string SysRowId { get; set; }

        /// <summary>
        /// Index state of the orderfile.
        /// If index state is 0, no indexation was set.
        /// </summary>
        [DmsDataModelMappingAttribute("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }
    }
}
