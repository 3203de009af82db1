/*
 * Supplies the shared plumbing for Office adapters: a lazily resolved use-case entry point, COM
 * proxy release helpers, message boxes with a default caption, and a helper that can delete an
 * existing file. The helpers record failures through DmsRecorder and swallow them unless
 * IsSystemException flags them, so callers keep running after a failed release or delete. Derived
 * adapters fetch interop objects, use them and pass each one to Nar in a finally block.
 */
namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
   using System;
   using System.IO;
   using System.Runtime.InteropServices;
   using System.Threading;
   using System.Windows.Forms;
   using AppComponents.Interfaces.OfficeIntegration;
   using Shared.Interfaces;
   using Shared.Interfaces.Recorder.Implementation;
   using OPC = OpCodes.AdaptersModule;

   public abstract class AdapterBase
   {
      #region constants
      /// <summary>
      /// Fallback caption used whenever a message helper receives a null title.
      /// </summary>
      protected const string OiTitle = "PELDEREL classic Office Integration";
      #endregion

      #region type-declarations

      /// <summary>
      /// Resolved from DmsServiceProvider on first read. The outer null test skips LazyInitializer
      /// on later reads, and EnsureInitialized keeps a single value if two threads race. Assigning
      /// null through the setter makes the next read resolve the service again.
      /// </summary>
      protected IOiUseCasesEntryPoint OiEntryPoint
      {
         get
         {
            if (_useCasesEntryPoint == null)
            {
               _useCasesEntryPoint = LazyInitializer.EnsureInitialized(ref _useCasesEntryPoint, () =>
               {
                  return DmsServiceProvider.GetService<IOiUseCasesEntryPoint>();
               });
            }
            return _useCasesEntryPoint;
         }
         set
         {
            _useCasesEntryPoint = value;
         }
      }
      #endregion

      #region member-declarations
      private IOiUseCasesEntryPoint _useCasesEntryPoint;
      #endregion

      #region helper-methods
      /// <summary>
      /// Releases one reference on a COM proxy and returns the count Marshal.ReleaseComObject
      /// reports, so 0 means the proxy is fully released. Null returns 0 without logging, and a
      /// non-COM object is recorded as an error and also returns 0. A negative count is recorded as
      /// over-release. A non-system exception is recorded and swallowed, and the result stays 0.
      /// </summary>
      protected Int32 Nar(Object o)
      {
         Int32 result = 0;
         try
         {
            if (o != null)
            {
               if (Marshal.IsComObject(o))
               {
                  result = Marshal.ReleaseComObject(o);
                  if (result < 0)
                  {
                     DmsRecorder.RecordError(Reasons.Saperion | Reasons.Office, OPC.Nar, null,
                                             $"ERROR: RefCount negativ!!! ({result}) - thus COM-object OVER-RELEASED");
                  }
               }
               else
               {
                  DmsRecorder.RecordError(Reasons.Office, OPC.Nar, null, "ERROR: provided object is not a COM proxy");
               }
            }
         }
         catch (Exception outerGuard)
         {
            if (outerGuard.IsSystemException())
               throw;

            DmsRecorder.RecordError(Reasons.Saperion | Reasons.Office, OPC.Nar, null, outerGuard);
            DmsRecorder.Record(Reasons.Saperion | Reasons.Office, OPC.Nar, null, $"ERROR: Exception: {outerGuard.Message}");
         }
         return result;
      }
      /// <summary>
      /// Same checks and logging as Nar(Object), but the caller supplies the release call, for
      /// example Marshal.FinalReleaseComObject to drop all references at once, and its return value
      /// is passed through. A null delegate throws before the guarded block, so that error is never
      /// swallowed.
      /// </summary>
      protected Int32 Nar(Object o, Func<Object, Int32> releaseKind)
      {
         Int32 result = 0;
         if (releaseKind == null)
            throw new ArgumentNullException(nameof(releaseKind), "releaseKind MUST be given (<null>)!");
         try
         {
            if (o != null)
            {
               if (Marshal.IsComObject(o))
               {
                  DmsRecorder.RecordInformation(Reasons.Office, OPC.Nar, null, "doing releaseKind-action");
                  result = releaseKind(o);
                  if (result < 0)
                  {
                     DmsRecorder.RecordError(Reasons.Saperion | Reasons.Office, OPC.Nar, null,
                                             $"ERROR: RefCount negativ!!! ({result}) - thus COM-object OVER-RELEASED");
                  }
               }
               else
               {
                  DmsRecorder.RecordError(Reasons.Office, OPC.Nar, null, "ERROR: provided object is not a COM proxy");
               }
            }
         }
         catch (Exception outerGuard)
         {
            if (outerGuard.IsSystemException())
               throw;

            DmsRecorder.RecordError(Reasons.Saperion | Reasons.Office, OPC.Nar, null, outerGuard);
            DmsRecorder.Record(Reasons.Saperion | Reasons.Office, OPC.Nar, null, $"ERROR: Exception: {outerGuard.Message}");
         }
         return result;
      }
      #endregion

      #region UI-helpers-methods
      /// <summary>
      /// Each message helper blocks on a modal MessageBox and substitutes OiTitle for a null title.
      /// </summary>
      protected void ShowErrorMessage(String message, String title)
      {
         MessageBox.Show(message, title ?? OiTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      protected void ShowInformationMessage(String message, String title)
      {
         MessageBox.Show(message, title ?? OiTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      protected void ShowWarningMessage(String message, String title)
      {
         MessageBox.Show(message, title ?? OiTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      /// <summary>
      /// Maps the Yes/No dialog onto OiMessageResult; any other DialogResult leaves Undefined.
      /// </summary>
      protected OiMessageResult ShowWarningYesNoMessage(String message, String title)
      {
         DialogResult dlgResult = MessageBox.Show(message, title ?? OiTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
         OiMessageResult msgResult = OiMessageResult.Undefined;
         if (dlgResult == DialogResult.Yes)
            msgResult = OiMessageResult.Yes;
         else if (dlgResult == DialogResult.No)
            msgResult = OiMessageResult.No;
         return msgResult;
      }
      #endregion

      #region IO-helper-methods
      /// <summary>
      /// Does nothing for a null or empty name or for a missing file. An existing file is deleted
      /// only when delete is true. A failed delete is recorded and swallowed unless it is a system
      /// exception, so the caller cannot tell from the call whether the file is gone.
      /// </summary>
      protected void GuardFileDoesAlreadyExist(String fullName, Boolean delete)
      {
         using (IRecorderScope recorderScope = DmsRecorder.RecordScope(Reasons.Saperion | Reasons.Office, OPC.GuardFileDoesAlreadyExist, fullName, null, this))
         {
            if (!String.IsNullOrEmpty(fullName) && File.Exists(fullName))
            {
               recorderScope.RecordInformation($"file {fullName} does already exist");
               if (delete)
               {
                  try
                  {
                     File.Delete(fullName);
                     recorderScope.RecordInformation($"file {fullName} DELETED!");
                  }
                  catch (Exception ex)
                  {
                     if (ex.IsSystemException())
                        throw;

                     DmsRecorder.RecordError(Reasons.Saperion | Reasons.Office, OPC.GuardFileDoesAlreadyExist, null, ex);
                  }
               }
               else
                  recorderScope.RecordInformation($"file {fullName} NOT deleted!");
            }
         }
      }
      #endregion
   }
}
