/*
 * Logs the user in to the archive in the asynchronous run hook and shows a result message once the
 * run completes. LogIn only stores a message key, and OnRunCompletedAsync shows it. The key is set
 * only when no access controller can be resolved. A failed login is marked on the controller
 * through the extension helper without a message, and a successful one is marked as succeeded.
 * Nothing is done if the user is already logged in.
 */
using System;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Messages;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	/*
	 * The login can take quite a long time (proxy timeouts...).
	 * Therefore the login process will be executed asynchronously.
	 */

	public sealed class LogInAsyncWorkItem : UIWorkItem
	{

		private ISaperionAccessController _saperionAccessController;
		private IMessageManager _messageManager;

		private IBenchmarkTraceService _benchmarkTraceService;

		/// <summary>
		/// An empty or whitespace key means no message is shown after the run.
		/// </summary>
		private string LastResultMessageKey { get; set; } = string.Empty;

		public LogInAsyncWorkItem()
		{
			SupportsAsyncRun = true;
		}

		private ISaperionAccessController SaperionAccessController
		{
			get
			{
				using (var tracer = Tracer.TraceMethod(Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
				{
					// A null result is allowed here and is handled in LogIn.
					var result = _saperionAccessController ?? (_saperionAccessController = Services.Get<ISaperionAccessController>());
					tracer.SetMethodReturnValue(result);
					return result;
				}
			}
		}
		private IMessageManager MessageManager
		{
			get
			{
				using (var tracer = Tracer.TraceMethod(Framework.Diagnostics.Level.Verbose, Namespace.TraceCategory, this))
				{
					var result = _messageManager ?? (_messageManager = Services.Get<IMessageManager>());
					tracer.SetMethodReturnValue(result);
					return result;
				}
			}
		}

		private IBenchmarkTraceService BenchmarkTraceService
		{
			get { return _benchmarkTraceService ?? (_benchmarkTraceService = Services.Get<IBenchmarkTraceService>(true)); }
		}

		protected override void OnRunStartedAsync()
		{
			using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
			{
				base.OnRunStartedAsync();
				LogIn();
			}
		}

		protected override void OnRunCompletedAsync()
		{
			using (Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
			{
				base.OnRunCompletedAsync();

				if (!string.IsNullOrWhiteSpace(LastResultMessageKey))
				{
					MessageManager.Show(this, LastResultMessageKey);
				}
			}
		}

		private void LogIn()
		{
			using (var tracer = Tracer.TraceMethod(Level.Info, Namespace.TraceCategory, this))
			using (BenchmarkTraceService.TraceScope("PlugIn: Saperion LogIn"))
			{
				// Cleared on every run, so a key left from an earlier run is not shown again.
				LastResultMessageKey = string.Empty;

				if (SaperionAccessController == null)
				{
					// This is the same key CheckSaperionConnection shows when the access
					// controller cannot be resolved.
					LastResultMessageKey = "DKO10003";
					tracer.SetMethodReturnValue(false);
					return;
				}

				if (SaperionAccessController != null && !SaperionAccessController.IsUserLogged)
				{
					try
					{
						// Non-system exceptions from UserLogin are traced and swallowed. The
						// outcome is then decided only by IsUserLogged below.
						SaperionAccessController.UserLogin();
					}
					catch (Exception ex)
					{
						Tracer.ErrorException(Namespace.TraceCategory, ex);
						if (DocTrayExceptionHelper.IsSystemException(ex))
							throw;
					}

					// A login that threw or simply did not log the user in ends here. The
					// controller is marked as failed, and the key stays empty, so no message
					// follows.
					if (!SaperionAccessController.IsUserLogged)
					{
						ISaperionAccessControllerExtension.SetLogInFailed(SaperionAccessController);
						tracer.SetMethodReturnValue(false);
						return;
					}

					ISaperionAccessControllerExtension.SetLogInSucceeded(SaperionAccessController);
					Tracer.Information(Namespace.TraceCategory, "Saperion-Anmeldung erfolgreich");
				}
			}
		}
	}
}
