/*
 * Puts a DMS document into a requested lock state for the lifetime of the object and applies the
 * opposite state on Dispose, so it fits a using block. The constructor validates its arguments and
 * switches state at once; if that throws, no instance exists and nothing is reversed. Switching
 * goes through the document handler service and happens only for documents with a non-empty XhDoc.
 * A lock owner other than the current user, compared by full name without regard to case, is
 * reported as an OiUseCaseException.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
   using System;

   using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
   using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
   using Torderel.PeldeRel.Shared.Interfaces;
   using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
   using Torderel.PeldeRel.Shared.Interfaces.Services;
   using Torderel.PeldeRel.Shared.Saperion.Data;

   /// <summary>
   /// Lock Guard service for safety purposes.
   /// </summary>
   public sealed class OiLockGuard : IOiLockGuard
   {
      #region Fields

      /// <summary>
      /// Backing field for SessionManager, resolved only when a non-empty lock owner has to be
      /// compared.
      /// </summary>
      private IDmsBackendSessionManager _sessionManager;

      #endregion

      #region Constructors

      /// <summary>
      /// Creates a new instance of the <see cref="OiLockGuard"/> class.
      /// </summary>
      /// <param name="requestedState">the requested lock-state to guard for</param>
      /// <param name="document">the current active DMS-document</param>
      /// <exception cref="ArgumentNullException">NO DMS-document specified</exception>
      /// <exception cref="OiUseCaseException">locking or unlocking of the document failed</exception>
      public OiLockGuard(OiLockState requestedState, IDmsDocument document)
      {
         if (requestedState == OiLockState.Undefined)
         {
            throw new ArgumentException("NO VALID lock-state!", nameof(requestedState));
         }

         if (document == null)
         {
            throw new ArgumentNullException(nameof(document), "NO DMS-document given!");
         }

         // Both values are stored before switching, so Dispose can apply the opposite state to the
         // same document.
         RequestedState = requestedState;
         DmsDocument = document;
         SwitchToRequestedState(requestedState, document);
      }

      #endregion

      #region Properties

      /// <summary>
      /// Gets the requested state.
      /// </summary>
      private OiLockState RequestedState { get; }

      /// <summary>
      /// Gets the DMS-document.
      /// </summary>
      private IDmsDocument DmsDocument { get; }

      private IDmsBackendSessionManager SessionManager => _sessionManager ?? (
         _sessionManager = DmsServiceProvider.GetService<IDmsBackendSessionManager>());
      #endregion

      #region Implementation Of IDisposable

      /// <summary>
      /// Dispose this instance.
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
      }

      /// <summary>
      /// This routine releases the managed and unmanaged resources of this instance.
      /// </summary>
      /// <param name="disposing">flag if managed and unmanaged resources should be deallocated (true) or only unmanaged resources (false)</param>
      private void Dispose(bool disposing)
      {
         if (disposing)
         {
            // Lock is undone by Unlock and Unlock by Lock; each Dispose call performs this switch
            // again.
            var targetState = RequestedState == OiLockState.Lock ? OiLockState.Unlock : OiLockState.Lock;
            SwitchToRequestedState(targetState, DmsDocument);
         }
      }

      #endregion

      #region Private methods

      /// <summary>
      /// This routine manages the documents lock-state so that is equal to the specified state.
      /// </summary>
      /// <param name="requestedState">the requested lock-state</param>
      /// <param name="document">the DMS-document</param>
      /// <exception cref="ArgumentNullException">NO DMS-document specified</exception>
      /// <exception cref="InvalidOperationException">document could NOT be locked|unlocked</exception>
      private void SwitchToRequestedState(OiLockState requestedState, IDmsDocument document)
      {
         if (requestedState == OiLockState.Undefined)
         {
            throw new ArgumentException("NO VALID lock-state!", nameof(requestedState));
         }

         if (document == null)
         {
            throw new ArgumentNullException(nameof(document), "NO DMS-document given!");
         }

         // Documents with an empty XhDoc are skipped without error, so the guard neither locks nor
         // unlocks them.
         if (!string.IsNullOrEmpty(document.XhDoc))
         {
            string lockOwner;
            // If the handler service cannot be resolved, lockOwner stays null and the switch
            // counts as successful.
            IDmsDocumentAccess msService = DmsServiceProvider.GetService<IDmsDocumentAccess>();
            if (requestedState == OiLockState.Lock)
            {
               // lock document
               lockOwner = msService?.LockDocument(document);
            }
            else if (requestedState == OiLockState.Unlock)
            {
               // unlock document
               lockOwner = msService?.UnlockDocument(document);
            }
            else
            {
               // Undefined is rejected above, so only other enum values reach this branch.
               throw new InvalidOperationException($"INVALID lock-state {requestedState} requested!");
            }

            // An empty owner, or one equal to the current user, counts as success; any other owner
            // aborts with a German message naming the document subject and that owner.
            // SessionManager is resolved only when the owner is non-empty.
            if (!string.IsNullOrEmpty(lockOwner) && !string.Equals(lockOwner, SessionManager.CurrentUserFullName, StringComparison.OrdinalIgnoreCase))
            {
               // error flow
               throw new OiUseCaseException(
                  $"Für das Dokument '{document.Subject}' konnte der angeforderte Status " +
                  $"'{requestedState}' nicht gesetzt werden.\nDas Dokument ist im Zugriff " +
                  $"durch den Benutzer '{lockOwner}'.\n\nDie aktuelle Aktion wird abgebrochen.");
            }
         }
      }

      #endregion
   }
}
