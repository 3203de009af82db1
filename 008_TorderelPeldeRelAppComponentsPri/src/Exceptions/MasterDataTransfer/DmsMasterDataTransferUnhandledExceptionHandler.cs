/*
 * Central error path for the master data transfer. The public HandleException records the
 * exception, tries the specific handlers and otherwise falls back to an exception dialog, or to a
 * silent error report when the process has no user session. The specific handlers search the
 * exception, its inner chain and the exceptions inside event-topic exceptions for access-denied,
 * security, data-provider and COM failures. The access-denied, security and COM cases end the
 * process through ShutDown with exit codes -1, -2 and -3. Init sets the shared static state (form
 * title, root work item) that later calls fall back on, and dialogs appear only when
 * Environment.UserInteractive is true.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer {

	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	using Torderel.PeldeRel.Shared.Interfaces;
	using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

	using Torderel.Framework.Diagnostics;
	using Torderel.Framework.Messages;
	using Torderel.Framework.WorkItemModel;
	using Torderel.Framework.EventModel;
	using Torderel.Framework.PresentationModel;
	using Torderel.Framework.PresentationModel.Workspaces;
	using Torderel.Framework.Security;
	using Torderel.Framework.Windows.Forms;

	using Torderel.Framework.Diagnostics.RealTimeTracing;
	using Torderel.Framework.Diagnostics.Exceptions;

	/// <summary>
	/// Unhdandled exception handler for PELDEREL Masterdata Transfer.
	/// </summary>
	public static class DmsMasterDataTransferUnhandledExceptionHandler {

		/// <summary>
		/// Default title for dialogs and the not-found message box; Init replaces it, and any later
		/// assignment through ExceptionFormTitle affects all following dialogs.
		/// </summary>
		private static string _exceptionFormTitle = "PELDEREL classic Stammdatenübernahme";

		public static string ExceptionFormTitle {
			get { return _exceptionFormTitle; }
			set { _exceptionFormTitle = value; }
		}
		public static Icon ExceptionFormIcon { get; set; }

		#region Properties

		/// <summary>
		/// Provides the message manager.
		/// </summary>
		private static IMessageManager _messageManager;
		public static IMessageManager MessageManager {
			get { return _messageManager; }
			set { _messageManager = value; }
		}

		/// <summary>
		/// Property for RootWorkItem.
		/// </summary>
		private static WorkItem _rootWorkItem;
		/// <summary>
		/// Fallback work item used by GetMessage and ShowExceptionInfoDialog when no work item is
		/// passed; it is null until Init or the setter provides one.
		/// </summary>
		public static WorkItem RootWorkItem {
			get { return _rootWorkItem; }
			set { _rootWorkItem = value; }
		}

		#endregion

		/// <summary>
		/// Should be called on startup of the workitem to set some configuration options i.e. the form title
		/// </summary>
		/// <param name="messManager">the MessageManager from the workitem</param>
		/// <param name="formTitle">form title</param>
		/// <param name="theRootWorkItem">the RootWorkItem</param>
		public static void Init(IMessageManager messManager, string formTitle, WorkItem theRootWorkItem) {
			// Overwrites all three static values at once, so a second call replaces the settings
			// for every later exception in the process.
			_messageManager = messManager;
			_exceptionFormTitle = formTitle;
			_rootWorkItem = theRootWorkItem;
		}

		/// <summary>
		/// check a Exception is a DmsException
		/// </summary>
		/// <param name="exception">Exception to check</param>
		/// <returns>true if it is a DmsException</returns>
		public static bool IsDmsException(Exception exception) {

			// Tests only the exception itself, unlike FindException, so a Dms exception wrapped as
			// an inner exception yields false.
			if (exception is DmsBaseException || exception is DmsDataProviderException) {
				return true;
			}

			return false;
		}

		#region HandleException

		/// <summary>
		/// Exceptions handler.
		/// </summary>
		/// <param name="ex">Exception to handle.</param>
		/// <param name="parentForm">A form that could be used as parent form for error-dialogs.</param>
		/// <param name="workItem">UIWorkItem where exception has happened.</param>
		/// <param name="opCode"></param>
		/// <param name="traceCategory"></param>
		public static void HandleException(Exception ex, Form parentForm, UIWorkItem workItem, OPCode opCode, string traceCategory) {

			#region Validate the parameters

			if (ex == null) {
				return;
			}

			#endregion

			// Zusatzinformationen für den ExceptionTraceAndSend
			string exceptionAppendix = string.Empty;

			bool handled = false;

			try {
				#region Record this Exception also

				// Recording comes first, so the error is logged even when a later step shuts the
				// process down or throws.
				DmsRecorder.RecordError(Reasons.UnhandledException, opCode, traceCategory, ex);

				#endregion

				// The private overload returns true for every non-null exception, because it shows
				// the generic dialog itself when no specific handler applies, so this method
				// normally returns here.
				handled = HandleException(ex, parentForm, workItem, exceptionAppendix, opCode, traceCategory);
				if (handled) {
					return;
				}

			} catch (Exception anyEx) {

				// We have a exception in our error handling routine

				ShowExceptionInfoDialog(parentForm, workItem, anyEx, string.Empty, opCode, traceCategory);

			} finally {

				// handled is still false only when recording or handling threw; the catch block
				// has then already shown a dialog for that failure, and this block shows a second
				// one for the original exception.
				if (!handled) {
					// Generischer Fehlerdialog
					ShowExceptionInfoDialog(parentForm, workItem, ex, exceptionAppendix, opCode, traceCategory);
				}
			}
		}

		/// <summary>
		/// Returns the Message or a default string .
		/// if IncludeMessageId is true, then the message will contain the message id too.
		/// </summary>
		/// <param name="workItem">the current workitem</param>
		/// <param name="exception">the exception where to get the message from</param>
		/// <param name="includeMessageId">true if you want to return the message with messageid</param>
		/// <returns>string with message</returns>
		public static string GetMessage(WorkItem workItem, Exception exception, bool includeMessageId) {

			if (exception == null) {
				return String.Empty;
			}

			// If no workitem is given then try to use the id of the root workitem
			if (workItem == null) {
				workItem = RootWorkItem;
			}

			// If the workitem is disposed somehow then don't use it for messing things up
			if (workItem != null && workItem.Status == WorkItemStatus.Disposed) {
				// The code falls back to the root work item and then drops a disposed one, so a
				// disposed root work item is not used either; the message lookup then runs with a
				// null work item.
				workItem = null;
			}

			string messages = String.Empty;

			// The data provider exception may sit anywhere in the inner chain or inside an
			// event-topic exception, and only its contained message object supplies the text.
			var dmsDataProviderException = FindException(exception, typeof(DmsDataProviderException)) as DmsDataProviderException;
			
			if (dmsDataProviderException != null) {
				var messageObject = dmsDataProviderException.GetContainedMessageObject(workItem, false);
				if (messageObject != null) {

					if (includeMessageId) {
						// With includeMessageId the result is the message id, a space, a line
						// break and the formatted text, so an id such as DMS90010 stands on the
						// first line and its text on the next.
						messages = String.Format(System.Globalization.CultureInfo.CurrentUICulture, "{0} {1}{2}", messageObject.MessageId, Environment.NewLine, messageObject.FormattedTextWithReplacedParameters);
					} else {
						messages = messageObject.FormattedTextWithReplacedParameters;
					}
				}
			}

			// Missing or whitespace-only message text falls back to the outermost exception's own
			// Message, not to the message of the inner data provider exception.
			if (String.IsNullOrWhiteSpace(messages)) {
				messages = exception.Message;
			}

			return messages;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Returns false only for a null exception; every other exception ends either in a specific
		/// handler or in the generic dialog.
		/// </summary>
		private static bool HandleException(Exception ex, Form parentForm, UIWorkItem workItem, string exceptionAppendix, OPCode opCode, string traceCategory) {

			#region Validate the parameters

			if (ex == null) {
				return false;
			}

			#endregion

			bool handled = false;
			if (ex != null) {

				handled = HandleException(workItem, ex, opCode, traceCategory);
				if (handled) {
					return true;
				}

				// Generischer Fehlerdialog
				ShowExceptionInfoDialog(parentForm, workItem, ex, exceptionAppendix, opCode, traceCategory);
				handled = true;
			}

			return handled;
		}

		private static bool HandleException(UIWorkItem workItem, Exception ex, OPCode opCode, string traceCategory) {

			#region Validate the parameters

			if (ex == null) {
				return false;
			}

			#endregion

			// The checks run in a fixed order and the first match wins: access denied, then
			// security, then data provider, then the COM failure. An exception that contains both
			// an access-denied and a data provider exception is therefore treated as access
			// denied.
			if (FindException(ex, typeof(ApplicationAccessDeniedException)) is ApplicationAccessDeniedException) {

				if (!Environment.UserInteractive) {
					DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, "Close MasterDataTransfer - Aufgabenplanung/ohne Oberfläche");
				}


				// Returns true even when ShutDown did not exit because the process name differed,
				// so no dialog follows in that case.
				ShutDown(-1, opCode, traceCategory);
				return true;
			}

			if (FindException(ex, typeof(FrameworkSecurityException)) is FrameworkSecurityException) {

				if (!Environment.UserInteractive) {
					DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, "Close MasterDataTransfer - Aufgabenplanung/ohne Oberfläche");
				}

				ShutDown(-2, opCode, traceCategory);
				return true;
			}

			var dmsDataAccessException = FindException(ex, typeof(DmsDataProviderException)) as DmsDataProviderException;
			if (dmsDataAccessException != null) {

				if (Environment.UserInteractive) {
					// The message is shown only with a user session, but it is recorded in both
					// modes when it has text; the exception counts as handled either way.
					dmsDataAccessException.ShowMessage(workItem, false);
				}

				var messageObject = dmsDataAccessException.GetContainedMessageObject(workItem, false);
				if ((messageObject != null) && !String.IsNullOrWhiteSpace(messageObject.TextWithReplacedParameters)) {
					DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, messageObject.TextWithReplacedParameters);
				}

				return true;
			}

			// A COM exception counts only when its message contains one of the two marker texts
			// below; any other COM failure returns false and reaches the generic dialog.
			var comEx = FindException(ex, typeof(System.Runtime.InteropServices.COMException)) as System.Runtime.InteropServices.COMException;
			// Test of DMS Data
			if (comEx != null) {

				// ReSharper disable PossibleNullReferenceException
				if (comEx.Message.Contains("CLSID {42A01000-7CD8-11CF-BF51-00AA0057893A}") ||
						comEx.Message.Contains("0x80080005 (CO_E_SERVER_EXEC_FAILURE)")) {
					// ReSharper restore PossibleNullReferenceException

					try {

						// Meldung: 0x80080005
						ShowMessage(workItem, "DMS90010", opCode, traceCategory);

						var info = string.Format("Appendix: No access to saperion to get DMS-DB-Connection Environment.UserInteractive: {0}", Environment.UserInteractive);
						DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, info);
					} catch (Exception anyEx) {
						DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, "Exception while handle dmsDataAccessException.");
						DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, anyEx);
					} finally {
						// Runs even if showing or recording failed, so this case always requests
						// exit code -3.
						ShutDown(-3, opCode, traceCategory);
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Sends an error report without asking the user; failures while sending are recorded
		/// rather than rethrown, so the caller's error path continues.
		/// </summary>
		private static void SendSilentToTorderel(Exception ex, string exceptionReportAppendix, OPCode opCode, string traceCategory) {

			if (ex == null) {
				return;
			}

			try {

				#region Send error report to TORDEREL

				var userInteractive = Environment.UserInteractive;

				// AllowGuiOnSendError follows UserInteractive, so a run without a user session
				// gets no send-error UI.
				var exceptionInfo = new ExceptionTraceAndSendInformation() {
					Exception = ex,
					AllowGuiOnSendError = userInteractive,
					IncludeInformationNotToBeSent = false,
					ExceptionReportAppendix = exceptionReportAppendix,
					IncludeExpensiveInformation = true
				};

				Tracer.ForceDefaultExceptionTraceAndSend(exceptionInfo);

				#endregion

			} catch (Exception any) {
				DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, "Exception in Tracer.ForceDefaultExceptionTraceAndSend ", exceptionReportAppendix);
				
				// Record the exception instead of throwing a new one
				DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, any);
			}
		}

		/// <summary>
		/// Resolves the message id through the work item's message manager; with no work item or no
		/// registered manager it returns without showing or recording anything.
		/// </summary>
		private static void ShowMessage(UIWorkItem workItem, string messageId, OPCode opCode, string traceCategory) {

			try {

				if (String.IsNullOrEmpty(messageId)) {
					return;
				}

				var messageManager = GetMessageManager(workItem, false);

				if (messageManager == null) {
					return;
				}

				var message = messageManager.GetMessageObject(messageId, MessageNotFoundBehaviour.ReturnNull);
				// A null message leads to the else branch, which shows and records a plain
				// not-found text built from the id.
				if (message != null) {
					if (Environment.UserInteractive) {
						messageManager.Show(workItem, message);
					}
					DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, message.TextWithReplacedParameters);
				} else {
					string errorMessage = "No message for id found: " + messageId;
					if (Environment.UserInteractive) {
						MessageBox.Show(errorMessage, _exceptionFormTitle);
					}
					DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, errorMessage);
				}

			} catch (Exception anyEx) {
				DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, "Exception in ShowMessage messagId: " + messageId);
				DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, anyEx);
			}
		}

		private static IMessageManager GetMessageManager(WorkItem workItem, bool ensureExists) {
			return workItem == null ? null : workItem.Services.Get<IMessageManager>(ensureExists);
		}

		/// <summary>
		/// Chooses the fullest dialog overload available: a live work item is passed along with the
		/// appendix, otherwise only the exception is shown. A parent form is used when one is
		/// passed in or found on the shell.
		/// </summary>
		private static void ShowExceptionInfoDialog(Form parentForm, UIWorkItem uiWorkItem, Exception ex, string exceptionAppendix, OPCode opCode, string traceCategory) {

			if (parentForm == null) {
				parentForm = GetParentForm(uiWorkItem);
			}
			WorkItem workItem = uiWorkItem;
			if (uiWorkItem == null) {
				workItem = RootWorkItem;
			}

			// Without a user session no dialog is shown; the exception goes to the silent report
			// path with a fixed appendix instead of the caller's.
			if (Environment.UserInteractive) {


				if (workItem != null && workItem.Status != WorkItemStatus.Disposed) {

					if (parentForm != null) {
						ExceptionInfoDialog.Show(parentForm, _exceptionFormTitle, ExceptionFormIcon, workItem, exceptionAppendix, ex);
					} else {
						ExceptionInfoDialog.Show(_exceptionFormTitle, ExceptionFormIcon, workItem, exceptionAppendix, ex);
					}
				} else {

					if (parentForm != null) {
						ExceptionInfoDialog.Show(parentForm, _exceptionFormTitle, ExceptionFormIcon, ex);
					} else {
						ExceptionInfoDialog.Show(_exceptionFormTitle, ExceptionFormIcon, ex);
					}
				}
			} else {

				SendSilentToTorderel(ex, "ShowExceptionInfoDialog: Exception bei PELDEREL Stammdatenübernahme eingerichtet als Aufgabenplanung/ohne Oberfläche", opCode, traceCategory);
			}
		}

		private static Form GetParentForm(UIWorkItem workItem) {
			Form form = null;

			if (workItem != null && workItem.Services != null && workItem.Workspaces != null) {
				// Prefers a registered IShellWorkspace service and falls back to the workspace
				// named ShellWorkspace.
				var shellWorkspace = workItem.Services.Get<IShellWorkspace>(false) ?? workItem.Workspaces["ShellWorkspace"] as IShellWorkspace;

				if (shellWorkspace != null) {
					form = shellWorkspace.MainWindow.PlatformObject as Form;
					// A disposed form, or one owned by another thread (InvokeRequired), is
					// rejected, so the dialog is shown without a parent rather than across
					// threads.
					if (form == null || form.IsDisposed || form.InvokeRequired) {
						form = null;
					}
				}
			}

			return form;
		}

		/// <summary>
		/// Searches depth first: it walks the InnerException chain and, for each event-topic
		/// exception on that chain, recurses into every contained exception before moving further
		/// down. It returns the first instance of exceptionType, including subclasses, or null.
		/// </summary>
		private static Exception FindException(Exception exception, Type exceptionType) {

			Guard.ArgumentNotNull(exception, "exception");
			Guard.ArgumentNotNull(exceptionType, "exceptionType");

			for (Exception innerException = exception; innerException != null; innerException = innerException.InnerException) {

				if (exceptionType.IsInstanceOfType(innerException)) {
					return innerException;
				}

				var eventTopicException = innerException as EventTopicException;
				if (eventTopicException != null) {

					foreach (Exception inner in eventTopicException.Exceptions) {
						Exception foundInner = FindException(inner, exceptionType);
						if (foundInner != null) {
							return foundInner;
						}
					}
				}
			}

			return null;
		}

		public static void ShutDown(int exitCode, OPCode opCode, string traceCategory) {


			// Exits only when the current process is named MasterDataTransfer, compared
			// case-insensitively; in any other process it records the attempt and returns, leaving
			// the caller to continue.
			if (string.Compare(Process.GetCurrentProcess().ProcessName, @"MasterDataTransfer", StringComparison.OrdinalIgnoreCase) != 0) {
				DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, "Close MasterDataTransfer - ProcessName was not MasterDataTransfer!");
			} else {

				if (!Environment.UserInteractive) {
					// Exit code 0 is logged as information and other codes with the code in the
					// text, and only for runs without a user session.
					if (exitCode == 0) {
						DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, "Close MasterDataTransfer - Information - Aufgabenplanung/ohne Oberfläche", exitCode);
					} else {
						DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, "Close MasterDataTransfer - ExitCode: {0} - Aufgabenplanung/ohne Oberfläche", exitCode);
					}
				}

				try {

					// Ends the whole process, so nothing after this call runs on success; if Exit
					// throws, the failure and exit code are recorded and the method returns
					// normally.
					Environment.Exit(exitCode);

				} catch (Exception anyEx) {
					DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, "Close MasterDataTransfer -  ShutDown was not successfull!", exitCode);
					DmsRecorder.RecordError(Reasons.ExceptionHandler, opCode, traceCategory, anyEx);
				}
			}
		}

		#endregion
	}
}
