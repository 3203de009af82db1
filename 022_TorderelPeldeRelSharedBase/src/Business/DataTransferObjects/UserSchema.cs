using System;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// DTO-type which implements the <see cref="IUserSchema" /> interface.
    /// </summary>
    [DmsDataModelTableName("XSUSR_Schema")]
    [DmsDtoAttribute(typeof(IUserSchema))]
    public class UserSchema : DmsBaseDto, IUserSchema
    {
        /// <summary>
        /// The login-name of a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("ANMELDENAME")]
        public string LoginName { get; set; }

        /// <summary>
        /// The email-address
        /// </summary>
        [DmsDataModelMapping("EMAIL")]
        public string Email { get; set; }

        /// <summary>
        /// The identifier
        /// </summary>
        [DmsDataModelMapping("ID")]
        public int Identifier { get; set; }

        /// <summary>
        /// The short-name of a user of PeldeRel
        /// </summary>
        [DmsDataModelMapping("KURZNAME")]
        public string ShortName { get; set; }

        /// <summary>
        /// The long-name of a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("LANGNAME")]
        public string LongName { get; set; }

        /// <summary>
        /// The full-name of a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("VOLLNAME")]
        public string FullName { get; set; }

        /// <summary>
        /// The first-name of a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("VORNAME")]
        public string FirstName { get; set; }

        /// <summary>
        /// The nuko-identifier of a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("NUKO_KUERZEL")]
        public string NukoId { get; set; }

        /// <summary>
        /// The nuko-last-name of a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("NUKO_NACHNAME")]
        public string NukoLastName { get; set; }

        /// <summary>
        /// The nuko-identifier of a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("NUKO")]
        public string Nuko { get; set; }

        /// <summary>
        /// The nuko-first-name of a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("NUKO_VORNAME")]
        public string NukoFirstName { get; set; }

        /// <summary>
        /// The employee-number of a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("PNR")]
        public string EmployeeNumber { get; set; }

        /// <summary>
        /// The user-status of a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("USER_STATUS")]
        public string Status { get; set; }

        /// <summary>
        /// The data-time of last modification.
        /// </summary>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp { get; set; }

        /// <summary>
        /// The user who did modified a user of PeldeRel.
        /// </summary>
        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <summary>
        /// The index-state of the user.
        /// </summary>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        /// <summary>
        /// The row-id.
        /// </summary>
        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }
    }
}
