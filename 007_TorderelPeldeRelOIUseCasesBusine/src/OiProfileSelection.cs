/*
 * Chooses the settings profile of a requested profile type for an office application and the
 * current user. SelectProfile loads every matching profile through the profile service. When there
 * is none, it warns the user and returns null; it takes a single profile directly, and when there
 * are several it lets the user pick one in a dialog. SelectProfileByName loads the same list but
 * picks by name, with no dialog or warning. The profile, message and application services are
 * resolved from DmsServiceProvider on first use and then cached in the fields, so all later calls
 * on the same instance share them.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
   using System;
   using System.Globalization;
   using System.Linq;
   using System.Threading;

   using AppComponents.Interfaces.OfficeIntegration;
   using AppComponents.Interfaces.OfficeIntegration.Extensions;
   using AppComponents.Interfaces.OfficeIntegration.OiProfileServices;
   using AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
   using Shared.Interfaces;
   using Shared.Interfaces.Recorder.Implementation;
   using Shared.Saperion;
   using OI.UseCases.PrivateInterfaces.Business;
   using static OI.UseCases.PrivateInterfaces.OpCodes;
   using OI.UseCases.PrivateInterfaces.Presentation;
  
  
   /// <summary>
   /// Service für die Verwaltung der OI-Profile.
   /// </summary>
   [DmsService(typeof(IOiProfileSelection))]
   public sealed class OiProfileSelection : IOiProfileSelection
   {
      /// <summary>
      /// Cached service instances, each null until its private property is first read.
      /// </summary>
      private IOiProfileService _oiProfileService;
      private IOiUiMessageService _oiMessageService;
      private ISaperionApplication _saperionApplication;
      


      #region IOiProfileSelection Members


      /// <summary>
      /// Auswahl eines Profils vom angegeben Typ für die angegebene DMS-Applikation.
      /// </summary>
      /// <param name="application">DMS-Applikation.</param>
      /// <param name="oiProfileType">Typ des Profils.</param>
      /// <returns>Profil vom anegegebenen Typ für die angegebene DMS-Applikation.</returns>
      public OiProfileBase SelectProfile(OiApplication application, Type oiProfileType)
      {
         if (application == OiApplication.None)
         {
            throw new ArgumentException("NO application specified!", "application");
         }
         if (oiProfileType == null)
         {
            throw new ArgumentNullException("oiProfileType", "NO OI-profile-type given");
         }
         OiProfileBase selectedProfile;
         // The recorder scope wraps the whole lookup; the return value recorded below is only the
         // text OK or <null>, not the profile itself.
         using (var scope = DmsRecorder.RecordScope(Reasons.BusinessLogic, UseCaseBusinessModule.SelectProfile,
            string.Format("{0} | {1}", application, oiProfileType.Name), null, this))
         {
            // get profiles in DMS for given app and type
            var allProfiles = ProfileService.GetApplicationProfiles(application, oiProfileType, UserName)?.ToArray();
            // A null result and an empty list both mean no profile. The error is recorded, a
            // warning with message number 952 is shown, and null is returned instead of an
            // exception, so the caller has to check for null before going on.
            if (allProfiles == null || allProfiles.Length == 0)
            {
               DmsRecorder.RecordError(Reasons.CoreLogic, UseCaseBusinessModule.SelectProfile,
                  null, string.Format(@"Zur Anwendung '{0}' konnte kein Profil ", application.GetApplicationName()) +
                  string.Format(@"des Typs '{0}' ermittelt werden!", oiProfileType.Name));
               MessageService.ShowWarningMessage(
                  string.Format("{0}", OiUiGlobals.Messages.MakeMessageNumber(952)) +
                  string.Format("\n\nFür die Anwendung '{0}' konnte kein gültiges ", application.GetApplicationName()) +
                  string.Format("Profil (vom Typ '{0}') ermittelt werden.\n\nBitte stellen Sie ", oiProfileType.Name) +
                  string.Format("in der DMS Konfiguration sicher, dass für die Anwendung '{0}' ",
                     application.GetApplicationName()) +
                  string.Format(@"mindestens ein gültiges Profil für die aktuelle Aktion existiert.") +
                  string.Format("\n\nDie aktuelle Aktion wird nachfolgend abgebrochen."));
               return null;
            }

            // With exactly one profile it is taken without asking; with two or more the dialog
            // decides. For example, three profiles open the dialog, and one profile is returned
            // directly. The dialog's result is passed on unchanged, so it may be null.
            selectedProfile = (allProfiles.Length > 1) ? SelectOiProfileFromSelectionDialog(allProfiles) : allProfiles[0];
            scope.SetScopeReturnValue((selectedProfile != null) ? "OK" : "<null>");
         }
         return selectedProfile;
      }

      /// <summary>
      /// Auswahl eines Profils vom angegeben Typ für die angegebene DMS-Applikation.
      /// </summary>
      /// <param name="profileName">Name des auszuwählenden Profils.</param>
      /// <param name="application">DMS-Applikation.</param>
      /// <param name="oiProfileType">Typ des Profils.</param>
      /// <returns>Profilname für das angegebene Profil des anegegebenen Profiltyps für die angegebene DMS-Applikation.</returns>
      public OiProfileBase SelectProfileByName(string profileName, OiApplication application, Type oiProfileType)
      {
         // Stays null when nothing matches, so the caller gets null rather than an exception.
         OiProfileBase selectedProfile = null;

         // Null and empty names are both rejected with ArgumentNullException before any service is
         // called.
         if (string.IsNullOrEmpty(profileName))
         {
            throw new ArgumentNullException("profileName", "NO profile-name given!");
         }
         if (application == OiApplication.None)
         {
            throw new ArgumentException("NO application specified!", "application");
         }
         if (oiProfileType == null)
         {
            throw new ArgumentNullException("oiProfileType", "NO OI-profile-type given");
         }

         using (var scope = DmsRecorder.RecordScope(Reasons.BusinessLogic, UseCaseBusinessModule.SelectProfileByName,
            string.Format("name = {0} | {1} | {2}", profileName, application, oiProfileType.Name), null, this))
         {
            // get profiles in DMS for given app and type
            var allProfiles = ProfileService.GetApplicationProfiles(application, oiProfileType, UserName)?.ToArray();
            scope.RecordInformation(string.Format("ALL profiles = {0}",
               allProfiles?.Length.ToString(CultureInfo.CurrentCulture) ?? "<null>"));

            // Null entries are skipped and names are compared ordinal and case-insensitive, so
            // 'Word' matches 'WORD'. With duplicate names, the first in the service's order wins.
            // Nothing is shown to the user when no profile matches.
            if (allProfiles != null && allProfiles.Length > 0)
            {
               selectedProfile =
                  allProfiles.Where(profile => profile != null &&
                     string.Equals(profile.Name, profileName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
            }
            scope.SetScopeReturnValue((selectedProfile != null) ? string.Format("OK ({0})", selectedProfile.GetType().Name) : "<null>");
         }

         return selectedProfile;
      }

      #endregion

      #region private properties

      /// <summary>
      /// Service für Manage der OI-Profiles.
      /// </summary>
      private IOiProfileService ProfileService
      {
         get
         {
            // The outer null check skips the initializer on later reads. EnsureInitialized fills
            // the field only if it is still null, and its result is stored back into the same
            // field.
            if (_oiProfileService == null)
            {
               _oiProfileService = LazyInitializer.EnsureInitialized(ref _oiProfileService,
                  () => DmsServiceProvider.GetService<IOiProfileService>());
            }
            return _oiProfileService;
         }
      }

      /// <summary>
      /// Service für Anzeige von OI-Nachrichtenfenstern.
      /// </summary>
      private IOiUiMessageService MessageService
      {
         get
         {
            // Resolved on the first read and cached in the field; later reads return the cached
            // instance.
            return _oiMessageService ??
               (_oiMessageService = DmsServiceProvider.GetService<IOiUiMessageService>());
         }
      }

      private ISaperionApplication SaperionApplication
      {
         get
         {
            return _saperionApplication ??
               (_saperionApplication = DmsServiceProvider.GetService<ISaperionApplication>());
         }
      }

      /// <summary>
      /// Aktueller Anmeldebenutzer.
      /// </summary>
      private string UserName
      {
         get
         {
            // Profiles are requested per user by this full name, read from the application service
            // each time a lookup runs.
            return SaperionApplication.CurrentUser.Fullname;
         }
      }

      #endregion

      #region private methods

      /// <summary>
      /// Öffnet den Profilauswahldialog und liefert das ausgewählte Profil.
      /// </summary>
      /// <param name="oiProfiles">OI-Profilen).</param>
      /// <returns>ausgwähltes Profil</returns>
      private OiProfileBase SelectOiProfileFromSelectionDialog(OiProfileBase[] oiProfiles)
      {
         // SelectProfile calls this only with two or more profiles; null is rejected before the
         // dialog component is requested.
         if (oiProfiles == null)
         {
            throw new ArgumentNullException("oiProfiles", "NO OI-profiles given!");
         }

         OiProfileBase selectedProfile;
         using (var scope = DmsRecorder.RecordScope(Reasons.CoreLogic, UseCaseBusinessModule.SelectOiProfileFromSelectionDialog, string.Format("count: {0}", oiProfiles.Length), null, this))
         {
            // A new dialog component is requested for every selection. Whatever it returns,
            // including null, goes back to SelectProfile.
            selectedProfile = DmsServiceProvider.GetServiceComponent<IOiProfileSelectionDialog>().SelectOiProfile(oiProfiles);
            scope.SetScopeReturnValue(selectedProfile?.ToString() ?? "<null>");
         }
         return selectedProfile;
      }

      #endregion
   }
}
