/*
 * Decides once per service instance whether the archive access can be used, caching each outcome
 * in a nullable flag so later calls return the stored result. CheckSaperionAccessSuccess relies on
 * CheckSaperionAccessControllerSuccess, which first requires the client-basis component to be
 * installed and only then resolves the access controller. Initialize runs only after both steps
 * succeed. Failures are traced, and when showMessage is set a message key is shown. Exceptions
 * that the helper classes as system exceptions are rethrown after the flag has been set to false.
 */
using System;
using Torderel.PeldeRel.Data;
using Torderel.PeldeRel.Data.Saperion;
using PeldeRel.Dokumentekorb.Public;
using Torderel.Framework;
using Torderel.Framework.Messages;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Environment;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	/// <summary>
	/// This service checks whether the Saperion access is usable for work with PELDEREL.
	/// </summary>
	[Service(typeof(CheckSaperionConnection))]
	public sealed class CheckSaperionConnection
	{
		private readonly WorkItem _workItem;

		private IMessageManager _messageManager;
		private ISaperionAccessController _saperionAccessController;
		private IEnvironmentManager _environmentManager;
		/// <summary>
		/// For all three flags, null means "not checked yet", and true or false is the cached
		/// result that every later call returns.
		/// </summary>
		private bool? _checkSapAccessSuccess;
		private bool? _saperionAccessControllerSuccess;
		private bool? _peldeRelClientBasisInstalled;

		private IMessageManager MessageManager
		{
			get
			{
				return _messageManager ?? (_messageManager = _workItem.Services.Get<IMessageManager>(true));
			}
		}

		/// <summary>
		/// Represents an instance of a <see cref="ISaperionAccessController"/> implementation.
		/// </summary>
		private ISaperionAccessController SaperionAccessController
		{
			get
			{
				// Resolved with false, and the check below treats a null result as "controller not
				// available" instead of failing.
				return _saperionAccessController ?? (_saperionAccessController = _workItem.Services.Get<ISaperionAccessController>(false));
			}
		}

		/// <summary>
		/// Represents an instance of a <see cref="IEnvironmentManager"/> implementation.
		/// </summary>
		private IEnvironmentManager EnvironmentManager
		{
			get
			{
				return _environmentManager ?? (_environmentManager = _workItem.Services.Get<IEnvironmentManager>(true));
			}
		}

		public CheckSaperionConnection([ServiceDependency] WorkItem workItem)
		{
			_workItem = workItem;
		}

		public bool CheckSaperionAccessControllerSuccess(bool showMessage = false)
		{
			// A cached failure still shows DKO10003 on every call that passes showMessage, so
			// callers can re-raise the message without re-running the check.
			if (_saperionAccessControllerSuccess.HasValue)
			{
				if (showMessage && _saperionAccessControllerSuccess == false)
				{
					MessageManager.Show(_workItem as UIWorkItem, "DKO10003");
				}
				return _saperionAccessControllerSuccess.Value; // result of last check request
			}

			try
			{
				// The component check comes first, so the controller is not resolved at all when
				// the client basis is missing.
				if (!PeldeRelClientBasisInstalled)
					_saperionAccessControllerSuccess = false;
				else if (SaperionAccessController != null)
					_saperionAccessControllerSuccess = true;
				else _saperionAccessControllerSuccess = false;
			}
			catch (Exception ex)
			{
				_saperionAccessControllerSuccess = false;
				Tracer.Error(Namespace.TraceCategory, ex, "Service Torderel.PeldeRel.Data.Saperion.SaperionAccessController could not get resolved! Check Komponente K0005201 from 'PELDEREL classic Arbeitsstation'!");
				if (DocTrayExceptionHelper.IsSystemException(ex))
					throw;
			}
			finally
			{
				// A finally block also runs when a system exception is rethrown, and the flag is
				// already false at that point, so the message is shown in that case too.
				if (showMessage && _saperionAccessControllerSuccess == false)
				{
					MessageManager.Show(_workItem as UIWorkItem, "DKO10003");
				}
			}

			return _saperionAccessControllerSuccess.Value;
		}

		public bool CheckSaperionAccessSuccess(bool showMessage = false)
		{
			if (_checkSapAccessSuccess.HasValue)
			{
				if (showMessage && _checkSapAccessSuccess == false)
				{
					MessageManager.Show(_workItem as UIWorkItem, "DKO10002");
				}
				return _checkSapAccessSuccess.Value; // result of last check request
			}

			try
			{
				// showMessage is passed through, so a missing controller can show two messages.
				// For example, with showMessage true and the component absent, the inner call
				// shows DKO10003, the flag here becomes false, and the finally below then shows
				// DKO10002.
				if (CheckSaperionAccessControllerSuccess(showMessage))
					_checkSapAccessSuccess = SaperionAccessController.Initialize();
				else
					_checkSapAccessSuccess = false;
			}

			catch (Exception ex)
			{
				_checkSapAccessSuccess = false;
				Tracer.Error(Namespace.TraceCategory, ex);
				if (DocTrayExceptionHelper.IsSystemException(ex))
					throw;
			}
			finally
			{
				if (showMessage && _checkSapAccessSuccess == false)
				{
					MessageManager.Show(_workItem as UIWorkItem, "DKO10002");
				}
			}

			return _checkSapAccessSuccess.Value;
		}

		private bool PeldeRelClientBasisInstalled
		{
			get
			{
				if (!_peldeRelClientBasisInstalled.HasValue)
				{
					// A null component and a component that is not successfully installed both
					// count as "not installed". The result and its trace line are produced only on
					// the first read.
					IComponent component = EnvironmentManager.GetComponent("K0005201");
					_peldeRelClientBasisInstalled = component != null && component.IsSuccessfullyInstalled();
					if (!_peldeRelClientBasisInstalled.Value)
						Tracer.Error(Namespace.TraceCategory, "Komponente K0005201 'PELDEREL classic Client Basis' nicht korrekt installiert! Überprüfe die Installation vom Paket PAK08534 'PELDEREL classic Arbeitsstation'!");
					else
						Tracer.Information(Namespace.TraceCategory, "Komponente K0005201 'PELDEREL classic Client Basis' korrekt installiert.");
				}

				return _peldeRelClientBasisInstalled.Value;
			}
		}
	}
}
