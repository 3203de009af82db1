/*
 * Reads Office-integration profiles from the DMS configuration and returns them per Office
 * application and profile kind. The public entry points map the application to its configuration
 * section, and the Read*Profiles helpers build one profile per numbered entry, such as
 * MsOffice.Word.Add.1. The results are filtered by active state and, in the Type-based overloads,
 * by user and group lists that are checked against the user's groups from the Saperion
 * application. Every list that is built passes through ValidateProfiles, which uses reflection to
 * mark profiles that have an empty mandatory field. No state is kept between calls, so each call
 * reads the configuration again.
 */
namespace Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using Torderel.PeldeRel.AppComponents.Base.Services.OpCodes;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.MetaData;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileServices;
    using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.PeldeRel.Shared.Saperion;
    using Torderel.PeldeRel.Shared.Saperion.Data;

    /// <summary>
    /// The <see cref="OiProfileService"/>
    /// handles all configured Profiles for the Oi
    /// </summary>
    [DmsService(typeof(IOiProfileService))]
    public class OiProfileService : IOiProfileService
    {
        #region Constant Definitions

        // Constants for the sections
        private const string SectionWord = "MsOffice.Word";

        private const string SectionExcel = "MsOffice.Excel";

        /// <summary>
        /// The four section names are prefixes: ".Setup" holds the counts, and ".Add.n",
        /// ".Archive.n", ".Insert.n" and ".Query.n" hold the numbered entries of each kind.
        /// </summary>
        private const string SectionPowerPoint = "MsOffice.PowerPoint";

        /// <summary>
        /// Outlook's archive entries are the only ones built as OiProfileArchiveMail; the same
        /// ".Archive.n" entries of the other sections become OiProfileArchive.
        /// </summary>
        private const string SectionOutlook = "MsOffice.Outlook";

        #endregion

        #region OiProfileService-Methods

        /// <summary>
        /// Method to read Profiles by application
        /// All profiles read here are active
        /// </summary>
        /// <typeparam name="TProfile">Type of Profile</typeparam>
        /// <param name="application">OiApplication</param>
        /// <returns></returns>
        public IEnumerable<TProfile> GetApplicationProfiles<TProfile>(OiApplication application) where TProfile : OiProfileBase
        {
            // Uses the active-only filter. This generic path checks only the Active flag and never
            // the UserList or GroupList, unlike the Type-based overloads.
            return this.GetApplicationProfiles<TProfile>(application, true);
        }

        /// <summary>
        /// Method to read Profiles by application
        /// </summary>
        /// <typeparam name="TProfile">Type of Profile</typeparam>
        /// <param name="application">OiApplication</param>
        /// <param name="getOnlyActiveProfiles">if true only Active profiles will be read, otherwise all regardless of status</param>
        /// <returns></returns>
        public IEnumerable<TProfile> GetApplicationProfiles<TProfile>(OiApplication application, bool getOnlyActiveProfiles) where TProfile : OiProfileBase
        {
            // The recorder scope is disposed on every exit path, including the rethrow in the
            // catch block below, because it sits in a using statement.
            using (DmsRecorder.RecordScope(Reasons.Entry, BaseServicesModule.OiProfileService, "GetApplicationProfiles", "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", this))
            {
                try
                {
                    // The switch has no default branch, so for Unknown or any other value without
                    // a case this list stays empty and is returned as it is.
                    IList<TProfile> profileList = new List<TProfile>();

                    // The four cases differ only in the section constant they pass to
                    // ReadProfiles. An inactive profile is dropped only when getOnlyActiveProfiles
                    // is true. ReadProfiles has already run ValidateProfiles, so the profiles
                    // arrive here with their Status set.
                    switch (application)
                    {
                        case OiApplication.Word:
                            {
                                // TProfile decides which numbered kind is read. Asking for
                                // OiProfileArchiveMail here yields nothing, because that type is
                                // built only for Outlook.
                                IEnumerable<TProfile> profiles = this.ReadProfiles<TProfile>(application, SectionWord);
                                foreach (TProfile profile in profiles)
                                {
                                    if (getOnlyActiveProfiles)
                                    {
                                        if (profile.Active)
                                        {
                                            profileList.Add(profile);
                                        }
                                    }
                                    else
                                    {
                                        profileList.Add(profile);
                                    }
                                }

                                break;
                            }
                        case OiApplication.Excel:
                            {
                                IEnumerable<TProfile> profiles = this.ReadProfiles<TProfile>(application, SectionExcel);

                                foreach (TProfile profile in profiles)
                                {
                                    if (getOnlyActiveProfiles)
                                    {
                                        if (profile.Active)
                                        {
                                            profileList.Add(profile);
                                        }
                                    }
                                    else
                                    {
                                        profileList.Add(profile);
                                    }
                                }

                                break;
                            }

                        case OiApplication.PowerPoint:
                            {
                                // PowerPoint follows exactly the same path as Word and Excel,
                                // reading only the MsOffice.PowerPoint entries.
                                IEnumerable<TProfile> profiles = this.ReadProfiles<TProfile>(application, SectionPowerPoint);
                                foreach (TProfile profile in profiles)
                                {
                                    if (getOnlyActiveProfiles)
                                    {
                                        if (profile.Active)
                                        {
                                            profileList.Add(profile);
                                        }
                                    }
                                    else
                                    {
                                        profileList.Add(profile);
                                    }
                                }

                                break;
                            }

                        case OiApplication.Outlook:
                            {
                                // For Outlook, asking for OiProfileArchive returns an empty list,
                                // because archive entries come back only as OiProfileArchiveMail.
                                IEnumerable<TProfile> profiles = this.ReadProfiles<TProfile>(application, SectionOutlook);

                                foreach (TProfile profile in profiles)
                                {
                                    if (getOnlyActiveProfiles)
                                    {
                                        if (profile.Active)
                                        {
                                            profileList.Add(profile);
                                        }
                                    }
                                    else
                                    {
                                        profileList.Add(profile);
                                    }
                                }

                                break;
                            }
                    }

                    // The list is never null; it is empty when nothing matched the type, the count
                    // or the active filter.
                    return profileList;
                }
                catch (Exception ex)
                {
                    // an unexpected error happened
                    DmsRecorder.RecordError(Reasons.Exception, BaseServicesModule.OiProfileService, "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", ex);
                    // The plain throw keeps the original stack trace after the error has been
                    // recorded.
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to read Profiles by profile type
        /// if getOnlyActiveProfiles is true
        /// only active profiles will be read
        /// </summary>
        /// <param name="application">OiApplication</param>
        /// <param name="oiProfileType">OiProfile Type</param>
        /// <param name="userName">string</param>
        /// <returns>IEnumerable<OiProfileBase></returns>
        public IEnumerable<OiProfileBase> GetApplicationProfiles(OiApplication application, Type oiProfileType, string userName)
        {
            // Applies the active-only filter. These Type-based overloads also apply the user and
            // group checks of CheckRightsToAdd.
            return this.GetApplicationProfiles(application, oiProfileType, true, userName);
        }

        /// <summary>
        /// Method to read Profiles by profile type
        /// </summary>
        /// <param name="application">OiApplication</param>
        /// <param name="oiProfileType">OiProfile Type</param>
        /// <param name="getOnlyActiveProfiles">bool</param>
        /// <param name="userName">string</param>
        /// <returns>IEnumerable<OiProfileBase></returns>
        public IEnumerable<OiProfileBase> GetApplicationProfiles(OiApplication application, Type oiProfileType, bool getOnlyActiveProfiles, string userName)
        {
            // The argument checks run before the recorder scope is opened, so these two exceptions
            // are thrown without an entry or error record.
            if (application == OiApplication.None)
            {
                throw new ArgumentException("INVALID application!", "application");
            }

            if (oiProfileType == null)
            {
                throw new ArgumentNullException("oiProfileType", "NO OI-profile-type given!");
            }

            using (DmsRecorder.RecordScope(Reasons.Entry, BaseServicesModule.OiProfileService, "GetApplicationProfiles", "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", this))
            {
                try
                {
                    // Stays null when the application is not one of the four mapped values, so
                    // callers of this overload must handle null rather than an empty sequence.
                    IEnumerable<OiProfileBase> result = null;

                    // The mapping is built on every call. Any OiApplication value other than these
                    // four keys skips ReadProfiles and leaves result null.
                    IDictionary<OiApplication, string> applicationSectionMapping = new Dictionary<OiApplication, string>
                                                                                       {
                                                                                           { OiApplication.Word, SectionWord },
                                                                                           { OiApplication.Excel, SectionExcel },
                                                                                           { OiApplication.PowerPoint, SectionPowerPoint },
                                                                                           { OiApplication.Outlook, SectionOutlook }
                                                                                       };

                    if (applicationSectionMapping.ContainsKey(application))
                    {
                        // ReadProfiles can itself return null: when oiProfileType matches none of
                        // the known kinds, when the archive type does not fit the application, or
                        // when the count cannot be parsed.
                        result = this.ReadProfiles(application, oiProfileType, applicationSectionMapping[application], getOnlyActiveProfiles, userName);
                    }

                    return result;
                }
                catch (Exception ex)
                {
                    // Exceptions for which DmsExceptionHelper.IsSystemException returns true are
                    // rethrown without an error record. All others are recorded first. In both
                    // cases the stack trace is kept.
                    if (DmsExceptionHelper.IsSystemException(ex))
                    {
                        throw;
                    }

                    DmsRecorder.RecordError(Reasons.Entry, BaseServicesModule.OiProfileService, "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Looks up one profile of kind TProfile by exact name among all profiles of the
        /// application, active or not, and returns null when no name matches. Because the lookup
        /// goes through the registered IOiProfileService, every call triggers a full ReadProfiles
        /// pass, including validation. SingleOrDefault throws InvalidOperationException when two
        /// profiles of that kind share the name; that exception is recorded and rethrown.
        /// </summary>
        public TProfile GetApplicationProfileByName<TProfile>(OiApplication application, string name)
            where TProfile : OiProfileBase
        {
            using (DmsRecorder.RecordScope(Reasons.Entry, BaseServicesModule.OiProfileService, "GetApplicationProfileByName", "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", this))
            {
                try
                {
                    // Passing false here means inactive profiles are found too. For example, an
                    // archive profile made inactive by AddModeOnly can still be linked from an add
                    // profile.
                    IEnumerable<TProfile> profileList = DmsServiceProvider.GetService<IOiProfileService>().GetApplicationProfiles<TProfile>(application, false);
                    TProfile profile = null;

                    // The sequence is materialised once, so Any and SingleOrDefault both work on
                    // the same list. The generic overload returns a List, so the cast normally
                    // succeeds without copying.
                    IList<TProfile> utilizableList = profileList as IList<TProfile> ?? profileList.ToList();
                    if (profileList != null && utilizableList.Any())
                    {
                        // The == comparison is ordinal and case-sensitive, so "Invoice" does not
                        // match "invoice". An empty configured name matches only a profile whose
                        // Name is also empty.
                        profile = utilizableList.SingleOrDefault(c => c.Name == name);
                    }

                    // Null when the list is empty or when no profile carries the requested name.
                    return profile;
                }
                catch (Exception ex)
                {
                    DmsRecorder.RecordError(
                        Reasons.Exception,
                        BaseServicesModule.OiProfileService,
                        "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService",
                        ex);
                    // The error is recorded here and again by every enclosing Read* method,
                    // because each of them records before rethrowing.
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to read Profiles by profiletype and application
        /// </summary>
        /// <typeparam name="TProfile">Type of Profile</typeparam>
        /// <param name="application">OiApplication</param>
        /// <param name="sectionKeyOfApplication">string</param>
        /// <returns>IEnumerable<TProfile></returns>
        private IEnumerable<TProfile> ReadProfiles<TProfile>(OiApplication application, string sectionKeyOfApplication) where TProfile : OiProfileBase
        {
            // Builds the unfiltered list for one kind. A branch runs only when TProfile equals
            // that profile type exactly, so OiProfileBase or a derived type as TProfile yields an
            // empty list.
            using (DmsRecorder.RecordScope(Reasons.Entry, BaseServicesModule.OiProfileService, "ReadProfiles", "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", this))
            {
                try
                {
                    IList<TProfile> profileList = new List<TProfile>();
                    // The configuration handler is resolved on every call. Each Read*Profiles
                    // helper resolves its own handler again.
                    IDmsConfigurationHandler configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
                    // The counts live in the section's Setup entry, for example
                    // MsOffice.Word.Setup with AddCount=3. They default to "0", so a missing key
                    // reads no profiles of that kind.
                    string addCount = configurationHandler.GetConfigurationValue(sectionKeyOfApplication + ".Setup", "AddCount", "0");                    // Anzahl der Add-Profile
                    string archiveCount = configurationHandler.GetConfigurationValue(sectionKeyOfApplication + ".Setup", "ArchiveCount", "0");            // Anzahl der Archivierungsprofile
                    string insertCount = configurationHandler.GetConfigurationValue(sectionKeyOfApplication + ".Setup", "InsertCount", "0");                // Anzahl der Insert Profile
                    string queryCount = configurationHandler.GetConfigurationValue(sectionKeyOfApplication + ".Setup", "QueryCount", "0");                // Anzahl der Query Profile

                    // short.TryParse limits counts here to 32767. A larger or non-numeric value
                    // fails the parse and skips that kind, whereas the Type-based ReadProfiles
                    // parses with int. A negative count parses but never enters the loop.
                    short count;

                    // Add-Profile in- oder exkludieren
                    if (typeof(TProfile) == typeof(OiProfileAdd) && short.TryParse(addCount, out count))
                    {
                        // Indices start at 1: AddCount=2 reads MsOffice.Word.Add.1 and
                        // MsOffice.Word.Add.2. ReadAddProfiles returns a new profile or throws, so
                        // each index adds exactly one entry.
                        for (int i = 1; i <= count; i++)
                        {
                            // The cast goes through object because the compiler cannot convert a
                            // concrete profile type to the open TProfile directly. It runs only
                            // after the type test has matched, so it cannot fail.
                            profileList.Add((TProfile)(object)this.ReadAddProfiles(application, sectionKeyOfApplication, i));
                        }
                    }

                    // Archiv-Profile in- oder exkludieren
                    if (application == OiApplication.Outlook)
                    {
                        // Mail-Archivierungsprofil hinzufügen weil es für Outlook spezifisch ist!
                        if (typeof(TProfile) == typeof(OiProfileArchiveMail) && short.TryParse(archiveCount, out count))
                        {
                            // Outlook uses the same ArchiveCount and Archive.n entries as the
                            // other applications, but builds them with the extra mail options.
                            for (int i = 1; i <= count; i++)
                            {
                                profileList.Add((TProfile)(object)this.ReadArchiveMailProfiles(application, sectionKeyOfApplication, i));
                            }
                        }
                    }
                    else
                    {
                        // For Word, Excel and PowerPoint the archive entries become
                        // OiProfileArchive. Requesting OiProfileArchiveMail for these applications
                        // leaves the list empty.
                        if (typeof(TProfile) == typeof(OiProfileArchive) && short.TryParse(archiveCount, out count))
                        {
                            for (int i = 1; i <= count; i++)
                            {
                                profileList.Add((TProfile)(object)this.ReadArchiveProfiles(application, sectionKeyOfApplication, i));
                            }
                        }
                    }

                    // Insert-Profile in- oder exkludieren
                    if (typeof(TProfile) == typeof(OiProfileInsert) && short.TryParse(insertCount, out count))
                    {
                        for (int i = 1; i <= count; i++)
                        {
                            // Insert profiles are read from Insert.1 to Insert.n, where n is the
                            // parsed InsertCount.
                            profileList.Add((TProfile)(object)this.ReadInsertProfiles(application, sectionKeyOfApplication, i));
                        }
                    }

                    // Query-Profile in- oder exkludieren
                    if (typeof(TProfile) == typeof(OiProfileQuery) && short.TryParse(queryCount, out count))
                    {
                        for (int i = 1; i <= count; i++)
                        {
                            // Query profiles are read the same way. They are also read when an add
                            // profile resolves its QueryProfile link through
                            // GetApplicationProfileByName.
                            profileList.Add((TProfile)(object)this.ReadQueryProfiles(application, sectionKeyOfApplication, i));
                        }
                    }
                    // Called only for its effect on each profile's Status; the returned dictionary
                    // of missing fields is discarded. The copy passed in holds the same profile
                    // objects, so the Status values show on the returned profiles.
                    this.ValidateProfiles(profileList.Cast<OiProfileBase>().ToList());
                    // The list is returned unfiltered. The callers apply the Active filter.
                    return profileList;
                }
                catch (Exception ex)
                {
                    // an unexpected error happened
                    DmsRecorder.RecordError(Reasons.Exception, BaseServicesModule.OiProfileService, "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to read Profiles by profiletype and application
        /// </summary>
        /// <param name="application">OiApplication</param>
        /// <param name="oiProfileType">Type</param>
        /// <param name="sectionKeyOfApplication">string</param>
        /// <param name="getOnlyActiveProfiles">bool</param>
        /// <param name="userName">string</param>
        /// <returns>IEnumerable<OiProfileBase></returns>
        private IEnumerable<OiProfileBase> ReadProfiles(OiApplication application, Type oiProfileType, string sectionKeyOfApplication, bool getOnlyActiveProfiles, string userName)
        {
            using (DmsRecorder.RecordScope(Reasons.Entry, BaseServicesModule.OiProfileService, "ReadProfiles", "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", this))
            {
                try
                {
                    // Stays null unless one branch below matches oiProfileType and its count
                    // parses. The final conversion keeps that null, so the method then returns
                    // null.
                    IEnumerable<OiProfileBase> resultProfileList = null;
                    // Reads the same Setup counts as the generic ReadProfiles, but parses them as
                    // int below.
                    IDmsConfigurationHandler configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
                    string addCount = configurationHandler.GetConfigurationValue(sectionKeyOfApplication + ".Setup", "AddCount", "0");                    // Anzahl der Add-Profile
                    string archiveCount = configurationHandler.GetConfigurationValue(sectionKeyOfApplication + ".Setup", "ArchiveCount", "0");            // Anzahl der Archivierungsprofile
                    string insertCount = configurationHandler.GetConfigurationValue(sectionKeyOfApplication + ".Setup", "InsertCount", "0");                // Anzahl der Insert Profile
                    string queryCount = configurationHandler.GetConfigurationValue(sectionKeyOfApplication + ".Setup", "QueryCount", "0");                // Anzahl der Query Profile

                    // int.TryParse accepts counts up to int.MaxValue. A non-numeric count leaves
                    // that kind's list unassigned, so the result is null rather than empty.
                    int result;

                    // Add-Profile holen
                    if (oiProfileType == typeof(OiProfileAdd))
                    {
                        IList<OiProfileAdd> addProfileList = new List<OiProfileAdd>();

                        if (int.TryParse(addCount, out result))
                        {
                            // Add profiles are filtered only by CheckRightsToAdd;
                            // getOnlyActiveProfiles is not consulted for this kind, nor for the
                            // Insert and Query kinds below.
                            for (int i = 1; i <= result; i++)
                            {
                                OiProfileAdd profile = this.ReadAddProfiles(application, sectionKeyOfApplication, i);
                                // A profile with both UserList and GroupList empty passes for
                                // every user name.
                                if (profile != null && this.CheckRightsToAdd(profile, userName))
                                {
                                    addProfileList.Add(profile);
                                }
                            }

                            // Assigned even when the count is 0 or no profile passed, so a
                            // parsable count always gives a list, possibly empty.
                            resultProfileList = addProfileList;
                        }
                    }

                    // Archiv-Profile holen
                    if (application == OiApplication.Outlook)
                    {
                        // On Outlook only OiProfileArchiveMail is read; asking for
                        // OiProfileArchive there returns null.
                        if (oiProfileType == typeof(OiProfileArchiveMail))
                        {
                            IList<OiProfileArchiveMail> archiveMailProfileList = new List<OiProfileArchiveMail>();

                            if (int.TryParse(archiveCount, out result))
                            {
                                for (int i = 1; i <= result; i++)
                                {
                                    OiProfileArchiveMail profile = this.ReadArchiveMailProfiles(
                                        application,
                                        sectionKeyOfApplication,
                                        i);

                                    // With getOnlyActiveProfiles false, archive mail profiles are
                                    // returned without the rights check, so the full list ignores
                                    // UserList and GroupList. With it true, a profile must be
                                    // active and pass CheckRightsToAdd. Active may come from the
                                    // AddModeOnly default set in ReadArchiveMailProfiles.
                                    if (getOnlyActiveProfiles)
                                    {
                                        if (profile.Active && this.CheckRightsToAdd(profile, userName))
                                        {
                                            archiveMailProfileList.Add(profile);
                                        }
                                    }
                                    else
                                    {
                                        archiveMailProfileList.Add(profile);
                                    }
                                }

                                resultProfileList = archiveMailProfileList;
                            }
                        }
                    }
                    else
                    {
                        // Outside Outlook only OiProfileArchive is read; asking for
                        // OiProfileArchiveMail there returns null.
                        if (oiProfileType == typeof(OiProfileArchive))
                        {
                            IList<OiProfileArchive> archiveProfileList = new List<OiProfileArchive>();

                            if (int.TryParse(archiveCount, out result))
                            {
                                for (int i = 1; i <= result; i++)
                                {
                                    OiProfileArchive profile = this.ReadArchiveProfiles(
                                        application,
                                        sectionKeyOfApplication,
                                        i);

                                    // This follows the same rule as the mail branch: only the
                                    // active-only request applies the Active flag and the rights
                                    // check, while the full list keeps every profile.
                                    if (getOnlyActiveProfiles)
                                    {
                                        if (profile.Active && this.CheckRightsToAdd(profile, userName))
                                        {
                                            archiveProfileList.Add(profile);
                                        }
                                    }
                                    else
                                    {
                                        archiveProfileList.Add(profile);
                                    }
                                }
                                resultProfileList = archiveProfileList;
                            }
                        }
                    }

                    // Insert-Profile holen
                    if (oiProfileType == typeof(OiProfileInsert))
                    {
                        IList<OiProfileInsert> insertProfileList = new List<OiProfileInsert>();

                        if (int.TryParse(insertCount, out result))
                        {
                            for (int i = 1; i <= result; i++)
                            {
                                // Insert profiles ignore Active and are filtered only by the user
                                // and group rights.
                                OiProfileInsert profile = this.ReadInsertProfiles(application, sectionKeyOfApplication, i);
                                if (profile != null && this.CheckRightsToAdd(profile, userName))
                                {
                                    insertProfileList.Add(profile);
                                }
                            }

                            resultProfileList = insertProfileList;
                        }
                    }

                    // Query-Profile holen
                    if (oiProfileType == typeof(OiProfileQuery))
                    {
                        IList<OiProfileQuery> queryProfileList = new List<OiProfileQuery>();

                        if (int.TryParse(queryCount, out result))
                        {
                            for (int i = 1; i <= result; i++)
                            {
                                // Query profiles ignore Active and are filtered only by the user
                                // and group rights.
                                OiProfileQuery profile = this.ReadQueryProfiles(application, sectionKeyOfApplication, i);
                                if (profile != null && this.CheckRightsToAdd(profile, userName))
                                {
                                    queryProfileList.Add(profile);
                                }
                            }

                            resultProfileList = queryProfileList;
                        }
                    }
                    // List<OiProfileAdd> and the other concrete lists do not implement
                    // IList<OiProfileBase>, because IList is not covariant, so the as-cast gives
                    // null and ToList copies the items into a new List<OiProfileBase> through
                    // IEnumerable covariance. A null resultProfileList stays null through the
                    // null-conditional call.
                    var catchList = resultProfileList as IList<OiProfileBase> ?? resultProfileList?.ToList();
                    // Validation receives another copy, but it holds the same profile objects, so
                    // the Status values it sets are visible through the returned list.
                    if (resultProfileList != null) this.ValidateProfiles(catchList.ToList());
                    return catchList;
                }
                catch (Exception ex)
                {
                    // an unexpected error happened
                    DmsRecorder.RecordError(
                        Reasons.Entry,
                        BaseServicesModule.OiProfileService,
                        "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService",
                        ex);
                    // Recorded with Reasons.Entry and rethrown unchanged; the calling
                    // GetApplicationProfiles records it again for non-system exceptions.
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to check Rights for an OiProfile.
        /// </summary>
        /// <param name="profile">OiProfileBase</param>
        /// <param name="userName">string</param>
        /// <returns></returns>
        private bool CheckRightsToAdd(
            OiProfileBase profile,
            string userName)
        {
            // The rules are tried in order and the first match grants access: no lists at all, the
            // user named in UserList, or one of the user's groups named in GroupList. A null
            // profile skips all of them and reaches the final false.
            using (DmsRecorder.RecordScope(Reasons.Entry, BaseServicesModule.OiProfileService, "CheckRightsToAdd", "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", this))
            {
                try
                {
                    if (profile != null)
                    {
                        // empty group list and empty user list: the profile can be used
                        // by everyone
                        if (string.IsNullOrEmpty(profile.UserList) && string.IsNullOrEmpty(profile.GroupList))
                        {
                            return true;
                        }

                        // non empty useresliste which contains the user name 
                        // profile ist creditted for the user
                        if (!string.IsNullOrEmpty(profile.UserList) && ListContains(profile.UserList, userName))
                        {
                            return true;
                        }

                        // non empty grouplist: chek the groups of the user
                        if (!string.IsNullOrEmpty(profile.GroupList))
                        {
                            // This point is reached only when the UserList check did not grant
                            // access. The Saperion user lookup therefore runs only when a group
                            // list is set.
                            IUser user = DmsServiceProvider.GetService<ISaperionApplication>()
                                .SearchUser(userName);

                            // Group names come from the user's Groups string, split on ';'. A null
                            // user or null Groups gives null here, and access is then denied.
                            var groups = user?.Groups?.Split(';').AsEnumerable();

                            if (groups != null)
                            {
                                foreach (string group in groups)
                                {
                                    // check whether the name can be found in the profile gruoup list
                                    if (ListContains(profile.GroupList, @group))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // an unexpected error happened
                    DmsRecorder.RecordError(
                        Reasons.Entry, 
                        BaseServicesModule.OiProfileService, 
                        "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", 
                        ex);
                    // Errors from the user lookup end here; they are recorded and rethrown rather
                    // than turned into a denial.
                    throw;
                }
            }

            // Reached when no rule matched: the profile is null, or neither the non-empty UserList
            // nor the GroupList contained the user or one of the user's groups.
            return false;
        }

        /// <summary>
        /// Checks whether a separated list holds the given name as a whole entry.
        /// </summary>
        /// <param name="list">string</param>
        /// <param name="name">string</param>
        /// <returns></returns>
        private static bool ListContains(string list, string name)
        {
            if (string.IsNullOrWhiteSpace(list) || string.IsNullOrWhiteSpace(name))
            {
                return false;
            }

            string trimmedName = name.Trim();
            return list.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(entry => string.Equals(entry.Trim(), trimmedName, StringComparison.Ordinal));
        }

        /// <summary>
        /// Method to read Profiles by profiletype and application.
        /// </summary>
        /// <param name="application">OiApplication</param>
        /// <param name="sectionKey">string</param>
        /// <param name="index">int</param>
        /// <returns>OiProfileAdd</returns>
        private OiProfileAdd ReadAddProfiles(OiApplication application, string sectionKey, int index)
        {
            using (DmsRecorder.RecordScope(Reasons.Entry, BaseServicesModule.OiProfileService, "ReadAddProfiles", "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", this))
            {
                try
                {
                    IDmsConfigurationHandler configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
                    // Add profiles have no Ddc or Mask of their own. Both are copied from the
                    // linked query and archive profiles, which are found by the names stored under
                    // QueryProfile and ArchiveProfile. Each lookup reads and validates every
                    // profile of that kind for the application again.
                    OiProfileAdd oiProfileAdd = new OiProfileAdd(application);
                    // For example, MsOffice.Excel with index 2 gives MsOffice.Excel.Add.2. This
                    // key becomes SectionKey, which ValidateProfiles uses in its dictionary keys.
                    string key = sectionKey + ".Add." + index;           // Add.1 ... Add.n

                    oiProfileAdd.SectionKey = key;
                    oiProfileAdd.Name = configurationHandler.GetConfigurationValue(key, "Name", string.Empty);
                    // An unknown or empty QueryProfile name gives null, and Ddc then keeps the
                    // value the OiProfileAdd constructor leaves.
                    oiProfileAdd.QueryProfile = this.GetApplicationProfileByName<OiProfileQuery>(application, configurationHandler.GetConfigurationValue(key, "QueryProfile", string.Empty));
                    if (oiProfileAdd.QueryProfile != null)
                    {
                        oiProfileAdd.Ddc = oiProfileAdd.QueryProfile.Ddc;
                    }

                    if (application == OiApplication.Outlook)
                    {
                        // Outlook reads the same ArchiveProfile key but resolves it to a mail
                        // archive profile. ArchiveProfile then stays null, which ValidateProfiles
                        // skips for Outlook.
                        oiProfileAdd.ArchiveMailProfile = this.GetApplicationProfileByName<OiProfileArchiveMail>(application, configurationHandler.GetConfigurationValue(key, "ArchiveProfile", string.Empty));
                        if (oiProfileAdd.ArchiveMailProfile != null)
                        {
                            // Mask is copied once at build time, so later changes to the linked
                            // profile do not reach this add profile.
                            oiProfileAdd.Mask = oiProfileAdd.ArchiveMailProfile.Mask;
                        }
                    }
                    else
                    {
                        // Outside Outlook the link goes to an OiProfileArchive. ArchiveMailProfile
                        // stays null and is skipped by validation for these applications.
                        oiProfileAdd.ArchiveProfile = this.GetApplicationProfileByName<OiProfileArchive>(application, configurationHandler.GetConfigurationValue(key, "ArchiveProfile", string.Empty));
                        if (oiProfileAdd.ArchiveProfile != null)
                        {
                            oiProfileAdd.Mask = oiProfileAdd.ArchiveProfile.Mask;
                        }
                    }

                    oiProfileAdd.SysClient = configurationHandler.GetConfigurationValue(key, "SysClient", string.Empty);
                    // Flags are read as strings with "false" as the default and converted by
                    // IDmsTypeConverter.
                    oiProfileAdd.AskForFilename = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "AskForFilename", "false"));
                    // HideMask and HideRevisionComment come from the HideAddMask and
                    // HideAddComment keys, not from the key names that archive profiles use.
                    oiProfileAdd.HideMask = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "HideAddMask", "false"));
                    oiProfileAdd.HideRevisionComment = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "HideAddComment", "false"));

                    // No Active key is read for add profiles, so the active filter in the generic
                    // GetApplicationProfiles sees whatever value the OiProfileAdd constructor
                    // leaves.
                    oiProfileAdd.GroupList = configurationHandler.GetConfigurationValue(key, "GroupList", string.Empty);
                    oiProfileAdd.UserList = configurationHandler.GetConfigurationValue(key, "UserList", string.Empty);

                    return oiProfileAdd;
                }
                catch (Exception ex)
                {
                    // an unexpected error happened
                    DmsRecorder.RecordError(Reasons.Exception, BaseServicesModule.OiProfileService, "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to read Profiles by profiletype and application.
        /// </summary>
        /// <param name="application">OiApplication</param>
        /// <param name="sectionKey">string</param>
        /// <param name="index">int</param>
        /// <returns>OiProfileArchive</returns>
        private OiProfileArchive ReadArchiveProfiles(OiApplication application, string sectionKey, int index)
        {
            using (DmsRecorder.RecordScope(Reasons.Entry, BaseServicesModule.OiProfileService, "ReadArchiveProfiles", "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", this))
            {
                try
                {
                    IDmsConfigurationHandler configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
                    OiProfileArchive oiProfileArchive = new OiProfileArchive(application);
                    // The key has the same shape as for add profiles, for example
                    // MsOffice.Word.Archive.1. This name is also what add profiles refer to
                    // through their ArchiveProfile value.
                    string key = sectionKey + ".Archive." + index;      // Archive.1 ... Archive.n

                    oiProfileArchive.SectionKey = key;
                    oiProfileArchive.Name = configurationHandler.GetConfigurationValue(key, "Name", string.Empty);
                    // Archive profiles read Ddc and Mask directly; add profiles borrow this Mask
                    // through the link resolved by Name.
                    oiProfileArchive.Ddc = configurationHandler.GetConfigurationValue(key, "Ddc", string.Empty);
                    oiProfileArchive.Mask = configurationHandler.GetConfigurationValue(key, "Mask", string.Empty);
                    oiProfileArchive.SysClient = configurationHandler.GetConfigurationValue(key, "SysClient", string.Empty);

                    // HideMask uses the HideMask key, while HideRevisionMask and
                    // HideRevisionComment use the shorter HideRevMask and HideRevComment keys.
                    oiProfileArchive.HideMask = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "HideMask", "false"));
                    oiProfileArchive.AskForFilename = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "AskForFilename", "false"));
                    oiProfileArchive.HideRevisionMask = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "HideRevMask", "false"));
                    oiProfileArchive.HideRevisionComment = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "HideRevComment", "false"));
                    oiProfileArchive.AddModeOnly = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "AddModeOnly", "false"));

                    // When no Active value is configured, Active is derived from AddModeOnly:
                    // AddModeOnly=true gives an inactive profile and false an active one. Add-only
                    // archive profiles are therefore left out of active-only lists but are still
                    // found by name when add profiles resolve their links. A configured Active
                    // value is converted and used as given.
                    if (string.IsNullOrEmpty(configurationHandler.GetConfigurationValue(key, "Active", ""))
                        && (oiProfileArchive.AddModeOnly || !oiProfileArchive.AddModeOnly)) // i.e., AddOnly==True(neg) or AddOnly==False(pos)
                    {
                        oiProfileArchive.Active = !oiProfileArchive.AddModeOnly;
                    }
                    else
                    {
                        oiProfileArchive.Active = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "Active", "false"));
                    }

                    // ArchiveAndClose follows the same string-to-bool conversion with "false" as
                    // the default.
                    oiProfileArchive.ArchiveAndClose = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "ArchiveAndClose", "false"));

                    oiProfileArchive.GroupList = configurationHandler.GetConfigurationValue(key, "GroupList", string.Empty);
                    oiProfileArchive.UserList = configurationHandler.GetConfigurationValue(key, "UserList", string.Empty);
                    // DefaultComment is taken from the RevComment key.
                    oiProfileArchive.DefaultComment = configurationHandler.GetConfigurationValue(key, "RevComment", string.Empty);
                    // Field mappings are read from the same key, for example
                    // MsOffice.Word.Archive.1 with FieldCount, SaperionField.n, SourceType.n and
                    // Source.n.
                    oiProfileArchive.Mappings = this.GetFieldMapping(key);
                    return oiProfileArchive;
                }
                catch (Exception ex)
                {
                    // an unexpected error happened
                    DmsRecorder.RecordError(Reasons.Exception, BaseServicesModule.OiProfileService, "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to read Profiles by profiletype and application
        /// </summary>
        /// <param name="application">OiApplication</param>
        /// <param name="sectionKey">string</param>
        /// <param name="index">int</param>
        /// <returns>OiProfileArchiveMail</returns>
        private OiProfileArchiveMail ReadArchiveMailProfiles(OiApplication application, string sectionKey, int index)
        {
            using (DmsRecorder.RecordScope(Reasons.Entry, BaseServicesModule.OiProfileService, "ReadArchiveMailProfiles", "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", this))
            {
                try
                {
                    IDmsConfigurationHandler configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
                    // Outlook archive entries share the Archive.n key scheme with the other
                    // applications, but are built as this mail type.
                    OiProfileArchiveMail oiProfileArchiveMail = new OiProfileArchiveMail(application);
                    string key = sectionKey + ".Archive." + index;   // Archive.1 ... Archive.n

                    oiProfileArchiveMail.SectionKey = key;
                    oiProfileArchiveMail.Name = configurationHandler.GetConfigurationValue(key, "Name", string.Empty);
                    oiProfileArchiveMail.Ddc = configurationHandler.GetConfigurationValue(key, "Ddc", string.Empty);
                    oiProfileArchiveMail.Mask = configurationHandler.GetConfigurationValue(key, "Mask", string.Empty);
                    // Unlike the plain archive profile, no HideRevMask or RevComment value is read
                    // here.
                    oiProfileArchiveMail.SysClient = configurationHandler.GetConfigurationValue(key, "SysClient", string.Empty);

                    oiProfileArchiveMail.HideMask = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "HideMask", "false"));
                    oiProfileArchiveMail.AskForFilename = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "AskForFilename", "false"));
                    oiProfileArchiveMail.HideRevisionComment = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "HideRevComment", "false"));
                    oiProfileArchiveMail.AddModeOnly = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "AddModeOnly", "false"));

                    // The same Active rule applies as for archive profiles: with an empty Active
                    // value, the profile is active exactly when AddModeOnly is false.
                    if (string.IsNullOrEmpty(configurationHandler.GetConfigurationValue(key, "Active", ""))
                        && (oiProfileArchiveMail.AddModeOnly || !oiProfileArchiveMail.AddModeOnly)) // i.e., AddOnly==True(neg) or AddOnly==False(pos)
                    {
                        oiProfileArchiveMail.Active = !oiProfileArchiveMail.AddModeOnly;
                    }
                    else
                    {
                        oiProfileArchiveMail.Active = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "Active", "false"));
                    }

                    oiProfileArchiveMail.ArchiveAndClose = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "ArchiveAndClose", "false"));

                    // The mail-only options use the same string-to-bool conversion with "false" as
                    // the default.
                    oiProfileArchiveMail.ArchiveAndDelete = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "ArchiveAndDelete", "false"));
                    oiProfileArchiveMail.BulkMode = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "BulkMode", "false"));
                    oiProfileArchiveMail.ArchiveOriginal = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "ArchiveOriginal", "false"));
                    oiProfileArchiveMail.ArchiveAttachments = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "ArchiveAttachments", "false"));
                    oiProfileArchiveMail.AttachmentSelection = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "AttachmentSelection", "false"));
                    // The empty default is handed to IDmsTypeConverter. Whenever the converter
                    // yields Invalid, the rule falls back to ArchiveExceptAttachmentsList, so a
                    // built mail profile never keeps Invalid.
                    oiProfileArchiveMail.AttachmentsRule = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, AttachmentsRuleType>(configurationHandler.GetConfigurationValue(key, "AttachmentsRule", ""));
                    if (oiProfileArchiveMail.AttachmentsRule == AttachmentsRuleType.Invalid)
                    {
                        oiProfileArchiveMail.AttachmentsRule = AttachmentsRuleType.BlackList;
                    }

                    // AttachmentsList is kept as the raw configured string; it is not split here.
                    oiProfileArchiveMail.AttachmentsList = configurationHandler.GetConfigurationValue(key, "AttachmentsList", string.Empty);

                    oiProfileArchiveMail.GroupList = configurationHandler.GetConfigurationValue(key, "GroupList", string.Empty);
                    oiProfileArchiveMail.UserList = configurationHandler.GetConfigurationValue(key, "UserList", string.Empty);

                    // Mail archive profiles read their field mappings from the same Archive.n key.
                    oiProfileArchiveMail.Mappings = this.GetFieldMapping(key);

                    return oiProfileArchiveMail;
                }
                catch (Exception ex)
                {
                    // an unexpected error happened
                    DmsRecorder.RecordError(Reasons.Exception, BaseServicesModule.OiProfileService, "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to read Profiles by profiletype and application
        /// </summary>
        /// <param name="application">OiApplication</param>
        /// <param name="sectionKey">string</param>
        /// <param name="index">int</param>
        /// <returns>OiProfileInsert</returns>
        private OiProfileInsert ReadInsertProfiles(OiApplication application, string sectionKey, int index)
        {
            using (DmsRecorder.RecordScope(Reasons.Entry, BaseServicesModule.OiProfileService, "ReadInsertProfiles", "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", this))
            {
                try
                {
                    IDmsConfigurationHandler configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
                    OiProfileInsert oiProfileInsert = new OiProfileInsert(application);
                    // For example, MsOffice.Word with index 3 gives MsOffice.Word.Insert.3.
                    string key = sectionKey + ".Insert." + index;       // Insert.1 ... Insert.n

                    oiProfileInsert.SectionKey = key;
                    oiProfileInsert.Name = configurationHandler.GetConfigurationValue(key, "Name", string.Empty);
                    oiProfileInsert.Ddc = configurationHandler.GetConfigurationValue(key, "Ddc", string.Empty);
                    oiProfileInsert.Mask = configurationHandler.GetConfigurationValue(key, "Mask", string.Empty);
                    oiProfileInsert.SysClient = configurationHandler.GetConfigurationValue(key, "SysClient", string.Empty);

                    oiProfileInsert.GroupList = configurationHandler.GetConfigurationValue(key, "GroupList", string.Empty);
                    oiProfileInsert.UserList = configurationHandler.GetConfigurationValue(key, "UserList", string.Empty);

                    // AttachAsOriginalFile is read first and then overridden by InsertMode when
                    // the mode is "1" or "4". A blank mode, or any other value such as "2", keeps
                    // the configured flag. For example, AttachAsOriginalFile=false with
                    // InsertMode=1 ends as true.
                    oiProfileInsert.AttachAsOriginalFile = DmsServiceProvider.GetService<IDmsTypeConverter>().ConvertTo<string, bool>(configurationHandler.GetConfigurationValue(key, "AttachAsOriginalFile", "false"));
                    string mode = configurationHandler.GetConfigurationValue(key, "InsertMode", string.Empty);
                    // IsNullOrWhiteSpace skips a blank mode, so AttachAsOriginalFile keeps the
                    // value read on the previous line.
                    if (!string.IsNullOrWhiteSpace(mode))
                    {
                        if (mode == "1") // Insert: Inserting the source file via OLE
                        {
                            oiProfileInsert.AttachAsOriginalFile = true;
                        }
                        else if (mode == "4") // Insert-Virtual: Converting the source file to a TIF and inserting it
                        {
                            oiProfileInsert.AttachAsOriginalFile = false;
                        }
                    }

                    return oiProfileInsert;
                }
                catch (Exception ex)
                {
                    // an unexpected error happened
                    DmsRecorder.RecordError(Reasons.Exception, BaseServicesModule.OiProfileService, "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to read Profiles by profiletype and application
        /// </summary>
        /// <param name="application">OiApplication</param>
        /// <param name="sectionKey">string</param>
        /// <param name="index">int</param>
        /// <returns>OiProfileQuery</returns>
        private OiProfileQuery ReadQueryProfiles(OiApplication application, string sectionKey, int index)
        {
            using (DmsRecorder.RecordScope(Reasons.Entry, BaseServicesModule.OiProfileService, "ReadQueryProfiles", "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", this))
            {
                try
                {
                    IDmsConfigurationHandler configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
                    // Query profiles carry only identity, Ddc, Mask, SysClient and the rights
                    // lists. Add profiles copy their Ddc from here.
                    OiProfileQuery oiProfileQuery = new OiProfileQuery(application);
                    string key = sectionKey + ".Query." + index;    // Query.1 ... Query.n

                    oiProfileQuery.SectionKey = key;
                    oiProfileQuery.Name = configurationHandler.GetConfigurationValue(key, "Name", string.Empty);
                    oiProfileQuery.Ddc = configurationHandler.GetConfigurationValue(key, "Ddc", string.Empty);
                    oiProfileQuery.Mask = configurationHandler.GetConfigurationValue(key, "Mask", string.Empty);
                    oiProfileQuery.SysClient = configurationHandler.GetConfigurationValue(key, "SysClient", string.Empty);

                    oiProfileQuery.GroupList = configurationHandler.GetConfigurationValue(key, "GroupList", string.Empty);
                    oiProfileQuery.UserList = configurationHandler.GetConfigurationValue(key, "UserList", string.Empty);

                    // No Active key is read, so Active keeps the value the OiProfileQuery
                    // constructor leaves.
                    return oiProfileQuery;
                }
                catch (Exception ex)
                {
                    // an unexpected error happened
                    DmsRecorder.RecordError(Reasons.Exception, BaseServicesModule.OiProfileService, "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to read fieldmappings.
        /// </summary>
        /// <param name="sectionKey">string</param>
        /// <returns></returns>
        private IReadOnlyCollection<FieldMapping> GetFieldMapping(string sectionKey)
        {
            using (DmsRecorder.RecordScope(
                        Reasons.Entry, 
                        BaseServicesModule.OiProfileService, 
                        "GetFieldMapping", 
                        "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", 
                        this))
            {
                try
                {
                    // Always returns a list; it is empty when FieldCount is missing, empty or
                    // non-numeric.
                    IList<FieldMapping> fieldMapping = new List<FieldMapping>();
                    IDmsConfigurationHandler configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
                    string count = configurationHandler.GetConfigurationValue(
                        sectionKey,
                        "FieldCount",
                        string.Empty);
                    int result;

                    if (!string.IsNullOrEmpty(count) && int.TryParse(count, out result))
                    {
                        // Mapping i reads SaperionField.i, SourceType.i and Source.i from the same
                        // section, so FieldCount=2 reads indices 1 and 2 in that order.
                        for (int i = 1; i <= result; i++)
                        {
                            FieldMapping newFieldMapping = new FieldMapping();
                            newFieldMapping.MaskField = configurationHandler.GetConfigurationValue(sectionKey, "SaperionField." + i, string.Empty);

                            string sourceTypeString = configurationHandler.GetConfigurationValue(sectionKey, "SourceType." + i, string.Empty);
                            // Document is the fallback source type whenever the configured text is
                            // not a member name.
                            SourceType sourceType = SourceType.Document;

                            // Enum.IsDefined with a string accepts only an exact, case-sensitive
                            // member name. Numeric text, other casing or an empty value keeps the
                            // Document default, and Enum.Parse only ever sees a valid name.
                            if (Enum.IsDefined(typeof(SourceType), sourceTypeString))
                            {
                                sourceType = (SourceType)Enum.Parse(typeof(SourceType), sourceTypeString);
                            }

                            newFieldMapping.SourceType = sourceType;
                            newFieldMapping.SourceField = configurationHandler.GetConfigurationValue(sectionKey, "Source." + i, string.Empty);

                            // Entries are added in index order and are never deduplicated, so two
                            // indices naming the same mask field give two mappings.
                            fieldMapping.Add(newFieldMapping);
                        }
                    }

                    // List<T> implements IReadOnlyCollection<T>, so the cast returns the same list
                    // rather than null.
                    return fieldMapping as IReadOnlyCollection<FieldMapping>;
                }
                catch (Exception ex)
                {
                    // an unexpected error happened
                    DmsRecorder.RecordError(
                        Reasons.Exception, 
                        BaseServicesModule.OiProfileService, 
                        "Torderel.PeldeRel.AppComponents.Base.Services.OfficeIntegration.OiProfileService", 
                        ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Method to validate profiles
        /// </summary>
        /// <param name="profileList">List<OiProfileBase></param>
        public Dictionary<string, OiProfileBase> ValidateProfiles(List<OiProfileBase> profileList)
        {
            // Keys have the form PropertyName;SectionKey; for example, an empty Mask on
            // MsOffice.Word.Query.1 gives Mask;MsOffice.Word.Query.1. The same field missing in
            // two profiles gives two entries, while a repeat for one profile is added only once. A
            // null or empty list returns an empty dictionary.
            Dictionary<string, OiProfileBase> mandatoryFieldDictionary = new Dictionary<string, OiProfileBase>();
            if (profileList != null && profileList.Count > 0)
            {
                foreach (OiProfileBase oiProfileBase in profileList)
                {
                    // Null entries are skipped and never produce a key or a Status.
                    if (oiProfileBase != null)
                    {
                        Type oiProfileBaseType = oiProfileBase.GetType();
                        // GetProperties returns the public instance properties of the runtime
                        // type, including inherited ones, and GetCustomAttributes(true) includes
                        // inherited attributes.
                        foreach (PropertyInfo property in oiProfileBaseType.GetProperties())
                        {
                            object[] attributes = property.GetCustomAttributes(true);
                            if (attributes.Length > 0)
                            {
                                foreach (var attribute in attributes)
                                {
                                    // The comparison uses the exact type, so an attribute class
                                    // derived from MandatoryFieldAttribute is not recognised.
                                    if (attribute.GetType() == typeof(MandatoryFieldAttribute))
                                    {
                                        IReadOnlyCollection<Type> appliedWhenXlsItsSubtype = (attribute as MandatoryFieldAttribute)?.AppliedSubTypes;
                                        // A non-empty AppliedSubTypes list restricts the check to
                                        // the listed runtime types; for example, a field marked
                                        // only for OiProfileArchive is not checked on an
                                        // OiProfileQuery.
                                        if (appliedWhenXlsItsSubtype != null && appliedWhenXlsItsSubtype.Count > 0)
                                        {
                                            if (appliedWhenXlsItsSubtype.Contains(oiProfileBase.GetType()))
                                            {
                                                // The value is tested through ToString, so null,
                                                // empty or whitespace text counts as missing. A
                                                // non-null object such as a linked profile or a bool
                                                // always counts as present unless its ToString is
                                                // blank.
                                                var oiProfileProperty = oiProfileBaseType.GetProperty(property.Name).GetValue(oiProfileBase)?.ToString();
                                                if (string.IsNullOrWhiteSpace(oiProfileProperty))
                                                {
                                                    if (!mandatoryFieldDictionary.ContainsKey(property.Name + ";" + oiProfileBase.SectionKey))
                                                    {
                                                        mandatoryFieldDictionary.Add(property.Name + ";" + oiProfileBase.SectionKey, oiProfileBase);
                                                    }
                                                    OiProfileStatus oiProfileStatus = new OiProfileStatus()
                                                    {
                                                        UsageState = OiProfileUseageState.IemNotFound,
                                                        UsageDescription = "Das Feld '" + property.Name + "' ist ein Pflichtfeld."
                                                    };

                                                    // Each missing field replaces the Status, so a
                                                    // profile with several gaps ends with the message
                                                    // for the last property checked, in reflection
                                                    // order.
                                                    oiProfileBase.Status = oiProfileStatus;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Without AppliedSubTypes the field is mandatory for
                                            // every profile type that has the property.
                                            var oiProfileProperty = oiProfileBaseType.GetProperty(property.Name).GetValue(oiProfileBase)?.ToString();
                                            if (string.IsNullOrWhiteSpace(oiProfileProperty))
                                            {
                                                // Only the archive link that fits the application is
                                                // required: Outlook add profiles fill
                                                // ArchiveMailProfile and leave ArchiveProfile null,
                                                // and other applications do the reverse, so the
                                                // unused link is skipped. This exemption applies
                                                // only to attributes without AppliedSubTypes.
                                                if ((oiProfileBase.Application == OiApplication.Outlook && property.Name == "ArchiveProfile") || (oiProfileBase.Application != OiApplication.Outlook && property.Name == "ArchiveMailProfile"))
                                                {
                                                    continue;
                                                }
                                                if (!mandatoryFieldDictionary.ContainsKey(property.Name + ";" + oiProfileBase.SectionKey))
                                                {
                                                    mandatoryFieldDictionary.Add(property.Name + ";" + oiProfileBase.SectionKey, oiProfileBase);
                                                }
                                                OiProfileStatus oiProfileStatus = new OiProfileStatus()
                                                {
                                                    UsageState = OiProfileUseageState.IemNotFound,
                                                    UsageDescription = "Das Feld '" + property.Name + "' ist ein Pflichtfeld."
                                                };

                                                // The German message names the property, so the user
                                                // sees which field of the profile is empty.
                                                oiProfileBase.Status = oiProfileStatus;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // ReadProfiles ignores this result and relies on the Status values set above.
            return mandatoryFieldDictionary;
        }

        #endregion
    }
}
