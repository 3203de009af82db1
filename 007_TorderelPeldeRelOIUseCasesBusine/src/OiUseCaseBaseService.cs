/*
 * Gives use-case services a shared message service that is resolved from DmsServiceProvider on the
 * first read of MessageService and then cached for later reads.
 */
namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
   using System.Threading;

   using Shared.Interfaces;
   using OI.UseCases.PrivateInterfaces.Presentation;
  
  
   /// <summary>
   /// Base-Service für UseCases.
   /// </summary>
   public abstract class OiUseCaseBaseService
   {
      private IOiUiMessageService _messageService;


      #region protected properties

      /// <summary>
      /// Service für Anzeige von OI-Nachrichtenfenstern.
      /// </summary>
      protected IOiUiMessageService MessageService
      {
         get
         {
            // The ?? skips the initializer once the field is set; EnsureInitialized stores a value
            // only while the field is still null.
            return _messageService ?? (LazyInitializer.EnsureInitialized (ref _messageService,
               () => DmsServiceProvider.GetService<IOiUiMessageService>()));
         }
      }

      #endregion
   }
}
