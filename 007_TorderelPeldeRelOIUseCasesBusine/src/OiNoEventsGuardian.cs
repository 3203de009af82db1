/*
 * Creates no-events guards for a document adapter and turns construction failures into use-case
 * errors. The guard's constructor already switches events off, so a returned guard means events
 * stay disabled until it is disposed. Creation is recorded in a scope named after the adapter.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
   using System;

   using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
   using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
   using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
   using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
   using Torderel.PeldeRel.Shared.Interfaces;
   using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

   /// <summary>
   /// This is the tool class for the NO-EVENTS mode..
   /// </summary>
   [DmsService(typeof(IOiNoEventsGuardian))]
   public sealed class OiNoEventsGuardian : IOiNoEventsGuardian
   {
      #region Implementation Of IOiNoEventsGuardian

      /// <summary>
      /// This routine creates a new instance of the NO-EVENTS guard instance.
      /// </summary>
      /// <param name="documentAdapter">the office document-adapter to work with</param>
      /// <returns>the instance object</returns>
      /// <exception cref="ArgumentNullException">NO document-instance specified</exception>
      /// <exception cref="OiUseCaseException">something went wrong with guard-instance creation</exception>
      public IOiNoEventsGuard GuardNoEventsBlock(IOfficeDocumentAdapter documentAdapter)
      {
         if (documentAdapter == null)
         {
            throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");
         }

         IOiNoEventsGuard guard;
         // documentAdapter.Name is read before the try block, so a failure there is not wrapped.
         using (var scope = DmsRecorder.RecordScope(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.GuardNoEventsBlock, documentAdapter.Name))
         {
            try
            {
               guard = new OiNoEventsGuard(documentAdapter);
               scope.RecordInformation("NO-EVENTS guard CREATED");
            }
            catch (Exception ex)
            {
               // System exceptions pass through unchanged; any other failure is recorded and
               // rethrown as OiUseCaseException, with the original as inner exception.
               if (DmsExceptionHelper.IsSystemException(ex))
               {
                  throw;
               }

               DmsRecorder.RecordError(Reasons.DevelopmentHelp, OpCodes.UseCaseBusinessModule.GuardNoEventsBlock, null, ex);
               // The German message names both the Office application and the document, and
               // RetryScenario is set as the recommended action for the caller.
               var uceEx = new OiUseCaseException(
                  $"Für die aktuelle Office-Anwendung '{documentAdapter.ApplicationAdapter.ApplicationName}' " +
                  $"und das aktuelle Dokument '{documentAdapter.Name}' konnten die Events nicht abgeschaltet " +
                  "werden.",
                  ex);
               uceEx.RecommendedActions = ActionRecommendations.RetryScenario;
               throw uceEx;
            }
         }

         return guard;
      }

      #endregion
   }
}
