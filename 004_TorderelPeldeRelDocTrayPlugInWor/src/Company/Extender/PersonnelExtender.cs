/*
 * Adds a personnel choice to the company area: the extender is shown only while the filing
 * configuration is "Personalwesen", and it reloads the employee list whenever the selected company
 * changes. It listens to the shared mask presentation, fills a bound list of employee entries from
 * the DMS data access, and keeps the chosen personnel number, clearing it when it no longer
 * matches the list. The number is saved and restored through index data, checked against the
 * configured mandatory fields, and passed on as name and number archive attributes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Extenders;
using Torderel.Framework.Messages;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
	/// <summary>
	/// Steuert die Personaleinstellungen und die Suche im Firmenbereich.
	/// </summary>
	[IndexMaskExtender(typeof(PersonnelExtender), 7)]
	public class PersonnelExtender : ExtenderBase, IHumanResourcesExtender
	{
		#region Fields
		/// <summary>
		/// Enthält <see cref="PersonnelNumber"/>.
		/// </summary>
		private string personnelNumber;
		/// <summary>
		/// Stays null until the first read of Personnel, which creates the list and fills it once.
		/// </summary>
		private BindingList<IDmsBaseField> personnel;
		#endregion

		#region Constructors

		/// <summary>
		/// Initialisiert eine neue Instanz der Erweiterung.
		/// </summary>
		public PersonnelExtender([ServiceDependency] UIWorkItem workItem, [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation) : base(workItem, companyMaskPresentation)
		{
			using (Tracer.TraceMethod(workItem))
			{
				this.Key = "PersonnelExtender";
				// Subscribing in the constructor means visibility and the employee list follow the
				// mask presentation from the first change on.
				this.CompanyMaskPresentation.PropertyChanged += this.CompanyMaskPresentation_PropertyChanged;
			}
		}
		#endregion
		#region Events

		/// <summary>
		/// Applikationslogik bei PropertyChanged der <see cref="CompanyMaskPresentation"/>.
		/// </summary>
		private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "SelectedFilingConfiguration":
					//Die Personaleinstellungen sollen nur bei "Personalwesen" angezeigt werden.
					Visible = CompanyMaskPresentation.SelectedFilingConfiguration == "Personalwesen";
					break;
				case "SelectedCompany":
					// Other property names are ignored, so only a change of company reloads the
					// list.
					RefreshPersonnel();
					break;
			}
		}

		#endregion

		#region IHumanResourceExtender

		/// <summary>
		/// Ruft den Wert für das Feld "Personalnummern" in den Firmenbereichen ab oder legt diesen fest
		/// </summary>
		public string PersonnelNumber
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					return Tracer.TraceMethodReturnValue(this.personnelNumber);
				}
			}
			set
			{
				using (Tracer.TraceMethod(value))
				{
					if (this.personnelNumber != value)
					{
						this.personnelNumber = value;

						// Raised only on an actual change, so writing the same number again sends
						// no notification.
						this.FirePropertyChanged("PersonnelNumber");
					}
				}
			}
		}

		/// <summary>
		/// Ruft die Personnale ab
		/// </summary>
		public BindingList<IDmsBaseField> Personnel
		{
			get
			{
				using (Tracer.TraceMethod())
				{
					if (personnel == null)
					{
						// The field is set before RefreshPersonnel runs. Because RefreshPersonnel
						// reads Personnel itself, that inner read finds a non-null list and does
						// not create and refill it again.
						personnel = new BindingList<IDmsBaseField>();

						//Für erstes Befüllen da sonst im Extender NullReference
						RefreshPersonnel();
					}

					return Tracer.TraceMethodReturnValue(personnel);
				}
			}
		}

		/// <inheritdoc />
		public string Key { get; protected set; }
		/// <inheritdoc />
		public Type SmartPartType => TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.HumanResourcesView");

		/// <summary>
		/// Konfigurationsschlüssel der <see cref="IMaskConfigurationManager"></see>.
		/// </summary>
		public string MaskConfigurationKey { get { return @"607044F6-C03D-40AA-B31D-A008BB1CFFB7"; } set { } }

		/// <summary>
		/// Erstellt im Rahmen eines neuen Ablageprozesses die erweiterungsspezifischen Indexdaten.
		/// </summary>
		public void CreateNewIndexData()
		{
			using (Tracer.TraceMethod())
			{
				// Clearing the number for a new filing raises PersonnelNumber only when a number
				// was set.
				PersonnelNumber = null;
			}
		}

		/// <summary>
		/// Erstellt ein neues Verzeichnis, in dem alle Indexdaten dieser Erweiterung eingetragen werden.
		/// </summary>
		/// <returns>Wörterbuch, in dem die Indexdaten dieser Erweiterung eingetragen werden.</returns>
		public IDictionary<string, string> StoreIndexData()
		{
			using (Tracer.TraceMethod())
			{
				// The value may be null when no employee has been chosen.
				return new Dictionary<string, string>
				{
					{"HumanResourcesView.PersonnelNumber", PersonnelNumber}
				};
			}
		}

		/// <summary>
		/// Bereitet die Wiederherstellung der Indexdaten dieser Erweiterung vor.
		/// </summary>
		public void PrepareRestoreIndexData()
		{
		}

		/// <summary>
		/// Stellt die Indexierung wieder her, indem allen relevanten Feldern dieser Erweiterung Indexdaten zugewiesen werden.
		/// </summary>
		/// <param name="indexData">Wörterbuch, in dem die Indexdaten dieser Erweiterung eingetragen werden.</param>
		public void RestoreIndexData(IDictionary<string, string> indexData)
		{
			using (Tracer.TraceMethod(indexData))
			{
				foreach (var key in indexData.Keys)
				{
					switch (key)
					{
						case "HumanResourcesView.PersonnelNumber":
							// A null or empty stored value is skipped, so the current number is
							// kept and not cleared; keys other than this one are ignored.
							if (!string.IsNullOrEmpty(indexData[key]))
							{
								PersonnelNumber = indexData[key];
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Beendet das Wiederherstellen der Indexdaten dieser Erweiterung.
		/// </summary>
		public void FinishRestoreIndexData()
		{
		}

		#endregion
		#region IIndexMaskExtender

		/// <summary>
		/// Führt die Gültigkeitsprüfung der Personaleinstellungen durch.
		/// </summary>
		public virtual IValidationResultCollection Validate()
		{
			using (Tracer.TraceMethod())
			{
				// Passes this class's ConfirmConfigurationValue, which returns the preferred value
				// unchanged, so the configured mandatory settings apply as they are.
				return Validate("ProgramPart.CompanyHumanResources", MaskConfigurationKey, new ConfirmConfigurationValue(ConfirmConfigurationValue), "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.PersonnelExtender");
			}
		}

		/// <inheritdoc />
		public IDictionary<string, string> GetArchiveData()
		{
			using (Tracer.TraceMethod())
			{
				var dictionary = new Dictionary<string, string>();

				if (PersonnelNumber != null)
				{
					//NR im Workerdropdown "NAME - NR"
					var worker = Personnel.FirstOrDefault(e => e.Number == PersonnelNumber);
					if (worker != null)
					{
						// Both attributes are added only when a matching entry exists; if there is
						// no number or no match, the dictionary is returned empty.
						dictionary.Add("PERSONAL_NAME", worker.Description);
						//Hier muss die Nummer statt der Id eingetragen werden
						dictionary.Add("PERSONAL_NR", PersonnelNumber);
					}
				}
				return dictionary;
			}
		}

		/// <inheritdoc />
		public bool Save(Guid documentGuid)
		{
			return true;
		}

		/// <inheritdoc />
		public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
		{
			return preferredValue;
		}

		/// <inheritdoc />
		public bool CanExtend(object extendee, IExtenderContext extenderContext)
		{
			return true;
		}

		/// <summary>
		/// Interface-Methoden für den NEXT Client ohne Funktion.
		/// </summary>
		public bool IsActive { get { return Visible; } set { } }
		#endregion

		#region Methods
		/// <summary>
		/// Aktualisiert alle Personalnummern
		/// </summary>
		protected void RefreshPersonnel()
		{
			using (Tracer.TraceMethod())
			{
				// Matches the selected company by its Number; when nothing matches, the method
				// returns early, leaving the list and the chosen number unchanged.
				var selectedCompany = this.CompanyMaskPresentation.Companies.FirstOrDefault(c => c.Number == CompanyMaskPresentation.SelectedCompany);
				if (selectedCompany == null)
				{
					return;
				}

				// Employees are read using the company's ID, not the Number used to find the
				// company.
				var workers = DmsDataAccess.ReadWorkerByMandantId(selectedCompany.ID);
				var workerFields = new BindingList<IDmsBaseField>();

				foreach (var worker in workers)
				{
					var workerFieldItem = new DmsBaseField
					{
						Description = worker.Description,
						ID = worker.ID,
						MandantNr = worker.MandantNr,
						Number = worker.Number
					};

					workerFields.Add(workerFieldItem);
				}

				//Workaround für Lookup-Serialisierung
				CompanyLookUpTableManager.RefreshMultiSelectField(Personnel, workerFields);

				//Nicht vorhandene ID entfernen
				if (Personnel.All(r => r.Number != PersonnelNumber) && PersonnelNumber != null)
				{
					PersonnelNumber = null;
				}
			}
		}
		#endregion

		/// <summary>
		/// Eintrag eines Mitarbeiters in der Auswahlliste.
		/// </summary>
		class DmsBaseField : IDmsBaseField
		{
			public string ID { get; set; }

			/// <summary>
			/// Shown as the first drop-down column and the first sort key.
			/// </summary>
			[DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.ByNumberAndDescription)]
			public string Number { get; set; }

			/// <summary>
			/// Shown as the second column and used as the second sort key, after the number.
			/// </summary>
			[DmsListDropDownInfo(Visible = true, Position = 2, Sort = true, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.ByDescriptionAndNumber)]
			public string Description { get; set; }

			public string MandantNr { get; set; }
		}
	}
}
