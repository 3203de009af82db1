/*
 * Declares the record for table N_KONTO_SKIL, exposed as DmsModel.ICompanyNominalAccount. Each
 * property names its column through a DmsDataModelMappingAttribute. The account is tied to a
 * client only by KONTO_MANDANT_NR. ToString combines the type name, description and identifier
 * into one line for display.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using DmsModel = Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Business object for a nominal account of a DMS company.
    /// </summary>
    /// 
    [DmsDtoAttribute (typeof (DmsModel.ICompanyNominalAccount))]
    [DmsDataModelTableNameAttribute ("N_KONTO_SKIL")]
    public class CompanyNominalAccount : DmsBaseDto, DmsModel.ICompanyNominalAccount
    {
        /// <summary>
        /// Gets or sets the nominal account identifier.
        /// </summary>
        [DmsDataModelMappingAttribute("KONTO_ID")]
        public String Identifier { get; set; }

        /// <summary>
        /// Gets or sets a nominal account number.
        /// </summary>
        /// <value>Nominal account number.</value>
        /// 
        [DmsDataModelMappingAttribute ("KONTO_NR")]
        public String AccountNumber { get; set; }

        /// <summary>
        /// Gets or sets a nominal account description.
        /// </summary>
        /// <value>Nominal account description.</value>
        /// 
        [DmsDataModelMappingAttribute ("KONTO_BEZ")]
        public String AccountDescription { get; set; }

        /// <summary>
        /// Gets or sets a nominal account.
        /// </summary>
        /// <value>Nominal account type.</value>
        /// 
        [DmsDataModelMappingAttribute ("KONTO_TYP")]
        public String Type { get; set; }

        /// <summary>
        /// Gets or sets the client number this nominal accounts belongs to.
        /// </summary>
        /// <value>Client number.</value>
        /// 
        [DmsDataModelMappingAttribute ("KONTO_MANDANT_NR")]
        public String ClientNumber { get; set; }

        /// <summary>
        /// Being a non-nullable DateTime, this reads DateTime.MinValue on a record whose timestamp
        /// was never set.
        /// </summary>
        [DmsDataModelMappingAttribute ("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        /// <summary>
        /// SYSMODIFYUSER
        /// </summary>
        [DmsDataModelMappingAttribute ("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <summary>
        /// Defaults to 0 on a new record. The sibling records treat 0 as "no indexation set".
        /// </summary>
        [DmsDataModelMappingAttribute ("SYSINDEXSTATE")]
        public Int32 SysIndexState { get; set; }

        /// <summary>
        /// Uses the invariant culture. AccountNumber is not part of the output, so an Identifier
        /// "4711" with description "Bank" gives "CompanyNominalAccount;Description=Bank;ID=4711",
        /// and a null value prints as empty.
        /// </summary>
        public override String ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "{0};Description={1};ID={2}", GetType().Name, AccountDescription, Identifier);
        }
    }
}
