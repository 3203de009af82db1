/*
 * Maps a row of N_KZL_UNTERNEHMEN onto a company with ACL, GUID, integer identifier, number, name,
 * main indicator and the shared system columns. Its branches, subject groups and cost centres
 * carry no mapping attribute, so they are filled only through their setters; each is held in a
 * private field and reads as an empty list until something is assigned. ToString gives the type
 * name, number and GUID.
 */
namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// This class represents a company.
    /// </summary>
    [DmsDto(typeof(ICompany))]
    [DmsDataModelTableName("N_KZL_UNTERNEHMEN")]
    public class Company : DmsBaseDto, ICompany
    {
        /// <summary>
        /// Null until SubjectGroups is first read or set; the same holds for the two fields below.
        /// </summary>
        private IEnumerable<ISubjectGroup> _subjectGroups;

        private IEnumerable<ICostCentre> _costCentres;

        private IEnumerable<IBranch> _branches;

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_UNT_ACL")]
        public string Acl { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_UNT_GUID")]
        public string Guid { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_UNT_ID")]
        public int Identifier { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_UNT_NR")]
        public string Number { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_UNT_BEZ")]
        public string Name { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("KZL_UNT_HKZ")]
        public string MainIndicator { get; set; }

        /// <inheritdoc />
        public IEnumerable<IBranch> Branches
        {
            get
            {
                // On first read with nothing set, creates and keeps an empty list, so callers can
                // enumerate without a null check and repeated reads return the same list.
                return this._branches ?? (this._branches = (new List<IBranch>()).ToList());
            }

            set
            {
                // Stores the given sequence reference as is; assigning null makes the next read
                // produce a new empty list.
                this._branches = value;
            }
        }

        /// <inheritdoc />
        public IEnumerable<ISubjectGroup> SubjectGroups
        {
            get
            {
                // Same lazy empty list as Branches, so this never returns null.
                return this._subjectGroups ?? (this._subjectGroups = (new List<ISubjectGroup>()).ToList());
            }

            set
            {
                this._subjectGroups = value;
            }
        }

        /// <inheritdoc />
        public IEnumerable<ICostCentre> CostCentres
        {
            get
            {
                // Same lazy empty list as Branches, never null.
                return this._costCentres ?? (this._costCentres = (new List<ICostCentre>()).ToList());
            }

            set
            {
                this._costCentres = value;
            }
        }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public System.DateTime SysTimeStamp { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState { get; set; }

        /// <inheritdoc />
        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId { get; set; }


        /// <inheritdoc/>
        public override string ToString()
        {
            // Number "01" and Guid "g7" give "Company;Number=01;Guid=g7".
            return string.Format(CultureInfo.InvariantCulture, "{0};Number={1};Guid={2}", this.GetType().Name, this.Number, this.Guid);
        }
    }
}
