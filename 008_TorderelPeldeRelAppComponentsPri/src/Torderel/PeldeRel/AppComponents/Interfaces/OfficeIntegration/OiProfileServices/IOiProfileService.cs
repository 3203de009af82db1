/*
 * Reads the office-integration profiles of an application from the DMS configuration.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileServices
{
    using System;
    using System.Collections.Generic;
    using OiProfileTypes;

    /// <summary>
    /// Gives typed or untyped access to an application's profiles, with overloads that add an
    /// active-only switch or a user name, a lookup of one profile by name, and a validation that
    /// returns the profiles in a dictionary keyed by string.
    /// </summary>
    public interface IOiProfileService
    {
        /// <summary>
        /// Generic overloads constrain TProfile to OiProfileBase, so only profile types can be
        /// requested.
        /// </summary>
        IEnumerable<TProfile> GetApplicationProfiles<TProfile>(OiApplication application) where TProfile : OiProfileBase;

        IEnumerable<TProfile> GetApplicationProfiles<TProfile>(OiApplication application, bool getOnlyActiveProfiles) where TProfile : OiProfileBase;

        IEnumerable<OiProfileBase> GetApplicationProfiles(OiApplication application, Type oiProfileType, string userName);

        IEnumerable<OiProfileBase> GetApplicationProfiles(OiApplication application, Type oiProfileType, bool getOnlyActiveProfiles, string userName);

        TProfile GetApplicationProfileByName<TProfile>(OiApplication application, string name) where TProfile : OiProfileBase;

        Dictionary<string, OiProfileBase> ValidateProfiles(List<OiProfileBase> profileList);
    }
}
