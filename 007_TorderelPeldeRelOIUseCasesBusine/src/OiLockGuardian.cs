/*
 * Hands out lock guards: it validates the requested state and the document, then returns a new
 * guard that has already switched the document and will apply the opposite state when disposed.
 * The same checks run here as in the guard, so bad arguments fail before any handler is called.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
   using System;

   using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
   using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
   using Torderel.PeldeRel.Shared.Interfaces;
   using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

   /// <summary>
   /// This service is the document lock managing service.
   /// </summary>
   [DmsService(typeof(IOiLockGuardian))]
   public sealed class OiLockGuardian : IOiLockGuardian
   {
      #region Implementation Of IOiLockGuardian

      /// <summary>
      /// This factory routine creates a new instance of the lock object.
      /// </summary>
      /// <param name="requestedState">the requested lock-state</param>
      /// <param name="document">the DMS-document to lock|unlock|check</param>
      /// <returns>the locking UNDO-handle</returns>
      /// <exception cref="ArgumentException">the lock-state is undefined</exception>
      /// <exception cref="ArgumentNullException">NO DMS-document given</exception>
      /// <exception cref="OiUseCaseException">locking or unlocking of the document failed</exception>
      public IOiLockGuard GuardLockState(OiLockState requestedState, IDmsDocument document)
      {
         if (requestedState == OiLockState.Undefined)
         {
            throw new ArgumentException("NO VALID lock-state!", nameof(requestedState));
         }

         if (document == null)
         {
            throw new ArgumentNullException(nameof(document), "NO DMS-document given!");
         }

         // Construction may itself throw OiUseCaseException when another user holds the lock; the
         // caller must dispose the returned guard to apply the opposite state.
         return new OiLockGuard(requestedState, document);
      }

      #endregion
   }
}
