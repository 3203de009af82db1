/*
 * Declares the record for table N_MANDANT_GRUPPE, exposed as DmsModel.IClientGroup on top of
 * DmsBaseDto. Each property names its column through a DmsDataModelMappingAttribute, and ToString
 * gives a short text form for display.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using DmsModel = Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    [DmsDtoAttribute(typeof(DmsModel.IClientGroup))]
    [DmsDataModelTableNameAttribute("N_MANDANT_GRUPPE")]
    public class ClientGroup : DmsBaseDto, DmsModel.IClientGroup
    {
        [DmsDataModelMappingAttribute("MANDANT_GRUPPE")]
        public String Name { get; set; }

        [DmsDataModelMappingAttribute("MANDANT_GRUPPE_ACL")]
        public String Acl { get; set; }

        [DmsDataModelMappingAttribute("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        [DmsDataModelMappingAttribute("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        [DmsDataModelMappingAttribute("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        [DmsDataModelMappingAttribute("SYSROWID")]
        public string SysRowId { get; set; }

        /// <summary>
        /// Formats with the invariant culture, so the output does not change with the thread's
        /// locale. GetType().Name gives the runtime type, and a null Name prints as empty, giving
        /// "ClientGroup;Name=".
        /// </summary>
        public override String ToString()
        {
            return String.Format(CultureInfo.InvariantCulture, "{0};Name={1}", GetType().Name, Name);
        }
    }
}
