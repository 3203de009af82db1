/*
 * Declares the record for table N_KOST1, exposed as DmsModel.ICompanyCostCentre. Its columns match
 * those of CompanyCostUnit, which reads N_KOST2, so a change to one layout usually means the same
 * change in the other. The centre names its client by KOST_MANDANTNR and carries type and business
 * year as plain strings. ToString gives a single line built from the long name and identifier.
 */
using System;

using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using DmsModel = Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Business object for a cost center of a DMS company.
    /// </summary>
    /// 
    [DmsDtoAttribute (typeof (DmsModel.ICompanyCostCentre))]
    [DmsDataModelTableNameAttribute ("N_KOST1")]
    public class CompanyCostCentre : DmsBaseDto, DmsModel.ICompanyCostCentre
    {
        /// <summary>
        /// Identifier of the cost center.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_ID")]
        public String Identifier { get; set; }

        /// <summary>
        /// Number of cost center.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_NR")]
        public String Number { get; set; }

        /// <summary>
        /// Name of cost center.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_LANGBEZ")]
        public String LongName { get; set; }

        /// <summary>
        /// Short name of cost center.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_KURZBEZ")]
        public String ShortName { get; set; }

        /// <summary>
        /// Number of the client the cost center is assigned to.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_MANDANTNR")]
        public String ClientNumber { get; set; }

        /// <summary>
        /// Type of cost center.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_TYP")]
        public String Type { get; set; }

        /// <summary>
        /// Business year of cost center.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_WJ")]
        public String BusinessYear { get; set; }

        /// <summary>
        /// Date of last modification of cost center.
        /// </summary>
        [DmsDataModelMappingAttribute ("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        /// <summary>
        /// SYSMODIFYUSER
        /// </summary>
        [DmsDataModelMappingAttribute ("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <summary>
        /// Defaults to 0 until it is set from the row. The sibling records treat 0 as "no
        /// indexation set".
        /// </summary>
        [DmsDataModelMappingAttribute ("SYSINDEXSTATE")]
        public Int32 SysIndexState { get; set; }

        /// <summary>
        /// Uses the invariant culture and prints only LongName and Identifier. For example,
        /// LongName "Sales" and Identifier "7" give "CompanyCostCentre;LongName=Sales;ID=7".
        /// Because GetType().Name is used, a subclass would print its own name here.
        /// </summary>
        public override String ToString()
        {
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0};LongName={1};ID={2}", GetType().Name, LongName, Identifier);
        }
    }
}
