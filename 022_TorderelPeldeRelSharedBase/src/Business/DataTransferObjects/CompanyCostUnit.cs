/*
 * Declares the record for table N_KOST2, exposed as DmsModel.ICompanyCostUnit. Its columns match
 * those of CompanyCostCentre, which reads N_KOST1, so a change to one layout usually means the
 * same change in the other. A cost unit is tied to a client by KOST_MANDANTNR and to a business
 * year held as text. ToString gives a single line built from the long name and identifier.
 */
using System;

using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using DmsModel = Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Business object for a cost unit of a DMS company.
    /// </summary>
    /// 
    [DmsDtoAttribute (typeof (DmsModel.ICompanyCostUnit))]
    [DmsDataModelTableNameAttribute ("N_KOST2")]
    public class CompanyCostUnit : DmsBaseDto, DmsModel.ICompanyCostUnit
    {
        /// <summary>
        /// Identifier of the cost unit.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_ID")]
        public String Identifier { get; set; }

        /// <summary>
        /// Number of cost unit.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_NR")]
        public String Number { get; set; }

        /// <summary>
        /// Name of cost unit.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_LANGBEZ")]
        public String LongName { get; set; }

        /// <summary>
        /// Short name of cost unit.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_KURZBEZ")]
        public String ShortName { get; set; }

        /// <summary>
        /// Number of the client the cost unit is assigned to.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_MANDANTNR")]
        public String ClientNumber { get; set; }

        /// <summary>
        /// Type of cost unit.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_TYP")]
        public String Type { get; set; }

        /// <summary>
        /// Business year of cost unit.
        /// </summary>
        [DmsDataModelMappingAttribute ("KOST_WJ")]
        public String BusinessYear { get; set; }

        /// <summary>
        /// Date of last modification of cost unit.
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
        /// Uses the invariant culture so the text is the same on every locale. Only LongName and
        /// Identifier appear. For example, LongName "Fleet" and Identifier "12" give
        /// "CompanyCostUnit;LongName=Fleet;ID=12", and a null LongName yields
        /// "CompanyCostUnit;LongName=;ID=12".
        /// </summary>
        public override String ToString()
        {
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0};LongName={1};ID={2}", GetType().Name, LongName, Identifier);
        }
    }
}
