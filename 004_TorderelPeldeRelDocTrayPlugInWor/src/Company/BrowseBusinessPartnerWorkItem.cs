/*
 * Lets the user pick a business partner through the browsing manager and makes it the selected
 * partner of the company mask. OnRunStarted first loads the data transfer plug-in, then switches
 * off the application idle service and gets the browsing info. It reads the company Guid from that
 * info's custom parameters and queries the compact partner selection for that company by partner
 * type. The first entry goes to AddBrowsedCompanyPartnerToDms, which looks the partner up in the
 * mask by account number. If the partner is not there, it runs the data transfer, reloads the
 * partner and adds it to the mask's dictionary before selecting it. The finally block writes the
 * saved idle service state back on every exit once it has been saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.PeldeRel.AppComponents.Interfaces.Services;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Sdd;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.OfficeComponent;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.RealTimeTracing;
using Torderel.Framework.Environment;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface;
using Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Admin;
using Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Operations.GetBusinessPartnerSelection;
using IBusinessPartnerManager = Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms.IBusinessPartnerManager;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company
{
	/// <summary>
	/// WorkItem zum Abholen der Geschäftspartner Kompaktdaten der TORDEREL unternehmen Arbeitsplatz Daten.
	/// </summary>
	public sealed class BrowseBusinessPartnerWorkItem : UIWorkItem
	{
		#region Attributes

		/// <summary>
		/// These service fields are filled on first access by the properties below; a null result
		/// from Services.Get is not cached, so the next access asks again.
		/// </summary>
		private IMessageManager								_messageManager;
		private IBusinessPartnerManager						_businessPartnerManager;
		private IBusinessPartnerService						_businessPartnerService;
		private IWorkItemManager							_workItemManager;
		private Irw.BusinessComponents.Common.External.Stammdaten.Interface.IBusinessPartnerManager
															_irwBusinessPartnerManager;
		private IPlugInManager								_plugInManager;
		private ISddBrowsingManager							_sddBrowsingManager;
		private IEnvironmentManager							_environmentManager;
		private IApplicationIdleService						_applicationIdleService;
		/// <summary>
		/// Holds the Enabled value saved by DisableApplicationIdleService and written back by
		/// EnableApplicationIdleService; it keeps its default false until Disable has run.
		/// </summary>
		private bool										_cachedApplicationIdleServiceStatus;
		private bool										_applicationIdleServiceDisabled;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="BrowseBusinessPartnerWorkItem"/> class.
		/// </summary>
		/// <param name="companyMaskPresentation">Das Anzeigemodell des Unternehmensfensters</param>
		public BrowseBusinessPartnerWorkItem([Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")]CompanyMaskPresentation	companyMaskPresentation)
		{
			// The injected mask presentation is both the source of the selected company and
			// partner type and the target the chosen partner is written to.
			CompanyMaskPresentation = companyMaskPresentation;
		}

		private CompanyMaskPresentation										CompanyMaskPresentation
		{
			get;
		}

		private IMessageManager												MessageManager
		{
			get { return _messageManager ?? (_messageManager = Services.Get<IMessageManager>()); }
		}

		private IWorkItemManager											WorkItemManager
		{
			get { return _workItemManager ?? (_workItemManager = Services.Get<IWorkItemManager>()); }
		}

		private IBusinessPartnerManager										BusinessPartnerManager
		{
			get { return _businessPartnerManager ?? (_businessPartnerManager = Services.Get<IBusinessPartnerManager>()); }
		}

		private IBusinessPartnerService										BusinessPartnerService
		{
			get { return _businessPartnerService ?? (_businessPartnerService = Services.Get<IBusinessPartnerService>()); }
		}

		private Irw.BusinessComponents.Common.External.Stammdaten.Interface.IBusinessPartnerManager
															IrwBusinessPartnerManager
		{
			get
			{
				return _irwBusinessPartnerManager ?? (_irwBusinessPartnerManager = Services.Get<Irw.BusinessComponents.Common.External.Stammdaten.Interface
																								.IBusinessPartnerManager>());
			}
		}

		private ISddBrowsingManager											SddBrowsingManager
		{
			get
			{
				// Traces each access together with the manager it returns.
				using (var m = Tracer.TraceMethod())
				{
					var sddBrowsingManager = _sddBrowsingManager ?? (_sddBrowsingManager = Services.Get<ISddBrowsingManager>());
					Tracer.SetMethodReturnValue(m, sddBrowsingManager);
					return sddBrowsingManager;
				}
			}
		}

		private IPlugInManager												PlugInManager
		{
			get { return _plugInManager ?? (_plugInManager = Services.Get<IPlugInManager>()); }
		}

		private IEnvironmentManager											EnvironmentManager
		{
			get
			{
				return _environmentManager ?? (_environmentManager = Services.Get<IEnvironmentManager>(true));
			}
		}

		private IApplicationIdleService										ApplicationIdleService
		{
			get
			{
				return _applicationIdleService ?? (_applicationIdleService = Services.Get<IApplicationIdleService>(true));
			}
		}

		/// <summary>
		/// Öffnet den Stammdatenbrowser, übergibt die Auswahl an den Dokumentenkorb und überträgt ggf. die Stammdaten.
		/// </summary>
		protected override void OnRunStarted()
		{ 
			try
			{
				using (Tracer.TraceMethod())
				{
					// If loading fails, the run stops after showing the message, and the finally
					// block still runs.
					if(LoadDataTransferPlugIn() == false)
					{
						MessageManager.Show("DKO10047");
						return;
					}

					using (var rts = new TraceScope(WorkflowModule.CreateNewIndexData, "Select BusinessPartner from Browsing"))
					{
						// Saves the current Enabled value and switches the idle service off for
						// the whole selection; the finally block writes the saved value back.
						DisableApplicationIdleService();

						var selectedbusinessPartnerType = BusinessPartnerTypesParser.Parse(CompanyMaskPresentation.SelectedBusinessPartnerType);
						var browsingInfo = SddBrowsingManager.GetBusinessPartnerBrowsingInfo(
							CompanyMaskPresentation.SelectedCompany, selectedbusinessPartnerType);

						// A null result, no custom parameters, no company entry, or a company
						// value that is not a Guid all end the run without a message, and
						// rts.Done() is then skipped.
						if (browsingInfo == null || !browsingInfo.CustomParameters.Any()
							|| !browsingInfo.CustomParameters.ContainsKey("Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.GeschaeftspartnerBrowsing.Firma")
							|| Guid.TryParse(browsingInfo.CustomParameters["Torderel.Sdd.Ui.ClientInterfaces.Browsing.UseCases.GeschaeftspartnerBrowsing.Firma"].ToString(), out var companyGuid) == false)
						{
							return;
						}

						IEnumerable<IBusinessPartnerContext> kompaktList;

						// Kunde and Lieferant query their own compact types, and every other
						// parsed type falls back to the general partner selection; all three
						// restrict the query to the browsed company and call EnforceMpReady.
						switch (selectedbusinessPartnerType)
						{
							case BusinessPartnerTypes.Kunde:
								kompaktList = IrwBusinessPartnerManager.GetBusinessPartnerSelection<KundeKompakt>()
																		.FromCompany(companyGuid)
																		.EnforceMpReady()
																		.Execute();
								break;
							case BusinessPartnerTypes.Lieferant:
								kompaktList = IrwBusinessPartnerManager.GetBusinessPartnerSelection<LieferantKompakt>()
																		.FromCompany(companyGuid)
																		.EnforceMpReady()
																		.Execute();
								break;
							default:
								kompaktList = IrwBusinessPartnerManager.GetBusinessPartnerSelection<GeschaeftspartnerKompakt>()
																		.FromCompany(companyGuid)
																		.EnforceMpReady()
																		.Execute();
								break;
						}

						// Only the first entry of the selection is used; an empty result is traced
						// as information, and nothing is selected.
						var businessPartner = kompaktList.FirstOrDefault();

						if (businessPartner != null)
						{
							AddBrowsedCompanyPartnerToDms(businessPartner.BusinessPartnerId, companyGuid);
						}
						else
						{
							Tracer.Information(Namespace.TraceCategory, "Es konnte kein Geschäftspartner von TORDEREL Rechnungswesen an den Dokumentenkorb übergeben werden.");
						}

						rts.Done();
					}
				}
			}
			catch (Exception ex)
			{
				Tracer.Error(Namespace.TraceCategory, ex);
				throw;
			}
			finally
			{
				// Runs after early returns and exceptions alike, so the idle service gets the
				// cached value back whenever it was switched off.
				EnableApplicationIdleService();
			}
		}

		private void												EnableApplicationIdleService()
		{
			if (ApplicationIdleService == null || !_applicationIdleServiceDisabled) return;
			ApplicationIdleService.Enabled = _cachedApplicationIdleServiceStatus;
			_applicationIdleServiceDisabled = false;
		}

		/// <summary>
		/// Must run before EnableApplicationIdleService so that the cached field holds the state
		/// from before the selection.
		/// </summary>
		private void												DisableApplicationIdleService()
		{
			if (ApplicationIdleService == null) return;
			_cachedApplicationIdleServiceStatus = ApplicationIdleService.Enabled;
			ApplicationIdleService.Enabled = false;
			_applicationIdleServiceDisabled = true;
		}

		/// <summary>
		/// Matches the partner to the mask by account number: a KontonummerFachlich of 10001
		/// becomes "10001" and is compared with each partner's VariantNumber. When no details are
		/// returned, the number is null.
		/// </summary>
		private void												AddBrowsedCompanyPartnerToDms(Guid businessPartnerGuid, Guid companyGuid)
		{
			IBusinessPartnerContext businessPartnerContext = BusinessPartnerService.CreateBusinessPartnerContext(companyGuid,
				0, businessPartnerGuid, null);

			Geschaeftspartner businessPartnerDetails = BusinessPartnerService.GetBusinessPartner(businessPartnerContext);
			string businessPartnerNumber = businessPartnerDetails?.KontonummerFachlich.ToString();

			IBusinessPartner businessPartner = CompanyMaskPresentation.BusinessPartners.OfType<IBusinessPartner>().FirstOrDefault(x => x.VariantNumber == businessPartnerNumber);

			//Geschäftspartner ist noch nicht im AWDMS vorhanden
			if (businessPartner == null)
			{
				//Stammdatenübernahme als WorkItem starten

				if (DoBusinessPartnerDataTransfer(businessPartnerGuid, companyGuid) == false)
				{
					// DoBusinessPartnerDataTransfer has already traced and shown the failure, so
					// the method ends without selecting anything.
					return;
				}

				//neuen Geschäftspartner aus dem AWDMS holen
				businessPartner = BusinessPartnerManager.GetBusinessPartner(CompanyMaskPresentation.SelectedCompany, businessPartnerNumber);

				if (businessPartner != null)
				{
					//neuen Geschäftspartner in der Maske hinzufügen
					AddBusinessPartnerForCompany(CompanyMaskPresentation.SelectedCompany, businessPartner);

					//Neue Liste der Geschäftspartner der Maske übergeben
					CompanyMaskPresentation.RefreshBusinessPartners();
				}
				else
				{
					// The transfer reported Ok, yet the lookup by company and number found
					// nothing; the user gets the same message as for a failed transfer.
					Tracer.Error(Namespace.TraceCategory, "Per Stammdatenübernahme erstellter Geschäftspartner konnte in der DB nicht gefunden werden.");
					MessageManager.Show("DKO10048");
				}
			}

			//Geschäftspartner als ausgewählt setzen
			if (businessPartner != null)
			{
				// Reached both for a partner already in the mask and for a newly imported one; the
				// mask is given the partner's ID, not its number.
				CompanyMaskPresentation.SelectedBusinessPartner = businessPartner.ID;
			}
		}
		/// <summary>
		/// Lädt und aktiviert das PlugIn für die Stammdatenübernahme
		/// </summary>
		/// <returns>true, wenn das PlugIn geladen werden konnte</returns>
		private bool												LoadDataTransferPlugIn()
		{
			try
			{
				// Only PlugInException is turned into false; any other exception leaves this
				// method and is traced and rethrown by OnRunStarted.
				PlugInManager.LoadPlugIn("DMSStammdatenUMarkt.PlugIn");
				PlugInManager.ActivatePlugIns();
				return true;
			}
			catch (Torderel.Framework.PlugInModel.PlugInException ex)
			{
				Tracer.ErrorException(Namespace.TraceCategory, ex);
				return false;
			}
		}

		private bool												DoBusinessPartnerDataTransfer(Guid businessPartnerGuid, Guid companyGuid)
		{
			// The transfer covers exactly one partner. The options hold the partner and company
			// Guids from the browser and the mask's selected company as a number, so "12" gives
			// MandantNr 12; a non-numeric value makes Convert.ToInt32 throw.
			var dataTransferWorkItem = WorkItemManager.GetWorkItem<DMSStammdatenUMarkt.Interface.IDataTransferWorkItem>(this);
			var options = new DMSStammdatenUMarkt.Interface.DataTransferOptions
			{
				GeschaeftspartnerEnabled = true,
				GeschaeftspartnerGuid = businessPartnerGuid,
				MandantNr = Convert.ToInt32(CompanyMaskPresentation.SelectedCompany),
				MandantGuid = companyGuid
			};

			var result = dataTransferWorkItem.RunDataTransfer(options);
			// Any result code other than Ok is traced and reported to the user, and the caller
			// then stops.
			if (result.ResultCode == DMSStammdatenUMarkt.Interface.ResultCode.Ok)
			{
				return true;
			}

			Tracer.Error(Namespace.TraceCategory, result.ResultCode);
			MessageManager.Show("DKO10048");
			return false;
		}
		
		private void												AddBusinessPartnerForCompany(string companyNumber, IBusinessPartner businessPartner)
		{
			using (var rts = new TraceScope(WorkflowModule.CreateNewIndexData, "AddBusinessPartnerForCompany"))
			{
				// A company without an entry in the dictionary is skipped without adding the
				// partner, and rts.Done() is not called.
				if (!CompanyMaskPresentation.BusinessPartnerDictionary.ContainsKey(companyNumber))
					return;

				// Partners are grouped per company and then by Satzart, so the new partner joins
				// the list for its own Satzart before RefreshBusinessPartners is called.
				CompanyMaskPresentation.BusinessPartnerDictionary[companyNumber][businessPartner.Satzart].Add(businessPartner);
				
				rts.Done();
			}
		}
	}
}
