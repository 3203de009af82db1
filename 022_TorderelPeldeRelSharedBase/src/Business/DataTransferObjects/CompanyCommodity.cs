/*
 * Declares the record for table N_ARTIKEL, exposed as DmsModel.ICompanyCommodity. An article can
 * be found by three separate keys (ARTIKEL_UID, ARTIKEL_ID, ARTIKEL_NR), and it names its client
 * by id and by number.
 */
using System;

using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using DmsModel = Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Guid is typed as String, so values pass through as text and are never parsed or checked as
    /// System.Guid. SysTimeStamp is a non-nullable DateTime and reads DateTime.MinValue until it is
    /// set. SysIndexState reads 0 until it is set. Unlike ClientGroup and the cost records, the
    /// class declares no ToString of its own.
    /// </summary>
    [DmsDtoAttribute (typeof (DmsModel.ICompanyCommodity))]
    [DmsDataModelTableNameAttribute ("N_ARTIKEL")]
    public class CompanyCommodity : DmsBaseDto, DmsModel.ICompanyCommodity
    {
        /// <summary>
        /// Guid of the article
        /// </summary>
        [DmsDataModelMappingAttribute ("ARTIKEL_UID")]
        public String Guid { get; set; }

        /// <summary>
        /// Identifier of the article
        /// </summary>
        [DmsDataModelMappingAttribute ("ARTIKEL_ID")]
        public String Identifier { get; set; }

        /// <summary>
        /// Article number
        /// </summary>
        [DmsDataModelMappingAttribute("ARTIKEL_NR")]
        public string Number { get; set; }

        /// <summary>
        /// Article description
        /// </summary>
        [DmsDataModelMappingAttribute("ARTIKEL_BEZ")]
        public string Description { get; set; }

        /// <summary>
        /// Client ID of article
        /// </summary>
        [DmsDataModelMappingAttribute("MANDANT_ID")]
        public string ClientId { get; set; }

        /// <summary>
        /// Client number of article
        /// </summary>
        [DmsDataModelMappingAttribute("MANDANT_NR")]
        public string ClientNumber { get; set; }

        /// <summary>
        /// Timestamp of the last update of the data set.
        /// </summary>
        [DmsDataModelMappingAttribute("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        /// <summary>
        /// SYSMODIFYUSER
        /// </summary>
        [DmsDataModelMappingAttribute("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <summary>
        /// Index state of the article.
        /// If index state is 0, no indexation was set.
        /// </summary>
        [DmsDataModelMappingAttribute("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }
    }
}
