/*
 * Sets the revision comment property of an archived document, either silently from configuration
 * or after the user confirms or edits it in a dialog. AddRevisionInfo is the entry point: it
 * validates the inputs, runs ProcessRevisionInfo and turns unexpected failures into an
 * OiUseCaseException. ProcessRevisionInfo first builds an OiRevisionInfo holding the next revision
 * number and a default comment, then asks the profile whether the dialog is hidden. If it is
 * hidden, the default is written at once; otherwise the dialog may change the object in place, and
 * it is written only when confirmed. The default comment comes from an archive profile, else from
 * a fixed fallback.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
   using System;

   using AppComponents.Interfaces.OfficeIntegration;
   using AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
   using Shared.Interfaces;
   using Shared.Interfaces.DomainModel;
   using Shared.Interfaces.Recorder.Implementation;
   using OI.UseCases.PrivateInterfaces.Business;
   using OI.UseCases.PrivateInterfaces.Exceptions;
   using static OI.UseCases.PrivateInterfaces.OpCodes;
   using OI.UseCases.PrivateInterfaces.Presentation;
  
  
   /// <summary>
   /// Service für Ermittlung der DMS-Metadaten.
   /// </summary>
   [DmsService(typeof(IOiRevisionInfoService))]
   public sealed class OiRevisionInfoService : IOiRevisionInfoService
   {
      /// <summary>
      /// Last-resort comment, used when the profile yields no default comment, for example any
      /// profile that is not an archive profile or one whose DefaultComment is empty.
      /// </summary>
      private const string DefaultOiRevisionComment = "Office Revision";


      #region IOiRevisionInfoService Members


      /// <summary>
      /// Öffnet ggfs. einen Dialog zur Erfassung eines Revisionskommentars, ermittelt die Revisionsinformation (Number und Comment)
      /// und aktiviert bzw. ändert das sog. Version/Revision-Flag am DMS-Dokument.
      /// </summary>
      /// <param name="oiDocument">PeldeRel Document.</param>
      /// <param name="rootDocument">Standard DMS-Dokument auf das sich <paramref name="oiDocument"/> bezieht.</param>
      /// <returns>OK oder NOK.</returns>
      public bool AddRevisionInfo(OiDocument oiDocument, IDmsDocument rootDocument)
      {
         if (oiDocument == null)
         {
            throw new ArgumentNullException("oiDocument", "NO OI-doc given!");
         }
         if (rootDocument == null)
         {
            throw new ArgumentNullException("rootDocument", "NO root-document given!");
         }
         // The profile is required because both the hide check and the default comment read it. A
         // missing profile is reported as MemberAccessException, not as an argument error.
         if (oiDocument.Profile == null)
         {
             throw new MemberAccessException("NO OI-profile!");
         }

         bool returnValue;
         using (var uoW = DmsRecorder.RecordScope(Reasons.CoreLogic, UseCaseBusinessModule.AddRevisionInfo, rootDocument.Subject, null, this))
         {
            try
            {
               // False means the user cancelled the dialog; true means the comment was written,
               // either silently or after confirmation.
               returnValue = ProcessRevisionInfo(oiDocument, rootDocument);
               uoW.RecordInformation(string.Format("processing revision-info returned = {0}", returnValue));
            }
            catch (Exception ex)
            {
               // System-level exceptions pass through untouched and unrecorded; every other
               // exception is recorded as an error before it is rethrown.
               if (ex.IsSystemException())
               {
                  throw;
               }

               DmsRecorder.RecordError(Reasons.CoreLogic, UseCaseBusinessModule.AddRevisionInfo, null, ex);
               // An OiUseCaseException is already in the form callers expect, so it keeps its own
               // message, number and recommendation.
               if (ex.IsOfType<OiUseCaseException>())
               {
                  throw;
               }

               // Any other exception is wrapped with the document subject, message number 959 and
               // an Abort recommendation, and the original is kept as the inner exception.
               var oiUsecaseException =
                  new OiUseCaseException(
                     string.Format("Beim Ermitteln der Revisionsinformationen für das Dokument '{0}'", rootDocument.Subject) +
                     " ist ein schwerwiegender Fehler (Exception) aufgetreten.", ex);

               oiUsecaseException.DmsErrorNumber = OiUiGlobals.Messages.MakeMessageNumber(959);
               oiUsecaseException.RecommendedActions = ActionRecommendations.Abort;
               throw oiUsecaseException;
            }
            // Reached only when no exception left the try block, so a return value is recorded
            // only on success.
            uoW.SetScopeReturnValue(returnValue);
         }

         return returnValue;
      }

      #endregion

      #region private methods

      private bool HideRevisionInfo(OiProfileBase profile)
      {
         // Starts as false, so profiles of any type other than archive or add always get the
         // dialog.
         var hideRevisionComment = false;
         if (profile == null)
         {
            throw new ArgumentNullException("profile", "NO OI-profile given!");
         }

         using (var scope = DmsRecorder.RecordScope(
            Reasons.CoreLogic, UseCaseBusinessModule.HideRevisionInfo, profile.GetType().Name, null, this))
         {
            //--- Archive ---
            var oiProfile = profile as OiProfileArchive;
            // Archive profiles are tested first, then add profiles; each type carries its own
            // HideRevisionComment setting.
            if (oiProfile != null)
            {
               hideRevisionComment = oiProfile.HideRevisionComment;
               scope.RecordInformation(string.Format("profile-setting = {0}", hideRevisionComment));
            }
            else
            {
               //--- Add ---
               var oiProfileAdd = profile as OiProfileAdd;
               if (oiProfileAdd != null)
               {
                  hideRevisionComment = oiProfileAdd.HideRevisionComment;
                  scope.RecordInformation(string.Format("profile-setting = {0}", hideRevisionComment));
               }
               else
               {
                  scope.RecordInformation(string.Format(
                     "profile is NOT of requested type {0} (-> {1})", typeof(OiProfileAdd).Name, profile.GetType().Name));
               }
            }
            scope.SetScopeReturnValue(hideRevisionComment);
         }

         return hideRevisionComment;
      }

      /// <summary>
      /// Öffnet ggfs. einen Dialog zur Erfassung eines Revisionskommentars und ermittelt die Revisionsinformation (Number und Comment).
      /// </summary>
      /// <param name="oiDocument">PeldeRel Document der gerade bearbeitet wird.</param>
      /// <param name="dmsDocument">Standard DMS-Dokument auf das sich <paramref name="oiDocument"/> bezieht.</param>
      /// <returns>OK oder NOK.</returns>
      private bool ProcessRevisionInfo(OiDocument oiDocument, IDmsDocument dmsDocument)
      {
         // Stays true on the hidden-dialog path, which never asks the user and always writes the
         // comment.
         var returnValue = true;
         if (oiDocument == null)
         {
            throw new ArgumentNullException("oiDocument", "NO OI-document given!");
         }
         if (dmsDocument == null)
         {
            throw new ArgumentNullException("dmsDocument", "NO DMS-doc given!");
         }
         if (oiDocument.Profile == null)
         {
            throw new MemberAccessException("OI-profile is <null>!");
         }

         using (var scope = DmsRecorder.RecordScope(
            Reasons.CoreLogic, UseCaseBusinessModule.ProcessRevisionInfo, dmsDocument.Subject, null, this))
         {
            // The info is built before the hide check, so both paths start from the same computed
            // number and default comment.
            var revisionInfo = GetCurrentRevisionInfo(oiDocument, dmsDocument);
            scope.RecordInformation(revisionInfo.ToString());

            if (!HideRevisionInfo(oiDocument.Profile))
            {
               // The dialog writes the user's values into this same revisionInfo object, so the
               // values stored below are the edited ones.
               returnValue = UpdateRevisionInfoViaDialog(oiDocument, revisionInfo);
               scope.RecordInformation(string.Format("rev-dialog ENDED : continue = {0}", returnValue));

               // On cancel nothing is written to the document, and false goes back up to
               // AddRevisionInfo.
               if (returnValue)
               {
                  scope.RecordInformation(string.Format("NEW rev-info: {0} | {1}", revisionInfo.Number, revisionInfo.Comment));
                  SetCurrentRevisionInfo(dmsDocument, revisionInfo);
               }
            }
            else
            {
               scope.RecordInformation("rev-dialog HIDDEN -> setting rev-info SILENT!");
               SetCurrentRevisionInfo(dmsDocument, revisionInfo);
            }

            scope.SetScopeReturnValue(returnValue);
         }

         return returnValue;
      }

      /// <summary>
      /// Ermittelt die Revisionsinformation (Number und Comment) gemäß der Basiskonfiguration.
      /// </summary>
      /// <param name="oiDocument">PeldeRel Document der gerade bearbeitet wird.</param>
      /// <param name="dmsDocument">Standard DMS-Dokument auf das sich <paramref name="oiDocument"/> bezieht.</param>
      /// <returns>Revisionsnummer und Revisionskommentar.</returns>
      private OiRevisionInfo GetCurrentRevisionInfo(OiDocument oiDocument, IDmsDocument dmsDocument)
      {
         if (oiDocument == null)
         {
            throw new ArgumentNullException("oiDocument", "NO OI-document given!");
         }
         if (dmsDocument == null)
         {
            throw new ArgumentNullException("dmsDocument", "NO DMS-doc given!");
         }

         OiRevisionInfo revisionInfo;
         using (var scope = DmsRecorder.RecordScope(
            Reasons.CoreLogic, UseCaseBusinessModule.GetCurrentRevisionInfo, dmsDocument.Subject, null, this))
         {
            //--- get revision-number ---
            int intRevNumber;
            // The stored SvRevVersion text is parsed and incremented; text that does not parse as
            // an int falls back to 0. For example, '3' gives 4.
            if (int.TryParse(dmsDocument.Properties.GetPropertyValue("SvRevVersion"), out intRevNumber))
            {
               ++intRevNumber;
            }
            else
            {
               intRevNumber = 0;
            }

            // Clamps the result to at least 1: '0' becomes 1, '-5' becomes -4 and then 1, and
            // unparsable text becomes 0 and then 1.
            if (intRevNumber <= 0)
            {
               intRevNumber = 1;
            }

            //--- get revision-comment ---
            var revComment = GetRevisionCommentByStrategies(oiDocument);
            scope.RecordInformation(string.Format("number = {0} | comment = {1}", intRevNumber, revComment));

            revisionInfo = new OiRevisionInfo() { Number = intRevNumber, Comment = revComment };
         }

         return revisionInfo;
      }

      /// <summary>
      /// Öffnet den Dialog zum Erfassn/Bestätigen des Revisionskommentars, sofern der Dialog nicht
      /// abgeschaltet ist, und setzt ggfs. den Revisionskommentar am Dokument.
      /// </summary>
      /// <param name="oiDocument">PeldeRel Document</param>
      /// <param name="revisionInfo">Revisionsinformation.</param>
      private bool UpdateRevisionInfoViaDialog(OiDocument oiDocument, OiRevisionInfo revisionInfo)
      {
         if (oiDocument == null)
         {
            throw new ArgumentNullException("oiDocument", "NO OI-document given!");
         }
         if (revisionInfo == null)
         {
            throw new ArgumentNullException("revisionInfo", "NO revision-info!");
         }

         bool returnValue;
         using (var scope = DmsRecorder.RecordScope(
            Reasons.CoreLogic, UseCaseBusinessModule.UpdateRevisionInfoViaDialog, null, null, this))
         {
            //--- use the revision-dialog prefilled with metadata from document ---
            var revisionDialog = DmsServiceProvider.GetServiceComponent<IOiRevisionInfoDialog>();
            // Without a dialog component the user cannot be asked, so the use case fails with an
            // OiUseCaseException instead of writing a default.
            if (revisionDialog != null)
            {
               // The dialog is prefilled from revisionInfo. Any result other than Ok counts as
               // cancel and leaves revisionInfo unchanged.
               try
               {
               returnValue = (revisionDialog.ShowRevisionInfoDialog(revisionInfo) == OiMessageResult.Ok);
               if (returnValue)
               {
                  var revInfo = revisionDialog.GetRevisionInfo();
                  if (revInfo != null)
                  {
                     // Number and comment are copied into the caller's object rather than
                     // replacing it, because ProcessRevisionInfo keeps its own reference and
                     // writes from that afterwards.
                     revisionInfo.Number = revInfo.Number;
                     revisionInfo.Comment = revInfo.Comment;

                     // A comment cleared in the dialog is filled again with the profile or fixed
                     // default, so this path never stores an empty comment.
                     if (string.IsNullOrEmpty(revisionInfo.Comment))
                     {
                        revisionInfo.Comment = GetRevisionCommentByStrategies(oiDocument);
                        scope.RecordInformation(string.Format("rev-comment-strategies APPLIED = {0}", revisionInfo.Comment));
                     }
                  }
                  else
                  {
                     scope.RecordInformation("ERROR: NO new revision-information");
                     throw new OiUseCaseException(@"Aus dem Revisionsinformations-Dialog konnten keine Revisionsinformationen ermittelt werden.");
                  }
               }
               }
               finally
               {
                  // The dialog is released after Ok, cancel or a failure while reading its values.
                  revisionDialog.Dispose();
               }
            }
            else
            {
               scope.RecordInformation("ERROR: could NOT retrieve revision-info-dialog!");
               throw new OiUseCaseException("Der Revisionsinformations-Dialog konnte nicht ermittelt werden.");
            }

            scope.SetScopeReturnValue(returnValue);
         }

         return returnValue;
      }

      /// <summary>
      /// Aktiviert bzw. ändert das sog. Version/Revision-Flag am DMS-Dokument.
      /// </summary>
      /// <param name="dmsDocument">PeldeRel Document</param>
      /// <param name="revisionInfo">Revisionsinformation.</param>
      private void SetCurrentRevisionInfo(IDmsDocument dmsDocument, OiRevisionInfo revisionInfo)
      {
         if (dmsDocument == null)
         {
            throw new ArgumentNullException("dmsDocument", "NO DMS-doc given!");
         }
         if (revisionInfo == null)
         {
            throw new ArgumentNullException("revisionInfo", "NO revision-info!");
         }

         using (var scope = DmsRecorder.RecordScope(
            Reasons.CoreLogic, UseCaseBusinessModule.SetCurrentRevisionInfo, dmsDocument.Subject, null, this))
         {
            // Only the comment is written here, under SvRevComment; this method does not store the
            // revision number held in revisionInfo.
            dmsDocument.Properties.SetPropertyValue("SvRevComment", revisionInfo.Comment);
            scope.RecordInformation("revision-info SET as doc-properties");
         }
      }

      /// <summary>
      /// Ermittlung des Default-Revisions/Versions-Kommentars aus den verschiedenen Einstellungen.
      /// </summary>
      /// <param name="oiDocument">Dokument mit Details.</param>
      /// <returns>Default-Revisionskommentar.</returns>
      private string GetRevisionCommentByStrategies(OiDocument oiDocument)
      {
         if (oiDocument == null)
         {
            throw new ArgumentNullException("oiDocument", "NO OI-document given!");
         }
         if (oiDocument.Profile == null)
         {
            throw new MemberAccessException("NO OI-profile given!");
         }

         string revComment;
         using (var scope = DmsRecorder.RecordScope(
            Reasons.CoreLogic, UseCaseBusinessModule.GetRevisionCommentByStrategies, null, null, this))
         {
            //--- evaluate default-comment (from OI-profile OR fallback) ---
            revComment = GetDefaultCommentFromProfile(oiDocument.Profile);
            // Null and empty both count as no profile default, so the fixed
            // DefaultOiRevisionComment is used. An add profile, for example, always ends up with
            // 'Office Revision'.
            if (string.IsNullOrEmpty(revComment))
            {
               revComment = DefaultOiRevisionComment;
               scope.RecordInformation("using FALLBACK-COMMENT!");
            }
            scope.SetScopeReturnValue(string.Format("rev-comment = {0}", revComment));
         }

         return revComment;
      }

      private string GetDefaultCommentFromProfile(OiProfileBase profile)
      {
         if (profile == null)
         {
             throw new ArgumentNullException("profile", "NO OI-profile given!");
         }

         string revComment;
         using (var uoW = DmsRecorder.RecordScope(
            Reasons.CoreLogic, UseCaseBusinessModule.GetDefaultCommentFromProfile, profile.GetType().Name, null, this))
         {
            // Only archive profiles carry a DefaultComment. For any other profile type the cast
            // yields null, which the caller replaces with the fallback.
            revComment = (profile as OiProfileArchive)?.DefaultComment;
            uoW.SetScopeReturnValue(string.Format("rev-comment = {0}", revComment));
         }

         return revComment;
      }

      #endregion
   }
}
