/*
 * Finds, reads and writes the office-integration settings file and looks up per-application office
 * components in it. ReadOiSettings asks GetExistingOiSettingsFileName for a path, which tries the
 * user config folder, then the central config folder, then the program folder. It deserializes the
 * first file that exists, or builds default settings when none is found. WriteOiSettings always
 * writes to the user config folder, creating it if needed. The OiSettings property caches the
 * first read result in TheCentralOiSettings, and GetOfficeComponent uses that cache unless the
 * caller passes settings. Every step runs inside a recorder scope tagged with a BaseServicesModule
 * operation code.
 */
namespace Torderel.PeldeRel.AppComponents.Base.Services
{
	#region Usings

	using System;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Xml;
	using System.Xml.Serialization;
	using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
	using Torderel.PeldeRel.Shared.Interfaces;
	using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

	using OpCodes;


	#endregion


	[DmsService(typeof(IOiSettingsService))]
	public sealed class OiSettingsService : IOiSettingsService
	{
		#region fields

		private const string OiSettingsFileName = "DMSClassicOISettings.xml";

		#endregion fields


		#region properties

		#region Implementation of IOiSettingsService

		/// <summary>
		/// Lazily loads the settings on first access and returns the same instance after that, so
		/// later changes to the file are not seen through this property.
		/// </summary>
		public OiSettings OiSettings
		{
		    get
			{
				if (TheCentralOiSettings == null)
				{
					TheCentralOiSettings = ReadOiSettings();
				}

				return TheCentralOiSettings;
			}
		}


		public OiSettings ReadOiSettings()
		{
			OiSettings oiSettings = null;

			using (IRecorderScope recScope = DmsRecorder.RecordScope(Reasons.Logging, BaseServicesModule.ReadOiSettings, null, null, this))
			{
				string oiSettingsFileName = GetExistingOiSettingsFileName();
				// Checking existence again here keeps GetOiSettingsReader from throwing its
				// argument exceptions when no file was found.
				if (!string.IsNullOrEmpty(oiSettingsFileName) && File.Exists(oiSettingsFileName))
				{
					var xmlTextReader = GetOiSettingsReader(oiSettingsFileName);
					using (xmlTextReader)
					{
						var xmlSerializer = new XmlSerializer(typeof(OiSettings));
						// The "as" cast yields null if the deserialized root is not an OiSettings,
						// and that null falls through to the defaults below; malformed XML makes
						// Deserialize throw instead.
						oiSettings = xmlSerializer.Deserialize(xmlTextReader) as OiSettings;
						recScope.RecordInformation("OI-settings DE-serialized!");
					}
				}

				if (oiSettings == null)
				{
					recScope.RecordInformation("NO OI-settings-file retrieved! -> using DEFAULTS...");
					// Only reached when no file exists or deserialization produced null, so the
					// caller never gets null back.
					oiSettings = CreateDefaultOiSettings();
				}
			}

			return oiSettings;
		}

		public void WriteOiSettings(OiSettings settings)
		{
			if (settings == null) throw new ArgumentNullException("settings", "NO OI-settings given!");

			using (IRecorderScope recScope = DmsRecorder.RecordScope(Reasons.Logging, BaseServicesModule.WriteOiSettings, null, null, this))
			{
				// A null writer means no user config path is configured, and then nothing is
				// written and only a log entry records the failure.
				var xmlTextWriter = GetOiSettingsWriter();
				if (xmlTextWriter != null)
				{
					var xmlSerializer = new XmlSerializer(typeof(OiSettings));
					recScope.RecordInformation("XML-serializer CREATED!");

					// Disposing the writer after serializing closes the file it opened.
					using (xmlTextWriter)
					{
						xmlSerializer.Serialize(xmlTextWriter, settings);
						recScope.RecordInformation("OI-settings serialized to XML!");
					}
				}
				else
				{
					recScope.RecordInformation("ERROR: could NOT CREATED XML-writer!!");
				}
			}
		}

		public OfficeComponent GetOfficeComponent(OiApplication application, OiSettings settings = null)
		{
			OfficeComponent officeComponent = null;

			// This check runs before the recorder scope opens, so the exception leaves no trace
			// entry for this call.
			if (application == OiApplication.None) throw new ArgumentException("NO OI-application specified!", "application");

			using (IRecorderScope recScope = DmsRecorder.RecordScope(Reasons.Logging, BaseServicesModule.GetOfficeComponent, application.ToString(), null, this))
			{
				// Priority-1/2: parameter-setting or central OI-settings
				OiSettings currentSettings = settings ?? OiSettings;
				if (currentSettings != null)
				{
					// SingleOrDefault returns null when no component matches and throws
					// InvalidOperationException when two components name the same application.
					officeComponent = currentSettings.OfficeComponents.Where(component => component.ApplicationName == application).SingleOrDefault();
				}
				else
				{
					recScope.RecordInformation("WARNING: NO settings retrieved!!!");
				}

				// The scope result shows only "OK" or "<null>", not the component itself.
				recScope.SetScopeReturnValue(officeComponent == null ? "<null>" : "OK");
			}

			return officeComponent;
		}

		/// <summary>
		/// Holds the settings cached by the OiSettings getter; WriteOiSettings does not update it,
		/// so the getter keeps returning the instance read first.
		/// </summary>
		private OiSettings TheCentralOiSettings { get; set; }


		XmlTextWriter GetOiSettingsWriter()
		{
			XmlTextWriter oiSettingsWriter = null;

			using (IRecorderScope recScope = DmsRecorder.RecordScope(Reasons.Logging, BaseServicesModule.GetOiSettingsWriter, null, null, this))
			{
				// Get the path of the user-configuration file
				string userConfigPath = GetUserConfigOiSettingsPath();
				if (!string.IsNullOrEmpty(userConfigPath))
				{
					// Verify/create the new directory if it doesn't already exist.
					if (!Directory.Exists(userConfigPath))
					{
						Directory.CreateDirectory(userConfigPath);
						recScope.RecordInformation(string.Format("directory {0} CREATED!", userConfigPath));
					}

					// Combine the directory with a filename
					string oiSettingsFileName = Path.Combine(userConfigPath, OiSettingsFileName);
					recScope.RecordInformation(string.Format("OI-settings-file: {0}", oiSettingsFileName));

					// Create the XML-writer for the settings-file.
					oiSettingsWriter = new XmlTextWriter(oiSettingsFileName, Encoding.Default);
					recScope.RecordInformation("XML-writer CREATED!");

					// Format the XML output.
					oiSettingsWriter.Formatting = Formatting.Indented;
					oiSettingsWriter.Indentation = 4;
				}
				else
				{
					recScope.RecordInformation("NO component-config-path for K0000180!");
				}
			}

			return oiSettingsWriter;
		}


		/// <summary>
		/// Throws on an empty or missing path; otherwise it returns an open reader that the caller
		/// must dispose.
		/// </summary>
		XmlTextReader GetOiSettingsReader(string oiSettingsFile)
		{
			if (string.IsNullOrEmpty(oiSettingsFile)) throw new ArgumentNullException("oiSettingsFile", "NO OI-settings-file given!");
			if (!File.Exists(oiSettingsFile)) throw new ArgumentException(string.Format("OI-settings-file {0} does NOT exist!", oiSettingsFile));

			XmlTextReader xmlTextReader;

			using (IRecorderScope recScope = DmsRecorder.RecordScope(Reasons.Logging, BaseServicesModule.GetOiSettingsReader, oiSettingsFile, null, this))
			{
				var fileStream = new StreamReader(oiSettingsFile);
				xmlTextReader = new XmlTextReader(fileStream);
				// Keeps every whitespace node, so text inside the settings is read exactly as it
				// was written.
				xmlTextReader.WhitespaceHandling = WhitespaceHandling.All;
				// With no resolver, external references in the file are not fetched.
				xmlTextReader.XmlResolver = null;

				recScope.RecordInformation("XML-reader CREATED!");
			}

			return xmlTextReader;
		}


		string GetUserConfigOiSettingsPath()
		{
			return DmsConfigDb.GetComponentUserConfigPath(DmsComponentId.K0000180.ToString());
		}


		/// <summary>
		/// Returns the full path only if the file already exists in the user config folder, and
		/// null otherwise.
		/// </summary>
		string GetUserConfigOiSettingsFile()
		{
			string oiSettingsFile = null;

			string userConfigKcomPath = DmsConfigDb.GetComponentUserConfigPath(DmsComponentId.K0000180.ToString());
			if (!string.IsNullOrEmpty(userConfigKcomPath))
			{
				oiSettingsFile = Path.Combine(userConfigKcomPath, OiSettingsFileName);
				if (!File.Exists(oiSettingsFile))
				{
					oiSettingsFile = null;
				}
			}

			return oiSettingsFile;
		}


		/// <summary>
		/// Same as GetUserConfigOiSettingsFile, but it looks in the component's central config
		/// folder.
		/// </summary>
		string GetConfigOiSettingsFile()
		{
			string oiSettingsFile = null;

			string configKcomPath = DmsConfigDb.GetComponentConfigPath(DmsComponentId.K0000180.ToString());
			if (!string.IsNullOrEmpty(configKcomPath))
			{
				oiSettingsFile = Path.Combine(configKcomPath, OiSettingsFileName);
				if (!File.Exists(oiSettingsFile))
				{
					oiSettingsFile = null;
				}
			}

			return oiSettingsFile;
		}


		string GetExistingOiSettingsFileName()
		{
			string oiSettingsFile;

			using (IRecorderScope recScope = DmsRecorder.RecordScope(Reasons.Logging, BaseServicesModule.GetExistingOiSettingsFileName, null, null, this))
			{
				oiSettingsFile = GetUserConfigOiSettingsFile();
				if (string.IsNullOrEmpty(oiSettingsFile))
				{
					oiSettingsFile = GetConfigOiSettingsFile();
				}

				if (string.IsNullOrEmpty(oiSettingsFile))
				{
					recScope.RecordInformation("falling back to program-path...");
					// Unlike the two lookups above, this path is not checked for empty before
					// being combined.
					string fileName = DmsConfigDb.GetComponentProgPath(DmsComponentId.K0000180.ToString());
					oiSettingsFile = Path.Combine(fileName, OiSettingsFileName);
					recScope.RecordInformation(string.Format("OI-settings-file in program-path: {0}", oiSettingsFile));

					if (!File.Exists(oiSettingsFile))
					{
						recScope.RecordInformation(string.Format("OI-settings-file {0} does NOT exist!", oiSettingsFile));
						oiSettingsFile = null;
					}
				}
				else
				{
					recScope.RecordInformation(string.Format("Used OI-settings-file: {0}", oiSettingsFile));
				}
			}

			return oiSettingsFile;
		}


		/// <summary>
		/// Defaults are simply a newly constructed OiSettings with whatever values its constructor
		/// sets.
		/// </summary>
		OiSettings CreateDefaultOiSettings()
		{
			var oiSettings = new OiSettings();

			return oiSettings;
		}

		#endregion

		#endregion properties
	}
}
