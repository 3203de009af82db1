/*
 * Declares the record for table N_VERTRAGS_STATUS, exposed as DmsModel.ICompanyContractState,
 * with one value column and two system columns.
 */
using System;

using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using DmsModel = Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    [DmsDtoAttribute (typeof (DmsModel.ICompanyContractState))]
    [DmsDataModelTableNameAttribute ("N_VERTRAGS_STATUS")]
    public class CompanyContractState : DmsBaseDto, DmsModel.ICompanyContractState
    {
        /// <summary>
        /// Holds the state as free text. No set of allowed values is checked here.
        /// </summary>
        [DmsDataModelMappingAttribute ("VERTRAGS_STATUS")]
        public String State { get; set; }

        [DmsDataModelMappingAttribute ("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        [DmsDataModelMappingAttribute ("SYSINDEXSTATE")]
        public Int32 SysIndexState { get; set; }
    }
}
