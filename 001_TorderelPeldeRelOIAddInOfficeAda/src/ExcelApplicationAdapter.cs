/*
 * Connects a running Excel application to the document-management entry point OiEntryPoint.
 * Excel's workbook open, before-close and before-save events go to handlers that wrap each
 * workbook in a document adapter, pass the adapter on, then dispose it and release the COM
 * reference. Other members open files (templates through Workbooks.Add, others through
 * Workbooks.Open with a damaged-file retry), translate between Excel file formats and upper-case
 * extensions, and guard archiving and inserting. SubscribeOfficeIntegrationEvents must run before
 * any event reaches the handlers. UnsubscribeOfficeIntegrationEvents clears the native
 * application, after which most members need a new one set through NativeApplication.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Torderel.PeldeRel.AppComponents.Interfaces;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using Excel = Microsoft.Office.Interop.Excel;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
	/// <summary>
	///     provides Excel specific functionality to the PIA
	/// </summary>
	[DmsService(typeof(IOfficeApplicationAdapter), Argument = "Microsoft Excel")]
	public sealed class ExcelApplicationAdapter : ApplicationAdapterBase
	{
		#region private types and constants
		
		/// <summary>
		/// Compared, ignoring case, against the start of the active workbook's Name in
		/// HasTableprefix; the trailing space is part of the match, so "Tabelle von X" matches but
		/// "Tabellevon X" does not.
		/// </summary>
		private const string TablePrefixGerman = "TABELLE VON ";

		/// <summary>
		/// Second prefix for the same HasTableprefix test; a hit on either prefix blocks archiving.
		/// </summary>
		private const string TablePrefixEnglish = "WORKSHEET IN ";

		#endregion

		#region private variables

		/// <summary>
		/// Backing field for ExcelAppEventHelper; Dispose reads this field directly so that
		/// disposing never creates a fresh helper through the lazy getter.
		/// </summary>
		private xlEvents _excelAppEventHelper;

		/// <summary>
		/// Backing field for FileFormatExtensionMapping, built on first read and then reused for
		/// the adapter's lifetime.
		/// </summary>
		private IReadOnlyDictionary<Excel.XlFileFormat, string> _fileFormatExtensionMapping;

		/// <summary>
		/// Backing field for FileExtensionFormatMapping, built on first read and then reused.
		/// </summary>
		private IReadOnlyDictionary<string, Excel.XlFileFormat> _fileExtensionFormatMapping;

		/// <summary>
		/// Backing field for SupportedFileTypes; stays null until the property is first read.
		/// </summary>
		private IReadOnlyDictionary<string, int> _supportedFileTypes;

		#endregion



		#region IOfficeApplicationAdapter Members

		/// <summary>
		///     GET: returns the native Excel.Application object that's wrapped by the ExcelApplicationAdapter.
		///     <br/>
		///     SET: makes the given object the base of the Office integration (see usage below).
		/// </summary>
		/// <value>
		///     GET: instance of a native Excel.Application object.
		///     <br/>
		///     SET: instance of a native office application (Excel.Application), may be null.
		/// </value>
		/// <remarks>
		///     <p>
		///         Client code should not operate on the returned native Excel.Application object directly 
		///         since the object may be disposed by the OfficeAdapterFactory via ReleaseInstances() method at some point in time.
		///         <br/>
		///     </p>
		///     <p>
		///         The setter is marked legacy and it's purpose is to keep the native instance that's referenced
		///         in the client library (e.g. DesktopIntagration) up-to-date with it's counterpart which will resolved
		///         implicitly using the native GUID of the application.
		///         <br/>
		///     </p>
		/// </remarks>
		public override object NativeApplication
		{
			// Returns null after UnsubscribeOfficeIntegrationEvents or Dispose have cleared the
			// wrapped application.
			get { return ExcelApplication; }
			// The as cast turns null and any object that is not an Excel.Application into null, so
			// assigning a foreign object clears the wrapped application instead of throwing.
			set { ExcelApplication = value as Excel.Application; }
		}


		/// <summary>
		///     GET: returns string that identifies the Excel application using this adapter (e.g. "Microsoft Excel").
		/// </summary>
		public override string ApplicationName
		{
			// The null-conditional access yields null rather than throwing when no application is
			// wrapped.
			get { return ExcelApplication?.Name; }
		}


		/// <summary>
		///     GET: returns OiApplication.Excel
		/// </summary>
		/// <see cref="OiApplication"/>
		public override OiApplication Application
		{
			// Constant, whether or not a native application is currently wrapped.
			get { return OiApplication.Excel; }
		}


		/// <summary>
		///     attaches the Excel document events to the Excel application instance.
		///     <br/>
		///     Call this method only within the same callstack where the event object is created.
		///     <br/>
		///     Before calling this operation you MUST initialize an instance of IOfficeEntryPoint, implicitly via
		///     calling <see cref="IOfficeApplicationAdapter.InitOfficeIntegration"/>.
		/// </summary>
		public override void SubscribeOfficeIntegrationEvents()
		{
			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.SubscribeOfficeIntegrationEvents,
				"Excel-AppEvents", null, this))
			{
				// Without a native application nothing is connected and only an error is recorded;
				// the handlers stay detached, so no workbook event reaches OiEntryPoint.
				if (ExcelApplication != null)
				{
					scope.RecordInformation("BEG - SUBSCRIBE Events for Excel");

					// if we're embedded: OUR hosting process already has created an event-helper; if so, use it!
					// otherwise, we'll create our own instance with own event-handler...
					ExcelAppEventHelper.DisableEventsIfEmbedded = true;
					// The first read of ExcelAppEventHelper creates the helper lazily; the
					// embedded flag is set before SetupConnection so the connection is made with
					// that setting already in effect.
					ExcelAppEventHelper.SetupConnection(ExcelApplication);

					// Handlers are added only after the connection exists. C# events keep
					// duplicate handlers, so calling this method twice without unsubscribing would
					// run each handler twice per Excel event.
					ExcelAppEventHelper.ExcelApp_WorkbookOpen += WorkbookOpen;
					ExcelAppEventHelper.ExcelApp_WorkbookBeforeClose += WorkbookBeforeClose;
					ExcelAppEventHelper.ExcelApp_WorkbookBeforeSave += WorkbookBeforeSave;

					scope.RecordInformation("END - SUBSCRIBE Events for Excel");
				}
				else
				{
					// Nothing is thrown here, so a caller learns of the missing application only
					// from the recorded error.
					DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.SubscribeOfficeIntegrationEvents,
						null, "ERROR: ExcelApplication == null!");
				}
			}
		}


		/// <summary>
		///     detaches the Excel application events from the application instance
		///     performs a final release on the native Excel application instance.
		///     <br/>
		///     Call this method only after the event object is no longer needed.
		/// </summary>
		public override void UnsubscribeOfficeIntegrationEvents()
		{
			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.UnsubscribeOfficeIntegrationEvents,
				"Excel-AppEvents", null, this))
			{
				if (ExcelApplication != null)
				{
					// The order of the steps below matters: handlers are removed first so no
					// further event reaches OiEntryPoint after its Disconnect, and the entry point
					// is disconnected before the helper and the application are released.
					scope.RecordInformation("BEG - UNSUBSCRIBE Events for Excel");

					// prepare event unsubscribe
					ExcelAppEventHelper.ExcelApp_WorkbookOpen -= WorkbookOpen;
					ExcelAppEventHelper.ExcelApp_WorkbookBeforeClose -= WorkbookBeforeClose;
					ExcelAppEventHelper.ExcelApp_WorkbookBeforeSave -= WorkbookBeforeSave;

					scope.RecordInformation("END - UNSUBSCRIBE Events for Excel");

					// first disconnect from business layer...
					OiEntryPoint.Disconnect();
					scope.RecordInformation("Disconnect DONE");

					// serious clean-up: event-helper, IOfficeEntryPoint, threads!
					// Release event-helper
					ExcelAppEventHelper.RemoveConnection();
					// RemoveConnection precedes Dispose; setting the property to null afterwards
					// means the next read of ExcelAppEventHelper builds a new helper, so a later
					// subscribe starts from a fresh one.
					ExcelAppEventHelper.Dispose();
					ExcelAppEventHelper = null;

					scope.RecordInformation("Excel event-helper DISPOSED");

					// FinalRelease on native Excel-Application: call within foreign thread!
					// the final release is the actual disconnect (removes us from the pump).
					// --> COM-raised calls into our PIA can't happen any more.
					// kills process "EXCEL" in taskmgr...
					Nar(ExcelApplication, Marshal.FinalReleaseComObject);
					// Here Nar receives Marshal.FinalReleaseComObject as the release function,
					// unlike the other Nar calls in this class. Clearing the property afterwards
					// makes ApplicationName null and makes ToggleEvents throw
					// MemberAccessException until a new application is set.
					ExcelApplication = null;

					scope.RecordInformation("Final Excel-release DONE; to <null>");
				}
				else
				{
					// Handlers are left as they are in this case, and the entry point is not
					// disconnected.
					DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.UnsubscribeOfficeIntegrationEvents,
						null, "native Excel-application is <null>!");
				}
			}
		}


		/// <summary>
		/// Gets the currently active workbook save extension for Excel given by <see cref="Excel.Application.DefaultSaveFormat"/>
		/// </summary>
		/// <returns>Returns the default Excel save extension, e.g. '.XLSX'.</returns>
		public override string GetDefaultSaveExtension()
		{
			// Every path yields an upper-case extension with a leading dot, with ".XLSX" as the
			// fallback.
			var ret = string.Empty;
			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelGetDefaultSaveExtension,
				null, null, this))
			{
				var excelDefaultFileFormat = ExcelApplication.DefaultSaveFormat;
				// Example: DefaultSaveFormat xlOpenXMLWorkbookMacroEnabled maps to ".XLSM", and
				// xlExcel12 maps to ".XLSX". A format missing from the map, such as xlCSV, and a
				// zero value both give ".XLSX".
				if (excelDefaultFileFormat != 0)
				{
					ret = FileFormatExtensionMapping.ContainsKey(excelDefaultFileFormat) ? FileFormatExtensionMapping[excelDefaultFileFormat] : ".XLSX";
				}
				else
				{
					ret = ".XLSX";
				}
				scope.SetScopeReturnValue(ret);
			}

			return ret;
		}


		/// <summary>
		/// Returns the corresponding save format of the Excel instance given a specific extension.
		/// </summary>
		/// <param name="saveAsFullFileName">Given full filename</param>
		/// <returns>The extension's corresponding document format for Excel documents. E.g. xlOpenXMLWorkbook for xlsx.</returns>
		public override object GetSaveFormatFromExtension(string saveAsFullFileName)
		{
			Excel.XlFileFormat ret;
			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.GetSaveFormatFromExtension,
				null, null, this))
			{
				// Path.GetExtension keeps the dot and returns null for a null argument. After
				// ToUpper the key looks like ".XLSM" and matches the map's upper-case keys; a null
				// or empty extension takes the else branch.
				var extension = Path.GetExtension(saveAsFullFileName)?.ToUpper();

				if (!string.IsNullOrEmpty(extension))
				{
					// Example: "plan.xltx" gives ".XLTX" and xlOpenXMLTemplate. "plan.csv" and
					// "plan.xlt" are not keys of FileExtensionFormatMapping, so both fall back to
					// xlOpenXMLWorkbook.
					ret = FileExtensionFormatMapping.ContainsKey(extension) ? (Excel.XlFileFormat)FileExtensionFormatMapping[extension] : Excel.XlFileFormat.xlOpenXMLWorkbook;
				}
				else
				{
					ret = Excel.XlFileFormat.xlOpenXMLWorkbook;
				}

				scope.SetScopeReturnValue(ret);
			}
			return ret;
		}


		/// <summary>
		/// Returns the default macro enabled save extension for Excel files (.xlsm).
		/// </summary>
		/// <returns>".XLSM"</returns>
		public override string GetMacroSaveExtension()
		{
			// Fixed value, independent of the application's settings and of both mapping tables.
			return ".XLSM";
		}


		/// <summary>
		/// Enable or disable Excel Application events. This method must not be used inside <see cref="ApplicationAdapterBase.EventHandlerBody"/>,
		/// it should be only used as a wrapper around <see cref="ApplicationAdapterBase.EventHandlerBody"/>
		/// </summary>
		/// <param name="enableEvents">Boolean flag to enable or disable to Excel Application events.</param>
		public override void ToggleEvents(bool enableEvents)
		{
			// Unlike most members, this throws rather than recording an error when no application
			// is wrapped, for example after UnsubscribeOfficeIntegrationEvents.
			if (ExcelApplication == null)
			{
				throw new MemberAccessException("NO Excel-application-adapter!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelToggleEvents,
				enableEvents.ToString(), null, this))
			{
				// While EnableEvents is false Excel raises no application events, so WorkbookOpen,
				// WorkbookBeforeClose and WorkbookBeforeSave do not run until events are switched
				// back on.
				ExcelApplication.EnableEvents = enableEvents;
				scope.RecordInformation($"EnableEvents {enableEvents} DONE!");
			}
		}


		/// <summary>
		/// Returns a boolean flag indicating whether the application supports the file.
		/// </summary>
		/// <param name="fullFileName">The full name of the file in question.</param>
		/// <returns>true, if the file is supported by the Application, false if not.</returns>
		/// <exception cref="ArgumentNullException">Thrown if the parameter <see cref="fullFileName"/> is null or empty.</exception>
		public override bool IsFileSupported(string fullFileName)
		{
			// This check runs before any scope is opened, so an empty name throws
			// ArgumentNullException too, not ArgumentException.
			if (string.IsNullOrEmpty(fullFileName))
			{
				throw new ArgumentNullException(nameof(fullFileName), "NO full-filename given!");
			}

			bool ret;
			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelIsFileSupported,
				fullFileName, null, this))
			{
				// CheckIsFileSupported comes from the base class and receives this scope; the
				// result text is recorded as the scope's return value, while the plain bool goes
				// back to the caller.
				ret = CheckIsFileSupported(fullFileName, scope);
				scope.SetScopeReturnValue($"Supported in {ApplicationName} = {ret}");
			}
			return ret;
		}


		/// <summary>
		/// Opens the given document in the native Office application.
		/// </summary>
		/// <param name="fullFileName">Filename of the file to be opened.</param>
		/// <exception cref="ArgumentNullException">Thrown if file name is null or empty.</exception>
		/// <exception cref="FileNotFoundException">Thrown if file <paramref name="fullFileName"/> does not exist.</exception>
		/// <exception cref="ArgumentException">Thrown if the file extension is not supported.</exception>
		public override void OpenDocument(string fullFileName)
		{
			// Validation order: a null or empty name, then a missing file, then an unsupported
			// extension via IsFileSupported, which records its own scope. All three throw before
			// Excel is touched.
			if (string.IsNullOrEmpty(fullFileName))
			{
				throw new ArgumentNullException(nameof(fullFileName), "NO fullFileName given!");
			}
			if (!File.Exists(fullFileName))
			{
				throw new FileNotFoundException($"Die angegebene Datei '{fullFileName}' existiert nicht.");
			}
			if (!IsFileSupported(fullFileName))
			{
				throw new ArgumentException($"Der Dateityp '{Path.GetExtension(fullFileName)}' der angegebenen Datei " +
				                            $"'{fullFileName}' wird in der aktuellen Office-Anwendung '{ApplicationName}' " +
				                            "nicht unterstützt.", nameof(fullFileName));
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelOpenDocument,
				fullFileName, null, this))
			{
				// open document according to the respective extension (forms are not supported and not handled at all...

				var workbooks = ExcelApplication.Workbooks;
				// Stays null until Add or Open returns, so the catch block can tell that the first
				// attempt produced no workbook.
				Excel.Workbook docToOpen = null;

				// --> there's the option to create a template AND an already present new doc to open...
				var openDocIsBrandNew = false;

				// Only COMException is caught; any other exception from Add or Open leaves the
				// method after the finally block has passed both references to Nar.
				try
				{
					var extension = Path.GetExtension(fullFileName);
					scope.RecordInformation(extension);

					// IsTemplate is inherited and picks the branch; SupportedFileTypes lists .XLT,
					// .XLTX and .XLTM as Template entries.
					if (IsTemplate(extension))
					{
						scope.RecordInformation($"extension '{extension}' IS template!");

						// use Add for templates
						docToOpen = workbooks.Add(fullFileName);
					}
					else
					{
						// flag brand new doc...
						openDocIsBrandNew = true;
						// openDocIsBrandNew is set only on the non-template path and before Open
						// runs, so the retry in the catch block applies to a failed Open and never
						// to a failed Add.
						scope.RecordInformation($"extension '{extension}' NOT a template!");

						// all other supported types need an open-operation
						// first: just try a regular editable open...
						docToOpen = workbooks.Open(
							fullFileName,
							Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
							Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing,
							Type.Missing, Type.Missing);
					}
				}
				catch (COMException cx)
				{
					// The first failure is always recorded. For templates nothing else happens, so
					// a failed Add ends the method without an exception reaching the caller.
					DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.ExcelOpenDocument,
						null, cx);

					// second: just try a corrupt open (excel is especially crazy when it comes to open files IMHO :-)) ...
					if (docToOpen == null && openDocIsBrandNew)
					{
						// Same positional call as the first attempt: the true is the Editable
						// argument, and the fifteenth argument, CorruptLoad, is now xlExtractData,
						// which asks Excel to recover the data of a damaged file. If this second
						// Open throws, the exception leaves the method after finally runs.
						docToOpen = workbooks.Open(
							fullFileName,
							Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
							Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing,
							Type.Missing, Excel.XlCorruptLoad.xlExtractData);

						scope.RecordInformation("CORRUPT load DONE!");
					}
				}
				finally
				{
					// Both references are handed to Nar even when docToOpen is still null; nothing
					// here closes the opened workbook, so it stays open in Excel.
					Nar(docToOpen);
					Nar(workbooks);
				}
			}
		}


		/// <summary>
		/// Provides a guard for long running actions which depend on calling back to the Office application due to the
		/// native library's buggy implementation e.g. Excel's opening action <see cref="OpenDocument"/>, which may 
		/// trigger an OLE dialog to open.
		/// </summary>
		/// <remarks>OLE behavior is similar to <see cref="ArchiveDocument"/> called via desktop integration</remarks>
		/// <returns>
		/// IDisposable object: will include code to un-guard the call back.
		/// </returns>
		public override IDisposable GuardLongRunningActions()
		{
			IDisposable ret;
			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelGuardLongRunningActions,
				"COM-message-filter", null, this))
			{
				// Each call builds a new ExcelComMessageFilter. The adapter keeps no reference to
				// it, so ending the guard is left to whoever disposes the returned object.
				ret = new ExcelComMessageFilter();
				scope.RecordInformation("COM-message-filter OK");
			}
			return ret;
		}

		#endregion IOfficeApplicationAdapter Members


		#region protected members of ApplicationAdapterBase

		/// <summary>
		/// Returns a dictionary with supported file types and their respective extensions
		/// </summary>
		protected override IReadOnlyDictionary<string, int> SupportedFileTypes
		{
			get
			{
				// Keys are upper case with a leading dot, the same form GetSaveFormatFromExtension
				// produces; values are BaseDocumentType members cast to int.
				if (_supportedFileTypes == null)
				{
					_supportedFileTypes = new Dictionary<string, int>()
					{
						{".XLS", (int)BaseDocumentType.Spreadsheet},
						{".XLSX", (int)BaseDocumentType.Spreadsheet},
						{".XLSM", (int)BaseDocumentType.Spreadsheet},
						{".XLT", (int)BaseDocumentType.Template},
						{".XLTX", (int)BaseDocumentType.Template},
						{".XLTM", (int)BaseDocumentType.Template},
					};
				}
				return _supportedFileTypes;
			}
		}


		/// <summary>
		/// Instantes a Excel specific document adapter for a given native document.
		/// </summary>
		/// <param name="nativeDocument">Native Excel-Workbook object.</param>
		/// <returns>An <see cref="ExcelDocumentAdapter"/> object.</returns>
		protected override IOfficeDocumentAdapter CreateSpecificDocumentAdapter(object nativeDocument)
		{
			IOfficeDocumentAdapter ret;
			// ExcelApplication.Name is read for the scope argument, so this needs a wrapped
			// application.
			using (DmsRecorder.RecordScope(Reasons.CallingService, AdaptersModule.CreateSpecificDocumentAdapter,
				ExcelApplication.Name, null, this))
			{
				// The object initializer sets ApplicationAdapter before NativeDocument;
				// nativeDocument is stored as given, without checking that it is a Workbook.
				ret = new ExcelDocumentAdapter { ApplicationAdapter = this, NativeDocument = nativeDocument };
			}
			return ret;
		}


		/// <summary>
		/// Gets a document adapter for the currently active document (<see cref="Excel.Application.ActiveWorkbook"/>
		/// property is used to determine the active workbook). This returns a null-reference, 
		/// if no document is currently open.
		/// </summary>
		/// <exception cref="COMException">
		/// Thrown if a COM error would occur when accessing <see cref="Excel.Application.ActiveWorkbook"/>.
		/// </exception>
		/// <returns>An <see cref="IOfficeDocumentAdapter"/>.</returns>
		protected override IOfficeDocumentAdapter GetActiveDocument()
		{
			IOfficeDocumentAdapter ret = null;

			using (var scope = DmsRecorder.RecordScope(Reasons.CallingService, AdaptersModule.GetActiveDocument,
				"Microsoft Excel", null, this))
			{
				// ActiveWorkbook is null when Excel has no workbook open; a COM failure while
				// reading it propagates to the caller.
				Excel.Workbook workbook = ExcelApplication.ActiveWorkbook;
				if (workbook != null)
				{
					// CreateDocumentAdapter is inherited; the workbook reference is handed to it
					// and is not passed to Nar in this method.
					ret = CreateDocumentAdapter(workbook);
					scope.RecordInformation("workbook ok | doc-adapter created!");
				}
				else
				{
					scope.RecordInformation("ERROR: no active workbook (<null>");
				}

				scope.SetScopeReturnValue(ret != null ? "OK" : "<null>");
			}
			return ret;
		}


		/// <summary>
		/// Performs routine check for the Archive operation. Attempts to close potential in-place editing mode.
		/// </summary>
		/// <returns>True, if document can be archived.</returns>
		protected override bool CheckArchivePrerequisites(bool addToDocument)
		{
			// The checks run in order, and each later one runs only while ret is still true: a
			// workbook is open, the active workbook is not in place, it has no table prefix, edit
			// mode has ended, and a text format is confirmed. Example: with one in-place workbook,
			// ret turns false at the IsInplace test and the prefix, edit and format checks are
			// skipped.
			bool ret;

			// Declared outside the try block so finally can release whatever was obtained before
			// an exception.
			Excel.Workbooks workbooks = null;
			Excel.Workbook activeWorkbook = null;

			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelCheckArchivePrerequisites,
				null, null, this))
			{
				try
				{
					// The assignment inside the condition stores Workbooks in the local, so it is
					// released in finally even when the count test or a later step throws.
					if (ExcelApplication == null || (workbooks = ExcelApplication.Workbooks) == null)
					{
						throw new MemberAccessException("Excel-application is <null> or workbooks is <null>!");
					}

					// Zero open workbooks shows a message and ends the chain with false.
					ret = workbooks.Count > 0;
					if (!ret)
					{
						scope.RecordInformation($"WARNING: doc-count {workbooks.Count}");

						ShowInformationMessage("Es ist kein Excel-Dokument zur Ablage vorhanden!", OiTitle);
					}

					if (ret)
					{
						// check: is OLE object...
						activeWorkbook = ExcelApplication.ActiveWorkbook;
						// IsInplace is true while the workbook is edited in place inside another
						// document; such a workbook is refused with its own message.
						if (activeWorkbook != null && activeWorkbook.IsInplace)
						{
							ret = false;
							scope.RecordInformation("WARNING: IsInplace == true");
							ShowInformationMessage("Dieses Dokument ist ein OLE Objekt! OLE Objekte können nicht " +
												   "in PELDEREL classic pro archiviert werden!\n\nUm das Dokument archivieren " +
												   "zu können, speichern Sie es vorher über 'Speichern unter…' außerhalb von " +
												   "PELDEREL classic pro (z. B. auf dem Desktop).\nArchivieren Sie es " +
												   "anschließend erneut in PELDEREL classic pro." +
												   "\n\n(Techn. Details: IsInplace == true)",
								OiTitle);
						}
					}

					// How does Excel handle external objects?
					// MS word's ActiveDoc-DocLocation seems always to be empty...
					// no access to Excel.Area yet... lets see if in-place edit is possible to be checked...
					// here: only STN-relevant - export AddIn won't do anything...
					if (ret && HasTableprefix())
					{
						// HasTableprefix has already shown its message, and it returns true on its
						// own failures, so an error while reading the name also blocks archiving
						// here.
						ret = false;
						scope.RecordInformation("WARNING: STN-IA-Thematik == true");
					}

					// IsEditing detects cell edit mode; the code tries to leave it by sending
					// keystrokes to the active window and then tests again.
					if (ret && IsEditing())
					{
						scope.RecordInformation("Archive - Excel - IsEditing() == TRUE --> Edit-Mode erkannt --> versucht per System zu beenden");

						// SendToActiveWindow records its own non-system exceptions, so this catch
						// sees only what escapes that method; system exceptions are rethrown at
						// both levels.
						try
						{
							// try return of edit-mode and verifing afterwards
							SendToActiveWindow(new[] { "{ENTER}", "{RIGHT}", "{LEFT}" });
						}
						catch (Exception ex)
						{
							if (ex.IsSystemException())
								throw;

							DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.ExcelCheckArchivePrerequisites,
								null, ex);
						}

						// The second IsEditing call decides: if the keystrokes did not end edit
						// mode, archiving is refused, and no message is shown by this method.
						if (IsEditing())
						{
							scope.RecordInformation("Excel still in editing-mode!");
							ret = false;
						}
						else
						{
							scope.RecordInformation("edit-mode successfully terminated!");
						}
					}

					// guard file-format compliance
					if (ret)
					{
						// Runs last, so the yes/no question in GuardFileFormat appears only after
						// every silent check has passed.
						ret = GuardFileFormat(scope);
					}
				}
				catch (Exception ex)
				{
					// System exceptions pass through. Any other failure, including the
					// MemberAccessException thrown above for a missing application, is recorded
					// and turns into false.
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.ExcelCheckArchivePrerequisites,
						null, ex);

					ret = false;
				}
				finally
				{
					// Each COM reference is released only if it was obtained, since an exception
					// can end the try block before either assignment.
					if (workbooks != null)
					{
						Nar(workbooks);
					}
					if (activeWorkbook != null)
					{
						Nar(activeWorkbook);
					}
				}
			}

			return ret;
		}


		/// <summary>
		/// Verifies standard conditions before inserting data.
		/// </summary>
		/// <returns>True, if all conditions apply.</returns>
		protected override bool CheckInsertPrerequisites()
		{
			bool ret;
			Excel.Workbooks workbooks = null;
			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelCheckInsertPrerequisites,
				null, null, this))
			{
				try
				{
					if (ExcelApplication == null || (workbooks = ExcelApplication.Workbooks) == null)
					{
						throw new MemberAccessException("Excel-application is <null> or workbooks is <null>!");
					}

					// Only the open-workbook count matters for inserting. Example: with no
					// workbook open, Count is 0, the user sees a message and the method returns
					// false; one or more workbooks give true.
					ret = workbooks.Count > 0;
					if (!ret)
					{
						scope.RecordInformation($"WARNING: doc-count {workbooks.Count}");

						ShowInformationMessage("Es ist keine Excel-Arbeitsmappe zum Einfügen vorhanden!", OiTitle);
					}
				}
				catch (Exception ex)
				{
					// As in the archive check, a missing application ends up here as a recorded
					// MemberAccessException and a false result.
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.ExcelCheckInsertPrerequisites,
						null, ex);

					ret = false;
				}
				finally
				{
					if (workbooks != null)
					{
						Nar(workbooks);
					}
				}
			}

			return ret;
		}
		#endregion


		#region finalization logic

		/// <summary>
		///     Performs application-specific tasks associated with freeing, releasing or resetting unmanaged resources.
		/// </summary>
		/// <param name="disposing">
		///     Indicates whether the methods is called from <see cref="IDisposable.Dispose"/> in contrast to the finalizer.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Managed members are disposed only on the Dispose path; the wrapped application
			// reference is cleared on both paths.
			if (disposing)
			{
				// Release managed resources
				OiEntryPoint.Dispose();
				OiEntryPoint = null;

				// Uses the field rather than ExcelAppEventHelper, whose getter would create a new
				// helper just to dispose it.
				if (_excelAppEventHelper != null)
				{
					_excelAppEventHelper.Dispose();
					_excelAppEventHelper = null;
				}
			}

			// Both assignments end at the same ExcelApplication property. Unlike
			// UnsubscribeOfficeIntegrationEvents, no final COM release is made here; the reference
			// is only dropped.
			NativeApplication = null;
			ExcelApplication = null;

			// The base class runs its cleanup after this adapter's own references are cleared.
			base.Dispose(disposing);
		}
		#endregion


		#region private methods

		// -- workbooks

		/// <summary>
		/// Converts the this instance to a native <see cref="Excel.Application"/> object.
		/// </summary>
		/// <value>instance of <see cref="Excel.Application"/> or null</value>
		private Excel.Application ExcelApplication { get; set; }


		/// <summary>
		///     get reference to the event registration helper class from excel ourselves
		///     to enable internally eventing within our addin and to subscribe to workbookclose event
		///     <br/>
		///     NOTE: is used from the embedded library with OUR catched instance!
		/// </summary>
		private xlEvents ExcelAppEventHelper
		{
			get
			{
				// The first read after construction, or after the property was set to null, builds
				// a new xlEvents instance.
				if (_excelAppEventHelper == null)
				{
					_excelAppEventHelper = new xlEvents();
				}

				return _excelAppEventHelper;
			}
			set
			{
				_excelAppEventHelper = value;
			}
		}

		/// <summary>
		/// Each read asks Excel for ActiveWorkbook afresh and returns null instead of throwing on a
		/// non-system failure, so every access hands the caller a new COM reference.
		/// </summary>
		private Excel.Workbook MyActiveWorkbook
		{
			get
			{
				Excel.Workbook ret = null;

				// JUST accessing the App-object will create a new instance...
				using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelMyActiveWorkbook,
					null, null, this))
				{
					try
					{
						ret = ExcelApplication.ActiveWorkbook;
						scope.RecordInformation("ActiveWorkbook OK");
					}
					catch (Exception ex)
					{
						if (ex.IsSystemException())
							throw;

						// The failure is recorded twice: once as the exception, then as a text
						// entry carrying its message.
						DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.ExcelMyActiveWorkbook,
							null, ex);

						DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.ExcelMyActiveWorkbook,
							null, $"Zugriff auf ActiveWorkbook schief gegangen (exception: {ex.Message})");
					}
					scope.SetScopeReturnValue(ret != null ? "OK" : "<null>");
				}
				return ret;
			}
		}


		/// <summary>
		/// Object map between <see cref="Excel.XlFileFormat"/> and file extensions.
		/// </summary>
		private IReadOnlyDictionary<Excel.XlFileFormat, string> FileFormatExtensionMapping
		{
			get
			{
				// Two formats share one extension here: xlExcel12 and xlOpenXMLWorkbook both give
				// ".XLSX". .XLT has no format entry, so GetDefaultSaveExtension never returns it.
				if (_fileFormatExtensionMapping == null)
				{
					_fileFormatExtensionMapping = new Dictionary<Excel.XlFileFormat, string>()
					{
						{Excel.XlFileFormat.xlExcel12, ".XLSX"},
						{Excel.XlFileFormat.xlOpenXMLWorkbook, ".XLSX"},
						{Excel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled, ".XLSM"},
						{Excel.XlFileFormat.xlOpenXMLTemplateMacroEnabled, ".XLTM"},
						{Excel.XlFileFormat.xlOpenXMLTemplate, ".XLTX"},
						{Excel.XlFileFormat.xlExcel8, ".XLS"}
					};
				}
				return _fileFormatExtensionMapping;
			}
		}


		/// <summary>
		/// Object map between Excel <see cref="Excel.XlFileFormat"/> and file extensions.
		/// </summary>
		private IReadOnlyDictionary<string, Excel.XlFileFormat> FileExtensionFormatMapping
		{
			get
			{
				// This reverse map lacks xlExcel12 and .XLT, so ".XLSX" always maps back to
				// xlOpenXMLWorkbook, and ".XLT" falls back to the default in
				// GetSaveFormatFromExtension.
				if (_fileExtensionFormatMapping == null)
				{
					_fileExtensionFormatMapping = new Dictionary<string, Excel.XlFileFormat>()
					{
						{".XLSX", Excel.XlFileFormat.xlOpenXMLWorkbook},
						{".XLSM", Excel.XlFileFormat.xlOpenXMLWorkbookMacroEnabled},
						{".XLTM", Excel.XlFileFormat.xlOpenXMLTemplateMacroEnabled},
						{".XLTX", Excel.XlFileFormat.xlOpenXMLTemplate},
						{".XLS", Excel.XlFileFormat.xlExcel8}
					};
				}
				return _fileExtensionFormatMapping;
			}
		}


		/// <summary>
		/// Check, if the workbook is an OLE object which cannot be archived directly to GD. 
		/// </summary>
		private bool HasTableprefix()
		{
			// ret and retEn hold the two prefix tests separately and are combined after both have
			// run.
			bool ret = false;
			bool retEn = false;

			Excel.Workbook activeWorkbook = null;

			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelHasTableprefix,
				null, null, this))
			{
				try
				{
					// The reference obtained here is released through Nar in finally.
					activeWorkbook = MyActiveWorkbook;

					var docName = activeWorkbook.Name;
					var docFullName = activeWorkbook.FullName;

					scope.RecordInformation($"{docName} | {docFullName}");

					scope.RecordInformation("try with German term");
					// Equal lengths of Name and FullName mean FullName carries no folder, so the
					// workbook has no saved location; only then is the prefix compared, and the
					// length test also keeps Substring within range. Example: Name and FullName
					// both "Tabelle von X" gives true, while a saved "C:\Docs\Tabelle von X.xlsx"
					// has a longer FullName and is skipped.
					if (docName.Length == docFullName.Length && docName.Length >= TablePrefixGerman.Length)
					{
						ret = (String.Compare(docName.Substring(0, TablePrefixGerman.Length), TablePrefixGerman, StringComparison.OrdinalIgnoreCase) == 0);

						scope.RecordInformation($"compare leading substring with 'Tabelle von ' - RC: {ret}");
					}

					scope.RecordInformation("try with English term");
					if (docName.Length == docFullName.Length && docName.Length >= TablePrefixEnglish.Length)
					{
						retEn = (String.Compare(docName.Substring(0, TablePrefixEnglish.Length), TablePrefixEnglish, StringComparison.OrdinalIgnoreCase) == 0);

						scope.RecordInformation($"compare leading substring with 'Table of ' - RC: {retEn}");
					}

					// A hit on either prefix shows the message to the user here, so callers only
					// need to read the result.
					ret = ret || retEn;
					if (ret)
					{
						ShowInformationMessage("Dieses Dokument ist ein OLE Objekt! OLE Objekte können nicht " +
													"in PELDEREL classic pro archiviert werden!\n\nUm das Dokument archivieren " +
													"zu können, speichern Sie es vorher über 'Speichern unter…' außerhalb von " +
													"PELDEREL classic pro (z. B. auf dem Desktop).\nArchivieren Sie es " +
													"anschließend erneut in PELDEREL classic pro." +
													"\n\n(Techn. Details: IsInplace == true)",
							OiTitle);
						scope.RecordInformation("HasTableprefix() == true --> OLE-Obj --> no Save direct into DMS!");
					}

					scope.RecordInformation($"HasTableprefix() == false | {docName} | {docFullName}");
				}
				catch (Exception ex)
				{
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.ExcelHasTableprefix,
						null, ex);

					// On a non-system failure the result is true, which makes
					// CheckArchivePrerequisites refuse archiving rather than carry on with an
					// unread name.
					ret = true;
				}
				finally
				{
					if (activeWorkbook != null)
					{
						Nar(activeWorkbook);
					}
				}

				scope.SetScopeReturnValue(ret);
			}
			return ret;
		}


		/// <summary>
		/// Determines whether the application (Excel/Word) is in edit mode
		/// </summary>
		/// NOTE: seems to require call-over-pump -- which is NOT possible using 'DesktopIntegration' for interaction!
		/// (doesn't seem to work since .NET runs on other thread that STA-initialized Excel/Word)
		private bool IsEditing()
		{
			// check whether the AddIn is able to fully access the application;
			// if so, setting the interactive (access blocked) property shouldn't 
			// result in an exception!
			bool ret = false;

			using (var scope = DmsRecorder.RecordScope(Reasons.CallingService, AdaptersModule.ExcelIsEditing,
				null, null, this))
			{
				// When Interactive is already false, nothing is probed and the result stays false.
				if (ExcelApplication.Interactive)
				{
					try
					{
						// Switching Interactive off and back on is the probe: any exception from
						// these assignments is taken as edit mode. On success the original true
						// value is restored and false is returned.
						ExcelApplication.Interactive = false;
						scope.RecordInformation("try: ExcelApp.Interactive = false; --> ok --> return false");

						ExcelApplication.Interactive = true;
					}
					catch
					{
						scope.RecordInformation("WARNING: setting ExcelApplication.Interactive = false threw exception");
						ret = true;
					}
				}
				else
				{
					scope.RecordInformation("NOT ExcelApp.Interactive --> false");
				}

				scope.SetScopeReturnValue(ret);
			}
			return ret;
		}


		/// <summary>
		/// Send key-value string to the application.
		/// </summary>
		/// <param name="keyValue">Multi-string dict of key-values to be send.</param>
		/// NOTE: some application events (excel WorkbookBeforeClose() e.g.) disable key-input while raising the event,
		///		  so doing this call within the event (to cancel the event in case of trouble) doesn't work at all!!!
		///		  In Outlook 11 and Excel 12 "activate key-send in "need-term EventHandlerBody" is fixed
		private void SendToActiveWindow(string[] keyValue)
		{
			using (var scope = DmsRecorder.RecordScope(Reasons.CallingService, AdaptersModule.ExcelSendToActiveWindow,
				null, null, this))
			{
				try
				{
					// Keys go out in array order through SendKeys.SendWait, which waits until each
					// keystroke has been processed before the next is sent.
					// CheckArchivePrerequisites passes ENTER to finish the cell entry, then RIGHT
					// and LEFT, which cancel each other out horizontally.
					foreach (var key in keyValue)
					{
						SendKeys.SendWait(key);
						scope.RecordInformation($"key {key} SENT!");
					}

					scope.RecordInformation("ALL key-strokes SENT!");
				}
				catch (Exception ex)
				{
					// A failure stops the remaining keys. Non-system exceptions are recorded and
					// swallowed, so the caller learns of the failure only through its own
					// IsEditing test.
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.ExcelSendToActiveWindow,
						null, ex);
				}
			}
		}


		// -- common

		/// <summary>
		/// Checks the file format of the given document which may prohibit saving the document in the Excel non-default format.
		/// </summary>
		/// <returns>Boolean flag, true, if it's ok to continue.</returns>
		private bool GuardFileFormat(IRecorderScope scope)
		{
			// Only plain-text and CSV formats trigger the question; any other format, including
			// the binary and Open XML ones, returns true without a prompt.
			var ret = true;

			// for Excel only - most likely: this scenario can happen in Office2007, too. but IMHO only in case of using .CSV or similar...
			var fileFormat = MyActiveWorkbook.FileFormat;
			// Example: if FileFormat is xlCSVWindows, the dialog below is shown and its answer
			// becomes the result.
			scope.RecordInformation($"current file-format = {fileFormat}");

			// for excel only: xlTextMac: must be a %x-macro anomaly...
			if (fileFormat == Excel.XlFileFormat.xlCSV ||
				fileFormat == Excel.XlFileFormat.xlCSVMSDOS ||
				fileFormat == Excel.XlFileFormat.xlCSVWindows ||
				fileFormat == Excel.XlFileFormat.xlCSVMac ||
				fileFormat == Excel.XlFileFormat.xlTextWindows ||
				fileFormat == Excel.XlFileFormat.xlTextMSDOS ||
				fileFormat == Excel.XlFileFormat.xlTextMac ||
				fileFormat == Excel.XlFileFormat.xlTextPrinter ||
				fileFormat == Excel.XlFileFormat.xlCurrentPlatformText)
			{
				var docName = Path.GetFileName(MyActiveWorkbook.FullName);
				scope.RecordInformation($"current file-name {docName}");

				var dlgResult = ShowWarningYesNoMessage(
					$"Das aktuelle Dokument '{docName}' kann Merkmale enthalten, die mit " +
					$"diesem Dateityp ('{fileFormat}') nicht kompatibel sind.\n\n" +
					$"Möchten Sie die Arbeitsmappe in diesem Format dennoch speichern?\n\n" +
					$"- Ja, um das aktuelle Dokument zu speichern/archivieren.\n" +
					$"- Nein, um die aktuellen Merkmale wie z.B. Formeln und Formatierungen beizubehalten. "+
					"Speichern Sie in diesem Fall eine temporäre Kopie im Standard Excel-Format und "+ 
					"archivieren Sie diese erneut in PELDEREL classic.", OiTitle);

				scope.RecordInformation($"dialog-result = {dlgResult}");
				// Only an explicit Yes continues; No or any other dialog result makes the archive
				// check fail.
				ret = dlgResult == OiMessageResult.Yes;

				scope.RecordInformation($"continue = {ret}");
			}

			return ret;
		}
		#endregion // private methods

		#region Excel Event Handler

		/// <summary>
		///     public sub to add Excel Document
		///     a whole lot of logic occures in "Archive" when the file will be saved...
		/// </summary>
		/// <param name="workbook">Excel document instance</param>
		private void WorkbookOpen(Excel._Workbook workbook)
		{
			// This throw happens inside an Excel event handler and before the try block, so the
			// handler's own catch does not record it.
			if (workbook == null)
			{
				throw new ArgumentNullException(nameof(workbook), "workbook is <null> (MUST in event!)");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelWorkbookOpen, $"workbook {workbook.FullName}", null, this))
			{
				IOfficeDocumentAdapter odaWorkbook = null;

				try
				{
					// create document adapter for current (i.e. open) workbook
					odaWorkbook = CreateDocumentAdapter(workbook);

					// OiEntryPoint receives the adapter, not the raw workbook, and the adapter is
					// disposed in finally right after this call returns.
					OiEntryPoint.DocumentOpen(odaWorkbook);
					scope.RecordInformation("DocumentOpen finished");
				}
				catch (Exception ex)
				{
					// Non-system exceptions are recorded and swallowed so Excel's open carries on;
					// only IsSystemException cases leave the event handler.
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.ExcelWorkbookOpen,
						null, ex);

					// don't try to show a message box in case of a COM exception!
					DmsRecorder.Record(Reasons.Diagnostics, AdaptersModule.ExcelWorkbookOpen,
						null, "DocumentOpen - Exception: " + ex.Message);
				}
				finally
				{
					// manually dispose the doc adapter for the active workbook
					odaWorkbook?.Dispose();

					// no longer needed: release COM object
					Nar(workbook);

					// don't do garbage collecting here because it would slow down
					// the removal of a document significantly (each time a doc is closed, gc is invoked; even that
					// wouldn't be guaranteed)
				}
			}
		}


		/// <summary>
		/// Occurs when the workbook is about to be closed.
		/// </summary>
		/// <param name="workbook">Being closed workbook</param>
		/// <param name="cancel">Set to true in order to deny closing of the workbook</param>
		private void WorkbookBeforeClose(Excel._Workbook workbook, ref bool cancel)
		{
			if (workbook == null)
			{
				throw new ArgumentNullException(nameof(workbook), "Excel-workbook is <null>! (MUST in event)");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Diagnostics, AdaptersModule.ExcelWorkbookBeforeClose, $"workbook: {workbook.FullName}", null, this))
			{
				IOfficeDocumentAdapter odaWorkbook = null;

				try
				{
					scope.RecordInformation("passing request to business-layer...");

					// create document adapter for unchanged newly created workbook
					odaWorkbook = CreateDocumentAdapter(workbook);

					// business
					if (OiEntryPoint.DocumentBeforeClose(odaWorkbook, true))
					{
						// cancel is only ever set to true here, never reset, so a true value set
						// earlier by another handler is kept. A true result from
						// DocumentBeforeClose makes Excel keep the workbook open.
						cancel = true;
					}

					scope.RecordInformation("business finished...");
					scope.SetScopeReturnValue(cancel);
				}
				catch (Exception ex)
				{
					// An exception leaves cancel as it was, so a failing business call does not
					// block closing unless cancel was already true.
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.ExcelWorkbookBeforeClose,
						null, ex);

					// don't try to show a message box in case of a COM exception!
					DmsRecorder.Record(Reasons.Diagnostics, AdaptersModule.ExcelWorkbookBeforeClose,
						null, $"DocumentBeforeClose - Exception: {ex.Message}");
				}
				finally
				{
					// manually dispose the doc-wrapper for the inactive workbook
					odaWorkbook?.Dispose();

					// no longer needed: release COM object
					Nar(workbook);

					// don't do garbage collecting here because it would slow down
					// the removal of a document significantly (each time a doc is closed, gc is invoked; even that
					// wouldn't be guaranteed)
				}
			}
		}


		/// <summary>
		/// Occurs after the workbook has been saved.
		/// </summary>
		/// <param name="workbook">Saved workbook.</param>
		/// <param name="saveAsUi">
		/// True, if a save dialog (such as "Save As") is opened by the application before the current event is raised.
		/// </param>
		/// <param name="cancel">Set to true in order to deny saving the workbook. If true it will not truly be disabled, 
		/// since the event is raised after saving the document.</param>
		private void WorkbookBeforeSave(Excel._Workbook workbook, bool saveAsUi, ref bool cancel)
		{
			if (workbook == null)
			{
				throw new ArgumentNullException(nameof(workbook), "Excel-workbook is <null> (MUST in event!)");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.CallingService, AdaptersModule.ExcelWorkbookBeforeSave, $"workbook: {workbook.FullName}"))
			{
				IOfficeDocumentAdapter odaWorkbook = null;

				try
				{
					// create document adapter for saved trimmed workbook
					odaWorkbook = CreateDocumentAdapter(workbook);

					// business
					// check the non-blocking always-negative return-value:
					OiEntryPoint.DocumentBeforeSave(odaWorkbook, NativeSaveAsGuardian.IsInNativeSaveAs, saveAsUi, ref cancel);
					// cancel is passed by reference, so DocumentBeforeSave sets the value Excel
					// receives. NativeSaveAsGuardian.IsInNativeSaveAs is read at call time and
					// passed along with saveAsUi.
					scope.RecordInformation($"business finished {saveAsUi} | {cancel}");
				}
				catch (Exception ex)
				{
					// As in the other handlers, a failure is recorded and cancel keeps whatever
					// value it had when the exception occurred.
					if (ex.IsSystemException())
						throw;

					DmsRecorder.RecordError(Reasons.Diagnostics, AdaptersModule.ExcelWorkbookBeforeSave,
						null, ex);

					// don't try to show a message box in case of a COM exception!
					DmsRecorder.Record(Reasons.Diagnostics, AdaptersModule.ExcelWorkbookBeforeSave,
						null, $"DocumentBeforeSave - Exception: {ex.Message}");
				}
				finally
				{
					// manually dispose the doc-wrapper for the inactive workbook
					odaWorkbook?.Dispose();

					// no longer needed: release COM object
					Nar(workbook);

					// don't do garbage collecting here because it would slow down
					// the removal of a document significantly (each time a doc is closed, gc is invoked; even that
					// wouldn't be guaranteed)
				}
			}
		}
		#endregion
	}
}
