/*
 * Files a batch of serial letters in the document management system through COM objects. Execute
 * logs entry, reports progress and hands the batch to SaveMassletter. SaveMassletter resolves the
 * target area, folder and register from the batch metadata, builds one archive document per letter
 * to be stored, and saves the whole collection in one call. It then walks the returned collection
 * in step with the letters, pointing each stored letter at its archived file and unique id,
 * removes an emptied temporary root directory and signals a separate mass-letter extension. Status
 * text goes out through the RaiseUpdateDdmaProgress event, and every COM object acquired during
 * the save is released in a finally block.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using TORDEREL.DMS.Interop.DVBSTDDDMA001;
using TORDEREL.Framework.Interop.Office.Goal;
using TORDEREL.Framework.Interop.Office.Goal.Base;
using TORDEREL.Framework.Interop.Office.Goal.Business;
using TORDEREL.Framework.Interop.Office.Goal.Common;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using TORDEREL.Framework.Interop.Office.Goal.ComponentInterface;
using Torderel.Framework.Interop.Office.Goal.Infrastructure.ErrorHandling;

namespace Torderel.PeldeRel.AppComponents.Office.Extension
{
	internal sealed partial class DdmaConnector : IExtensionInternal, IDisposable
	{
		/// <summary>
		/// Backing field for Application. Read it through the property so that a stopped
		/// application is reconnected first.
		/// </summary>
		private IApplication6 _application;

		/// <summary>
		/// Raised with a plain status text each time Update is called. With no subscriber the
		/// messages are simply dropped.
		/// </summary>
		public event UpdateDdmaProgress? RaiseUpdateDdmaProgress;

		public DdmaConnector(IApplication6 application)
		{
			Application = application;
		}

		/// <summary>
		/// The getter reconnects lazily. When the held application exists but IsRunning is false,
		/// Connect is called before it is returned, so SignalSavedMassletter gets a connected
		/// instance unless the field is null.
		/// </summary>
		private IApplication6 Application
		{
			get
			{
				if (_application != null && !_application.IsRunning)
				{
					_application.Connect();
				}

				return _application;
			}
			set => _application = value;
		}

		/// <summary>
		/// Drops the reference to the application only. It neither disconnects nor releases it.
		/// </summary>
		public void Dispose()
		{
			Application = null;
			_application = null;
		}

		/// <summary>
		/// additionalInfo is cast with as, so anything that is not an IMassLetter reaches
		/// SaveMassletter as null. The result is SaveMassletter's: 1 for a saved batch, 0 when the
		/// save returned nothing usable. Errors are logged and rethrown unchanged.
		/// </summary>
		public int Execute(int dispId, Object? additionalInfo)
		{
			try
			{
				DmsRecorder.Record(Reasons.Dump, OpCodes.OfficeExtensionModule.Execute, "Entering Execute-Method");

				Update("Starte Verarbeitung Serienbriefe");

				return SaveMassletter(additionalInfo as IMassLetter);
			}
			catch (GoalException exception)
			{
				DmsRecorder.RecordError(OpCodes.OfficeExtensionModule.Execute, exception);
				throw;
			}
			catch (Exception exception)
			{
				DmsRecorder.RecordError(OpCodes.OfficeExtensionModule.Execute, exception);
				throw;
			}
		}

		//Provides a dms-Area if no stored routing information is available.
		private static IDvBereich? CreateDmsBereich()
		{
			// Both Id and FuBId are fixed at 1. SaveMassletter later builds the receiver group
			// from FuBId, so that group is used whenever this fallback is taken.
			var bereich = new DvBereichClass
			{
				Id = 1,
				FuBId = 1
			};

			return bereich;
		}

		/// <summary>
		/// Resolves the area in up to two searches. The first uses the id and name keys in the
		/// batch metadata. If it finds nothing, the second adds a FuB id, taken from the batch
		/// metadata or, failing that, from a receiver group built for the first letter's metadata.
		/// Non-fatal failures, including finding nothing at all, end in the default from
		/// CreateDmsBereich, so the save continues with that area.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		private static IDvBereich? ProvideBereich(IMetaData metadata, IMetaData? documentMetadata)
		{
			IDvBereich? dmsBereich = null;

			try
			{
				DmsRecorder.Record(Reasons.Dump, OpCodes.OfficeExtensionModule.ProvideBereich, "Entering 'ProvideBereich'");

				var searchBereichId = metadata.Check("010610");
				var searchBereichName = metadata.Check("010602");
				// The first search is skipped only when both values come back null. An empty
				// string still triggers it.
				if (searchBereichId != null || searchBereichName != null)
				{
					DmsRecorder.Record(Reasons.Dump, OpCodes.OfficeExtensionModule.ProvideBereich, "Searching for Area with id = {0} and name = {1}", new[] { searchBereichId, searchBereichName });

					dmsBereich = SearchBereich(searchBereichId, searchBereichName, null);
				}

				if (dmsBereich == null)
				{
					DmsRecorder.Record(Reasons.Dump, OpCodes.OfficeExtensionModule.ProvideBereich, "No Area found, searching by ReceiverGroup");

					var searchBereichFuBId = metadata.Check("010620");
					if (string.IsNullOrEmpty(searchBereichFuBId))
					{
						var parameters = new object[] { documentMetadata, ReceiverGroupID.Any };
						using (var receiverGroup = GoalFactory.CreateInstance(typeof(IReceiverGroup).FullName, parameters) as IReceiverGroup)
						{
							if (receiverGroup != null)
							{
								// The group ID is cast to int and formatted with the invariant
								// culture, so a group whose ID has the value 7 becomes "7".
								searchBereichFuBId = ((int) receiverGroup.ID).ToString(CultureInfo.InvariantCulture);
							}
						}
					}

					if (!string.IsNullOrEmpty(searchBereichFuBId))
					{
						DmsRecorder.Record(Reasons.Dump, OpCodes.OfficeExtensionModule.ProvideBereich, "Searching for Area with id = {0} and name = {1}, bereichFubId = {2}", new[] { searchBereichId, searchBereichName, searchBereichFuBId });

						dmsBereich = SearchBereich(searchBereichId, searchBereichName, searchBereichFuBId);
					}
				}

				if (dmsBereich == null)
				{
					DmsRecorder.RecordError(OpCodes.OfficeExtensionModule.ProvideBereich, "No valid receiver-information available");
					// This exception is caught by the handler just below. It is logged a second
					// time and, unless ExceptionHandler.IsFatal classes it as fatal, turned into
					// the default area.
					throw new InvalidProgramException("No valid receiver-information available");
				}

				return dmsBereich;
			}
			catch (Exception exception)
			{
				DmsRecorder.RecordError(OpCodes.OfficeExtensionModule.ProvideBereich, exception);

				// Only fatal exceptions propagate. All others yield the default area so that the
				// batch can still be saved.
				if (ExceptionHandler.IsFatal(exception))
				{
					throw;
				}

				return CreateDmsBereich();
			}
		}


		/// <summary>
		/// Builds one archive document from a letter's metadata. The document starts with
		/// ObjektNummer "-1" and ST_SynchrWA "1". Each present, non-empty metadata value is then
		/// copied into a document field or a DMSFuBParameter field, and absent values leave their
		/// fields at the defaults. A receiver resolved from the group overrides ObjektNummer. Two
		/// helpers then add custom properties, and they may fail without stopping the build. Any
		/// other exception is logged and rethrown, which aborts the whole batch in
		/// ProvideDmsDocuments.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmaintainableCode")]
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private static IDvDMSDokument ProvideDmsDocument(IDvDMS dms, IDocumentInfo documentInfo, IReceiverGroup group)
		{
			try
			{
				DmsRecorder.Record(Reasons.Dump, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Entering Method 'ProvideDmsDocument");

				// The receiver is resolved once up front. It is null when the group cannot supply
				// one, and ObjektNummer then stays "-1".
				var receiver = ProvideReceiver(group, documentInfo.MetaData);

				var document = new DvDMSDokumentClass
				{
					ObjektNummer = "-1",
					ST_SynchrWA = "1"
				};

				var str = documentInfo.MetaData.Check("010998");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "SerienBrief-Id = {0}", new object[] { str });

					document.Serienbrief_ID = str;
				}

				str = documentInfo.MetaData.Check("010315");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "AbsenderId = {0}", new object[] { str });

					// Convert.ToInt32 throws FormatException for a non-numeric value, which aborts
					// this document and with it the batch.
					document.AbsenderId = Convert.ToInt32(str, CultureInfo.InvariantCulture);
				}

				str = documentInfo.MetaData.Check("010997");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "VorlagenId = {0}", new object[] { str });

					document.VorlagenId = str;
				}

				str = documentInfo.MetaData.Check("010995");
				if (!string.IsNullOrEmpty(str))
				{
					// A unique id that is already in use is replaced by an empty string rather
					// than dropped, so the field is always written when the key has a value.
					if (!dms.IsUniqueDocIDUsed(str))
					{
						DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "UniqueDokID = {0}", new object[] { str });

						document.UniqueDokID = str;
					}
					else
					{
						DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "UniqueDokID already in use - setting to  'blank'");

						document.UniqueDokID = string.Empty;
					}
				}

				str = documentInfo.MetaData.Check("010993");
				// Anwendung always receives a value, with "BSO" as the default when the key is
				// missing or empty.
				if (string.IsNullOrEmpty(str))
				{
					str = "BSO";
				}

				document.Anwendung = str;

				// Extension and path are set only when the letter's file exists on disk. For
				// example, "C:\tmp\a.docx" gives Extensions ".docx" and Pfad the full name.
				if (File.Exists(documentInfo.Fullname))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Document Fullname = {0}", new object[] { documentInfo.Fullname });

					document.Extensions = Path.GetExtension(documentInfo.Fullname);
					document.Pfad = documentInfo.Fullname;
				}

				str = documentInfo.MetaData.Check("010996");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "WriteProtection = {0}", new object[] { str });

					document.Attribut = str;
				}

				if (receiver != null)
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "DmsReceiverId = {0}", new object[] { receiver.ID });

					document.ObjektNummer = receiver.ID;
				}

				str = documentInfo.MetaData.Check("010991");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "AN_Name = {0}", new object[] { str });

					document.AN_Name = str;
				}

				str = documentInfo.MetaData.Check("010992");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "AN_Personalnummer = {0}", new object[] { str });

					document.AN_Personalnummer = str;
				}

				str = documentInfo.MetaData.Check("010990");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "AuswertungName = {0}", new object[] { str });

					document.Auswertung_Bez = str;
				}

				str = documentInfo.MetaData.Check("010989");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Auswertung_Nr = {0}", new object[] { str });

					document.Auswertung_Nr = str;
				}

				str = documentInfo.MetaData.Check("999937");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "DokumentAenderungsStatus = {0}", new object[] { str });

					document.DokumentAenderungsStatus = str;
				}

				str = documentInfo.MetaData.Check("010109");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Handakte = {0}", new object[] { str });

					document.Handakte = str;
				}

				var orderYear = documentInfo.MetaData.Check("004001");
				str = documentInfo.MetaData.Check("004002");
				if (!string.IsNullOrEmpty(str))
				{
					// An order value is kept as it is when its first four characters parse as an
					// int and the fifth is a slash, so "1234/56" stays unchanged. Anything else,
					// such as "123", gets the order year and a slash prefixed. int.TryParse also
					// accepts a sign or surrounding spaces in those four characters. Without an
					// order year, the value is stored unchanged.
					if (str.Length <= 4 || str.Substring(4, 1) != "/" || !int.TryParse(str.Substring(0, 4), out _))
					{
						if (!string.IsNullOrEmpty(orderYear))
						{
							str = orderYear + "/" + str;
						}
					}

					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Auftrag = {0}", new object[] { str });

					document.Auftrag = str;
				}

				// The order year goes to DMSFuBParameter whether or not an order number was
				// present.
				if (!string.IsNullOrEmpty(orderYear))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Auftragsjahr = {0}", new object[] { orderYear });

					document.DMSFuBParameter.Auftragsjahr = orderYear;
				}

				str = documentInfo.MetaData.Check("003011");
				// When the key is absent, Jahr falls back to the current year in four digits but
				// AktVJ stays unset. The month block below follows the same pattern with two
				// digits, so March gives "03".
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Veranlagungsjahr = {0}", new object[] { str });

					document.Jahr = str;
					document.DMSFuBParameter.AktVJ = str;
				}
				else
				{
					document.Jahr = DateTime.Now.ToString("yyyy", CultureInfo.InvariantCulture);
				}

				str = documentInfo.MetaData.Check("003951");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Veranlagungsmonat = {0}", new object[] { str });

					document.Monat = str;
					document.DMSFuBParameter.AktVM = str;
				}
				else
				{
					document.Monat = DateTime.Now.ToString("MM", CultureInfo.InvariantCulture);
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Veranlagungsmonat = {0}", new object[] { document.Monat });
				}

				// The template path prefers the letter's TemplateFullname and falls back to the
				// metadata key only when that path is null or empty.
				str = documentInfo.TemplateFullname;
				if (string.IsNullOrEmpty(str))
				{
					str = documentInfo.MetaData.Check("999988");
				}

				if (!string.IsNullOrEmpty(str))
				{
					document.Vorlage = str;
				}

				str = documentInfo.MetaData.Check("010994");
				if (!string.IsNullOrEmpty(str))
				{
					document.Vorlagentyp = str;
				}

				str = documentInfo.MetaData.Check("010103");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Dokumentbeschreibung = {0}", new object[] { str });

					document.Dokumentbeschreibung = str;
				}

				str = documentInfo.MetaData.Check("010105");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Stichworte = {0}", new object[] { str });

					document.Stichworte = str;
				}

				str = documentInfo.MetaData.Check("999991");
				// Postausgang is set only for the exact value "J". Any other value, including a
				// lowercase "j", leaves it unset.
				if (str == "J")
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Postausgang = 1");

					document.Postausgang = "1";
				}

				str = documentInfo.MetaData.Check("004003");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "IDVSAuftragsBezeichnung = {0}", new object[] { str });

					document.DMSFuBParameter.IDVSAuftrBez = str;
				}

				str = documentInfo.MetaData.Check("002202");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Betriebsstätte_Name = {0}", new object[] { str });

					document.DMSFuBParameter.BtriebBez = str;
				}

				str = documentInfo.MetaData.Check("002201");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Betriebsstätte_Nummer = {0}", new object[] { str });

					document.DMSFuBParameter.BtriebNr = str;
				}

				str = documentInfo.MetaData.Check("003952");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Dokumentart_Bezeichnung = {0}", new object[] { str });

					document.DMSFuBParameter.DokumentArt_Bez = str;
				}

				str = documentInfo.MetaData.Check("003953");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Dokumentart_Nummer = {0}", new object[] { str });

					document.DMSFuBParameter.DokumentArt_Nr = str;
				}

				str = documentInfo.MetaData.Check("002952");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Empfängergruppe_Nummer = {0}", new object[] { str });

					document.DMSFuBParameter.EmpfGrNummer = str;

					// When the main receiver exists, its id and name are copied only if the group
					// number in the metadata matches the group's ID. The comparison is numeric
					// when the number parses, so "07" matches 7, and textual otherwise.
					if (receiver != null)
					{
						bool isSameGroup;
						if (int.TryParse(str, out var groupId))
						{
							isSameGroup = groupId == (int) group.ID;
						}
						else
						{
							isSameGroup = str == group.ID.ToString();
						}

						if (isSameGroup)
						{
							document.DMSFuBParameter.EmpfNr = receiver.ID;
							document.DMSFuBParameter.EmpfBez = receiver.Name;
						}
					}
					else
					{
						// Without a main receiver, a second group is created from the metadata's
						// group number and asked for a receiver. The receiver is disposed here,
						// while the group is disposed by the using block.
						using (var subgroup = GoalFactory.CreateInstance(typeof(IReceiverGroup).FullName, str) as IReceiverGroup)
						{
							var subReceiver = ProvideReceiver(subgroup, documentInfo.MetaData);
							if (subReceiver != null)
							{
								document.DMSFuBParameter.EmpfNr = subReceiver.ID;
								document.DMSFuBParameter.EmpfBez = subReceiver.Name;

								subReceiver.Dispose();
							}
						}
					}
				}

				str = documentInfo.MetaData.Check("002957");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Getrennte_Veranlagung = {0}", new object[] { str });

					document.DMSFuBParameter.Getraenlken = str;
				}

				str = documentInfo.MetaData.Check("002104");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Mandanten_Typ = {0}", new object[] { str });

					document.DMSFuBParameter.Mandantentyp = str;
				}

				str = documentInfo.MetaData.Check("003006");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Steuerart_Bezeichnung = {0}", new object[] { str });

					document.DMSFuBParameter.Steuerart_Bezeichnung = str;
				}

				str = documentInfo.MetaData.Check("003950");
				if (!string.IsNullOrEmpty(str))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Steuerart_Nummer = {0}", new object[] { str });

					document.DMSFuBParameter.Steuerart_Kennung = str;
				}

				str = documentInfo.MetaData.Check("002950");
				if (!string.IsNullOrEmpty(str))
				{
					document.DMSFuBParameter.VVOBJBez = str;
				}

				str = documentInfo.MetaData.Check("002951");
				if (!string.IsNullOrEmpty(str))
				{
					document.DMSFuBParameter.VVOBJNr = str;
				}

				// Custom properties are applied after all typed fields. Both helpers swallow
				// non-fatal errors, so a failed property leaves the rest of the document intact.
				SetDokabMassletterProperties(documentInfo, document);

				SetDmsClassicProperties(dms, documentInfo, document);

				DmsRecorder.Record(Reasons.Dump, OpCodes.OfficeExtensionModule.ProvideDmsDocument, "Finished providing metadata");

				return document;
			}
			catch (Exception exception)
			{
				DmsRecorder.RecordError(OpCodes.OfficeExtensionModule.ProvideDmsDocument, exception);
				throw;
			}
		}

		/// <summary>
		/// Registers one document per letter in letter order and skips letters whose StoreToDms
		/// flag is false. SaveMassletter relies on this order when it later pairs the returned
		/// documents with the letters by position. Each document's COM reference is released right
		/// after registration, and any error aborts the batch.
		/// </summary>
		private static void ProvideDmsDocuments(IDvDMS dms, IDvDMSDokumentColl dmsDocuments, IMassLetter massletter, IReceiverGroup group)
		{
			try
			{
				for (var index = 0; index < massletter.DocumentCount; index++)
				{
					if (CheckForDocumentStore(massletter[index]))
					{
						var document = ProvideDmsDocument(dms, massletter[index], group);
						if (document != null && document.ObjektNummer != null)
						{
							Convert.ToInt32(document.ObjektNummer, CultureInfo.InvariantCulture);
						}

						// The document is handed over through an as cast to DvDMSDokument, and the
						// local reference is released afterwards.
						dmsDocuments.RegSB_Dokument(document as DvDMSDokument);

						ReleaseComInstance(document);
					}
				}
			}
			catch (Exception exception)
			{
				DmsRecorder.RecordError(OpCodes.OfficeExtensionModule.ProvideDmsDocuments, exception);
				throw;
			}
		}

		/// <summary>
		/// Returns true unless the StoreToDms key exists and equals "False", ignoring case. A
		/// missing key or any other value, such as "0" or "no", means the letter is stored.
		/// </summary>
		private static bool CheckForDocumentStore(IDocumentInfo documentInfo)
		{
			var result = true;

			if (documentInfo.MetaData.Exists("StoreToDms") && string.Equals(documentInfo.MetaData["StoreToDms"], bool.FalseString, StringComparison.OrdinalIgnoreCase))
			{
				result = false;
			}

			return result;
		}


		/// <summary>
		/// An id key takes precedence over a name key, and with neither the save receives null for
		/// the folder. A non-numeric id makes Convert.ToInt32 throw, and because nothing here
		/// catches it, SaveMassletter fails.
		/// </summary>
		private static IDvOrdner? ProvideOrdner(IMetaData metadata)
		{
			var id = metadata.Check("010611");
			if (!string.IsNullOrEmpty(id))
			{
				var folder = new DvOrdnerClass();
				folder.Id = Convert.ToInt32(id, CultureInfo.InvariantCulture);

				return folder;
			}

			var name = metadata.Check("010600");
			if (!string.IsNullOrEmpty(name))
			{
				var folder = new DvOrdnerClass();
				folder.Name = name;

				return folder;
			}

			return null;
		}

		/// <summary>
		/// Any non-fatal failure of the group's lookup becomes null, so callers treat "no receiver"
		/// and "lookup failed" alike.
		/// </summary>
		private static IReceiver? ProvideReceiver(IReceiverGroup group, IMetaData metadata)
		{
			try
			{
				return group.ProvideReceiver(metadata);
			}
			catch (Exception exception)
			{
				if (ExceptionHandler.IsFatal(exception))
				{
					throw;
				}

				return null;
			}
		}

		/// <summary>
		/// Follows the same precedence as ProvideOrdner: a numeric id first, then a name, otherwise
		/// null. A non-numeric id throws FormatException into SaveMassletter.
		/// </summary>
		private static IDvRegister? ProvideRegister(IMetaData metadata)
		{
			var id = metadata.Check("010612");
			if (!string.IsNullOrEmpty(id))
			{
				var register = new DvRegisterClass();
				register.Id = Convert.ToInt32(id, CultureInfo.InvariantCulture);

				return register;
			}

			var name = metadata.Check("010601");
			if (!string.IsNullOrEmpty(name))
			{
				var register = new DvRegisterClass();
				register.Name = name;

				return register;
			}

			return null;
		}

		/// <summary>
		/// Decrements the runtime-callable wrapper's reference count. The object must not be used
		/// through this reference afterwards.
		/// </summary>
		private static void ReleaseComInstance(object? comInstance)
		{
			if (comInstance != null && Marshal.IsComObject(comInstance))
			{
				Marshal.ReleaseComObject(comInstance);
			}
		}

		/// <summary>
		/// Both parameters are dynamic, so member calls are bound at runtime and a missing member
		/// throws a binder exception. That exception is ignored here unless it is fatal. The
		/// subject properties are set only when the archive reports the feature as supported.
		/// </summary>
		private static void SetDmsClassicProperties(dynamic dms, IDocumentInfo documentInfo, dynamic dmsDocument)
		{
			try
			{
				if (dms.IsFeatureSupported("BETREFFKNIGGE"))
				{
					string value = documentInfo.MetaData.Check("010112");
					if (!string.IsNullOrEmpty(value))
					{
						dmsDocument.SetCustomProperty("BetreffVorlage", value);
					}

					value = documentInfo.MetaData.Check("010111");
					if (!string.IsNullOrEmpty(value))
					{
						dmsDocument.SetCustomProperty("BetreffErgaenzung", value);
					}
				}
			}
			catch (Exception exception)
			{
				if (ExceptionHandler.IsFatal(exception))
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Each custom property is set only when its key has a value. The first failure skips the
		/// remaining properties but leaves the document itself usable.
		/// </summary>
		private static void SetDokabMassletterProperties(IDocumentInfo documentInfo, dynamic dmsDocument)
		{
			try
			{
				string value = documentInfo.MetaData.Check("010Torderel.Dms.Document.Id");
				if (!string.IsNullOrEmpty(value))
				{
					dmsDocument.SetCustomProperty("ReservedID", value);
				}

				value = documentInfo.MetaData.Check("010700");
				if (!string.IsNullOrEmpty(value))
				{
					dmsDocument.SetCustomProperty("AutoActionArchiveActive", value);
				}

				value = documentInfo.MetaData.Check("010701");
				if (!string.IsNullOrEmpty(value))
				{
					dmsDocument.SetCustomProperty("DaysToArchive", value);
				}

				value = documentInfo.MetaData.Check("010702");
				if (!string.IsNullOrEmpty(value))
				{
					dmsDocument.SetCustomProperty("AutoActionArchiveID", value);
				}

				value = documentInfo.MetaData.Check("010703");
				if (!string.IsNullOrEmpty(value))
				{
					dmsDocument.SetCustomProperty("AutoActionDeleteActive", value);
				}

				value = documentInfo.MetaData.Check("010704");
				if (!string.IsNullOrEmpty(value))
				{
					dmsDocument.SetCustomProperty("DaysToDelete", value);
				}
			}
			catch (Exception exception)
			{
				if (ExceptionHandler.IsFatal(exception))
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Runs the save in a fixed order. It resolves the area, folder and register, builds the
		/// collection inside the receiver group's lifetime, and saves everything in one call. It
		/// then reconciles file paths and ids letter by letter, cleans up the temporary root and
		/// signals the other extension. It returns 0 when the returned collection is empty or the
		/// first document has no path, and 1 after a full pass. Errors are logged and rethrown.
		/// </summary>
		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		private int SaveMassletter(IMassLetter? massletter)
		{
			IDvDMS? dms = null;
			IDvDMSDokument? dmsDokument = null;
			IDvBereich? dmsBereich = null;
			IDvOrdner? dmsOrdner = null;
			IDvRegister? dmsRegister = null;
			IDvDMSDokumentColl? newDocumentColl = null;
			IDvDMSDokumentColl? dmsDocumentColl = null;

			try
			{
				DmsRecorder.Record(Reasons.FlowInformation, OpCodes.OfficeExtensionModule.SaveMassletter, "Entering Method 'SaveMassLetter'");

				// The flag passed to SaveDokumentColl is 1 when the batch metadata has no value
				// for the key that ProvideDmsDocument copies into Serienbrief_ID, and 0 when it
				// has one.
				var showFileIdentDialog = 1;
				if (!string.IsNullOrEmpty(massletter.MetaData.Check("010998")))
				{
					showFileIdentDialog = 0;
				}

				Update("Anmeldung an DMS");

				dms = new DvDMSClass();

				// The first letter's metadata feeds the receiver-group fallback in ProvideBereich,
				// so the batch must contain at least one letter at this point.
				dmsBereich = ProvideBereich(massletter.MetaData, massletter[0].MetaData);

				dmsOrdner = ProvideOrdner(massletter.MetaData);

				dmsRegister = ProvideRegister(massletter.MetaData);

				// The receiver group is built from the area's FuBId and lives only while the
				// documents are built. It is disposed before the save.
				using (var group = GoalFactory.CreateInstance(typeof(IReceiverGroup).FullName, dmsBereich.FuBId) as IReceiverGroup)
				{
					newDocumentColl = new DvDMSDokumentCollClass();

					Update("Aufbereitung der Dokumente für Dokumentenmanagement");

					ProvideDmsDocuments(dms, newDocumentColl, massletter, group);

					Update("Aufbereitung der Dokumente für Dokumentenmanagement abgeschlossen");
				}

				Update("Speichern der Dokumente im Dokumentenmanagement...");

				// A single call saves the entire collection. A null result is treated as an error,
				// while an empty collection or an empty path on the first document is reported as
				// a cancel and returns 0 without touching the letters.
				dmsDocumentColl = dms.SaveDokumentColl(newDocumentColl, dmsBereich, dmsOrdner, dmsRegister, null, showFileIdentDialog,
					1) as IDvDMSDokumentColl;
				if (dmsDocumentColl == null)
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.SaveMassletter, "Received empty document-collection from DMS");

					throw new InvalidOperationException("Received empty document-collection from DMS");
				}

				if (dmsDocumentColl.Count == 0)
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.SaveMassletter, "User Canceled - Collection-Count is zero");

					return 0;
				}

				// The returned collection is indexed from 1. collPosition points at the next
				// returned document and advances only for stored letters, which keeps it aligned
				// with what ProvideDmsDocuments registered. For letters A, B and C with B flagged
				// StoreToDms=False, A takes item 1, B takes none and C takes item 2.
				var collPosition = 1;
				dmsDokument = dmsDocumentColl.Item(collPosition);
				if (string.IsNullOrEmpty(dmsDokument.Pfad))
				{
					DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.SaveMassletter, "User Canceled - Document-Path is empty");

					return 0;
				}

				DmsRecorder.Record(Reasons.Infos, OpCodes.OfficeExtensionModule.SaveMassletter, "Starting Document-Loop over {0} Documents", new object[] { massletter.DocumentCount });

				for (var documentIndex = 0; documentIndex < massletter.DocumentCount; documentIndex++)
				{
					if (documentIndex == 0)
					{
						// Only the first returned document's serial letter id is written back to
						// the batch, and only when it is non-empty. SignalSavedMassletter later
						// reads that key.
						if (!string.IsNullOrEmpty(dmsDokument.Serienbrief_ID))
						{
							massletter.MetaData["010998"] = dmsDokument.Serienbrief_ID;
						}
					}
					else
					{
						// The previous document is released before the next one is fetched, so
						// only one returned document is held at a time. The finally block releases
						// the last.
						ReleaseComInstance(dmsDokument);

						dmsDokument = collPosition <= dmsDocumentColl.Count ? dmsDocumentColl.Item(collPosition) : null;
					}

					if (CheckForDocumentStore(massletter[documentIndex]))
					{
						// This guard covers a collection shorter than the number of letters to
						// store. The remaining letters keep their old paths.
						if (collPosition > dmsDocumentColl.Count)
						{
							DmsRecorder.RecordWarning(Reasons.AppInfos, OpCodes.OfficeExtensionModule.SaveMassletter, null, "NO documents to store to DMS! - breaking loop!");

							break;
						}

						collPosition++;

						// When the archive path does not exist yet, Provide is asked for a file
						// first. If that yields nothing, the letter's own file is moved to the
						// archive path. If neither file exists, only a warning is logged and the
						// letter keeps its old path.
						if (!File.Exists(dmsDokument.Pfad))
						{
							var provideFilename = dmsDokument.Provide();
							if (File.Exists(provideFilename))
							{
								var readOnlyFilename = new FileInfo(provideFilename);
								if (readOnlyFilename.IsReadOnly)
								{
									// The read-only flag is cleared so that the file can be
									// written through the letter's new path.
									readOnlyFilename.IsReadOnly = false;
								}

								massletter[documentIndex].Fullname = provideFilename;
							}
							else if (File.Exists(massletter[documentIndex].Fullname))
							{
								var directory = Path.GetDirectoryName(dmsDokument.Pfad);
								if (directory != null && !Directory.Exists(directory))
								{
									// File.Move does not create missing directories, so the target
									// directory is created first.
									Directory.CreateDirectory(directory);
								}

								File.Move(massletter[documentIndex].Fullname, dmsDokument.Pfad);

								massletter[documentIndex].Fullname = dmsDokument.Pfad;
							}
							else
							{
								DmsRecorder.RecordWarning(Reasons.FlowInformation, OpCodes.OfficeExtensionModule.SaveMassletter, null, "Unhandled Use-Case for filepaths/directories");
							}
						}
						else
						{
							massletter[documentIndex].Fullname = dmsDokument.Pfad;
						}

						if (!string.IsNullOrEmpty(dmsDokument.UniqueDokID))
						{
							// Each stored letter receives the unique id the archive returned, but
							// only when that id is non-empty.
							massletter[documentIndex].MetaData["010995"] = dmsDokument.UniqueDokID;
						}
					}
				}

				if (Directory.Exists(massletter.RootDirectory))
				{
					Update("Aufräumen der temporären Daten");

					// Directory.GetFiles lists files only. A root that holds only subdirectories
					// counts as empty, and the non-recursive Delete then throws, which is logged
					// and rethrown even though the documents are already saved.
					var files = Directory.GetFiles(massletter.RootDirectory);
					if (files.Length == 0)
					{
						Directory.Delete(massletter.RootDirectory, false);
						massletter.RootDirectory = null;
					}
				}

				// The signal is sent last, after the serial letter id and all paths have been
				// written back.
				SignalSavedMassletter(massletter);

				return 1;
			}
			catch (Exception exception)
			{
				DmsRecorder.RecordError(OpCodes.OfficeExtensionModule.SaveMassletter, exception);
				throw;
			}
			finally
			{
				// Releases every COM object in reverse order of acquisition, on cancel returns and
				// on errors as well. The receiver group is not listed here because its using block
				// already disposes it.
				if (dmsDokument != null)
				{
					ReleaseComInstance(dmsDokument);
				}

				if (newDocumentColl != null)
				{
					ReleaseComInstance(newDocumentColl);
				}

				if (dmsDocumentColl != null)
				{
					ReleaseComInstance(dmsDocumentColl);
				}

				if (dmsRegister != null)
				{
					ReleaseComInstance(dmsRegister);
				}

				if (dmsOrdner != null)
				{
					ReleaseComInstance(dmsOrdner);
				}

				if (dmsBereich != null)
				{
					ReleaseComInstance(dmsBereich);
				}

				if (dms != null)
				{
					ReleaseComInstance(dms);
				}
			}
		}

		/// <summary>
		/// Loads another extension by name through the reconnecting Application getter and calls
		/// its Execute with 106 and the batch's serial letter id. Non-fatal failures are logged and
		/// swallowed, so a completed save still returns 1.
		/// </summary>
		private void SignalSavedMassletter(IMassLetter massletter)
		{
			try
			{
				var massLetterAddIn = Application.Extensions.Load("TORDEREL.Framework.Interop.Office.Extensions.Massletter");
				if (massLetterAddIn != null)
				{
					massLetterAddIn.Execute(106, new[] { massletter.MetaData["010998"] });
				}
			}
			catch (Exception exception)
			{
				DmsRecorder.RecordError(OpCodes.OfficeExtensionModule.SignalSavedMassletter, exception);

				if (ExceptionHandler.IsFatal(exception))
				{
					throw;
				}
			}
		}

		/// <summary>
		/// The null-conditional invoke makes progress calls harmless when nobody has subscribed.
		/// </summary>
		private void Update(string message)
		{
			RaiseUpdateDdmaProgress?.Invoke(message);
		}
	}
}
