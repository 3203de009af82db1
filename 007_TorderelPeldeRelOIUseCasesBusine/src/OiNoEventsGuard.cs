/*
 * Turns off events on an Office document adapter for the lifetime of the guard and turns them back
 * on when the guard is disposed. It subscribes to the adapter's Disposed event, so if the adapter
 * goes away first the reference is dropped and Dispose leaves the disposed adapter untouched.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
   using System;

   using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
   using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;

   /// <summary>
   /// Service class that ensures the NoEvents-framework mechanism for safety purposes.
   /// </summary>
   public sealed class OiNoEventsGuard : IOiNoEventsGuard
   {
      #region Constructors

      /// <summary>
      /// Create a new instance of the <see cref="OiNoEventsGuard"/> class.
      /// </summary>
      /// <param name="documentAdapter">the office document adapter to work with</param>
      public OiNoEventsGuard(IOfficeDocumentAdapter documentAdapter)
      {
         if (documentAdapter == null)
         {
            throw new ArgumentNullException(nameof(documentAdapter), "NO document-adapter given!");
         }

         DocumentAdapter = documentAdapter;
         if (DocumentAdapter != null)
         {
            // Subscribing before events are switched off means a disposal of the adapter is
            // noticed from the start of the guard's life.
            DocumentAdapter.Disposed += OnDocumentAdapterDisposed;
         }

         // After this call events stay off until Dispose runs or the adapter is disposed.
         documentAdapter.ToggleEvents(false);
      }

      #endregion

      #region Properties

      /// <summary>
      /// Gets the document adapter instance.
      /// </summary>
      private IOfficeDocumentAdapter DocumentAdapter { get; set; }

      #endregion

      #region Implementation Of IDisposable

      /// <summary>
      /// Dispose the guard instance.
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
            // Null here means the adapter was disposed earlier, so re-enabling is skipped; calling
            // Dispose twice re-enables events twice.
            DocumentAdapter?.ToggleEvents(true);
            if (DocumentAdapter != null)
            {
               DocumentAdapter.Disposed -= OnDocumentAdapterDisposed;
            }
         }
      }

      #endregion

      #region Event handling

      /// <summary>
      /// Handles the the object disposed event of the associated adapter
      /// instance.
      /// Any references to this adapter instance are released.
      /// </summary>
      /// <param name="sender">the event originator</param>
      /// <param name="e">the event processing parameters</param>
      private void OnDocumentAdapterDisposed(object sender, EventArgs e)
      {
         if (DocumentAdapter != null)
         {
            // Unsubscribing removes the adapter's reference to this guard, and clearing the
            // property removes the guard's reference to the adapter.
            DocumentAdapter.Disposed -= OnDocumentAdapterDisposed;
         }

         DocumentAdapter = null;
      }
      #endregion
   }
}
