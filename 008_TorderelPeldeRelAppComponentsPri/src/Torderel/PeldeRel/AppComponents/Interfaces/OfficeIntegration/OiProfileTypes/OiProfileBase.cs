/*
 * What every office-integration profile has: its application, its configuration section, name,
 * archive table (DDC), mask, field mappings, and who may use it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    using System.Collections.Generic;
    using MetaData;

    /// <summary>
    /// Holds the state shared by all profile kinds. The constructor fixes the application for the
    /// profile's lifetime (private setter), starts the profile as active and gives it an empty
    /// mapping list, so Mappings is not null unless a caller sets it so.
    /// </summary>
    public abstract class OiProfileBase
    {
        protected OiProfileBase(OiApplication application)
        {
            Application = application;
            Active = true;
            Mappings = new List<FieldMapping>();
        }

        public OiApplication Application { get; private set; }

        public string SectionKey { get; set; }

        [MandatoryField]
        public string Name { get; set; }

        /// <summary>
        /// Ddc must be filled only for archive, archive-mail, insert and query profiles; an add
        /// profile may leave it empty.
        /// </summary>
        [MandatoryField(typeof(OiProfileArchive), typeof(OiProfileArchiveMail), typeof(OiProfileInsert), typeof(OiProfileQuery))]
        public string Ddc { get; set; }

        /// <summary>
        /// Mask is mandatory for the same types except insert profiles.
        /// </summary>
        [MandatoryField(typeof(OiProfileArchive), typeof(OiProfileArchiveMail), typeof(OiProfileQuery))]
        public string Mask { get; set; }

        public string SysClient { get; set; }

        public bool Active { get; set; }

        public string GroupList { get; set; }

        public string UserList { get; set; }

        public OiProfileStatus Status { get; set; }

        public IReadOnlyCollection<FieldMapping> Mappings { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
