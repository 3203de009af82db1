/*
 * Builds a set of Office document properties from the configured caption templates and the
 * additional-field list, fills each one with the archived document's value, writes them into the
 * Office document, and then uses the same set to build and set the application and document
 * captions. UpdateCaptions drives that path. GuardDmsDocumentPropertiesInOffice runs the prepare,
 * value and pass steps once per OiDocument and caches the result on its UseCaseData, where
 * UpdateApplicationCaption and UpdateDocumentCaption read it. Configuration is read from two INI
 * sections, with the newer one winning, and converted to the needed type. UpdateFields only
 * refreshes the document's property fields, and PassLawyerDocumentPropertiesToOffice renames
 * caller-supplied properties to fixed law-firm Office names before passing them on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using Torderel.PeldeRel.Shared.Saperion.Data;

namespace Torderel.PeldeRel.OI.UseCases.Business.Services
{
  /// <summary>
  /// Passes the DMS-document-properties to Office and updates the captions of the Office-application and -document.
  /// </summary>
  [DmsService (typeof(IOiDocumentPropertiesProvider))]
  public sealed class OiDocumentPropertiesProvider : IOiDocumentPropertiesProvider
  {
    #region private methods

    /// <summary>
    /// Resolved from DmsServiceProvider on first access and kept in _configurationHandler, so every
    /// later configuration read reuses the same handler.
    /// </summary>
    private IDmsConfigurationHandler ConfigurationHandler
    {
      get { return this._configurationHandler
          ?? (this._configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>()); }
    }

    /// <summary>
    /// Resolved lazily in the same way as ConfigurationHandler. ReadConfigurationValue uses it to
    /// turn the configured text into the requested type.
    /// </summary>
    private IDmsTypeConverter TypeConverter
    {
      get { return this._typeConverter
          ?? (this._typeConverter = DmsServiceProvider.GetService<IDmsTypeConverter>()); }
    }

    /// <summary>
    /// Fixed map from upper-case DMS field names to their Office field names, built on first access
    /// and cached in _lawyerOfficeFieldNames. The dictionary uses the default case-sensitive
    /// comparer, so callers must upper-case a name before looking it up, as
    /// FillLawyerDocumentPropertiesWithOfficeFieldNames does.
    /// </summary>
    private IReadOnlyDictionary<String, String> LawyerOfficeFieldNames
    {
      get { return this._lawyerOfficeFieldNames
                   ?? (this._lawyerOfficeFieldNames = new Dictionary<String, String>
                   {
                       { "MANDANT_ID", "PHX2DMS.MANDANT_ID" },
                       { "MANDANT_NR", "PHX2DMS.MANDANT_NR" },
                       { "MANDANT_BEZ", "PHX2DMS.MANDANT_BEZ" },
                       { "AUFTRAG_AJ_NR", "PHX2DMS.AUFTRAG_AJ_NR" },
                       { "AUFTRAG_BEZ", "PHX2DMS.AUFTRAG_BEZ" },
                       { "ERLEDIGUNG_BEZ", "PHX2DMS.ERLEDIGUNG_BEZ" },
                       { "ERSTELL_DATUM", "PHX2DMS.ERSTELL_DATUM" },
                       { "RA_AKTEN_NR", "PHX2DMS.RA_AKTEN_NR" },
                       { "RA_AZ", "PHX2DMS.RA_AZ" },
                       { "RA_REFERAT", "PHX2DMS.RA_REFERAT" },
                       { "RA_RUBRUM", "PHX2DMS.RA_RUBRUM" },
                       { "READONLY_CHECK", "PHX2DMS.READONLY_CHECK" },
                       { "RA_PARTNER", "PHX2DMS.RA_PARTNER" },
                       { "RA_PARTNER_NR", "PHX2DMS.RA_PARTNER_NR" },
                       { "RA_PROJEKT_NR", "PHX2DMS.RA_PROJEKT_NR" },
                       { "RA_REFERAT_NR", "PHX2DMS.RA_REFERAT_NR" },
                       { "RA_REGISTER_NR", "PHX2DMS.RA_REGISTER_NR" },
                       { "RA_SB", "PHX2DMS.RA_SB" },
                       { "RA_SB_NR", "PHX2DMS.RA_SB_NR" },
                       { "ARP_BEREICH_BEZ", "PHX2DMS.ARP_BEREICH_BEZ" },
                       { "ARP_ORDNER_BEZ", "PHX2DMS.ARP_ORDNER_BEZ" },
                       { "ARP_REGISTER_BEZ", "PHX2DMS.ARP_REGISTER_BEZ" },
                       { "ARP_BEREICH_ID", "PHX2DMS.ARP_BEREICH_ID" },
                       { "ARP_ORDNER_ID", "PHX2DMS.ARP_ORDNER_ID" },
                       { "ARP_REGISTER_ID", "PHX2DMS.ARP_REGISTER_ID" },
                       { "BEMERKUNG", "PHX2DMS.BEMERKUNG" },
                       { "BETREFF", "PHX2DMS.BETREFF" },
                       { "TORDEREL_ANWENDUNG", "PHX2DMS.TORDEREL_ANWENDUNG" },
                       { "DOKU_STATUS", "PHX2DMS.DOKU_STATUS" },
                       { "HANDAKTE_CHECK", "PHX2DMS.HANDAKTE_CHECK" },
                       { "VJ", "PHX2DMS.VJ" },
                       { "VM", "PHX2DMS.VM" },
                       { "SYSDOCTYPES", "PHX2DMS.SYSDOCTYPES" },
                       { "UNIQUE_DOK_ID", "PHX2DMS.UNIQUE_DOK_ID" }
                   });
      }
    }

    /// <summary>
    /// Makes sure the DMS properties are written into the Office document once. When
    /// UseCaseData.DmsDocumentPropertiesProvided is false, it prepares the property set, fills in
    /// the values from rootDocument, passes them to Office and caches the set on UseCaseData, which
    /// the caption methods need. When the flag is already true, nothing is read or written.
    /// </summary>
    private void GuardDmsDocumentPropertiesInOffice(OiDocument oiDocument, IDmsDocument rootDocument)
    {
      if (oiDocument == null) { throw new ArgumentNullException("oiDocument", "NO OI-document given!"); }
      if (rootDocument == null) { throw new ArgumentNullException("rootDocument", "NO root-document given!"); }
      if (oiDocument.DocumentAdapter == null) { throw new MemberAccessException("NO document-adapter given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.GuardDmsDocumentPropertiesInOffice,
         String.Format ("doc-props provided for '{0}' = {1}", rootDocument.Subject, oiDocument.UseCaseData.DmsDocumentPropertiesProvided), null, this))
      {
        const string OI_DOC_PROPS_RETRIEVED           = "doc-props of '{0}' are prepared...";
        const string OI_DOC_PROPS_RETRIEVED_RESULT    = "preparation DONE = {0} props.";
        const string OI_DOC_PROPS_VALUES_RETRIEVED    = "VALUES RETRIEVED for doc-props!";
        const string OI_DOC_PROPS_SET                 = "doc-props PASSED to Office";
        const string OI_DOC_PROPS_GUARDED             = "OI-doc-props are SET/PROVIDED!";

        // The flag is set only after every step has succeeded, so an exception in any step leaves
        // it false and the next call starts over. An empty prepared set makes
        // GetValueForDocumentProperties throw, so at least one field must come from a caption
        // template or from the additional-field list.
        if (!oiDocument.UseCaseData.DmsDocumentPropertiesProvided)
        {
          recorder.RecordInformation (String.Format (OI_DOC_PROPS_RETRIEVED, rootDocument.Subject));
          var officeDocumentProperties = this.PrepareOfficeDocumentProperties (oiDocument, rootDocument);
          recorder.RecordInformation (String.Format (OI_DOC_PROPS_RETRIEVED_RESULT, (officeDocumentProperties
            ?.Count.ToString (CultureInfo.CurrentCulture) ?? "<null>")));
          this.GetValueForDocumentProperties (officeDocumentProperties, rootDocument);
          recorder.RecordInformation (OI_DOC_PROPS_VALUES_RETRIEVED);
          this.PassDocumentPropertiesToOffice (officeDocumentProperties, oiDocument.DocumentAdapter);
          recorder.RecordInformation (OI_DOC_PROPS_SET);
          // Storing the set here lets UpdateApplicationCaption and UpdateDocumentCaption build
          // captions without reading the DMS again. Both throw when this set is null.
          oiDocument.UseCaseData.OiDocumentProperties = officeDocumentProperties;
          oiDocument.UseCaseData.DmsDocumentPropertiesProvided = true;
          recorder.RecordInformation (OI_DOC_PROPS_GUARDED);
        }
      }
    }

    /// <summary>
    /// Collects the Office properties named by the application caption template, the document
    /// caption template and the AdditionalFields entry into one dictionary keyed by DMS field name.
    /// Only names are set here; PropertyValue is filled later by GetValueForDocumentProperties. A
    /// field used in several sources appears once, because later steps update the existing entry
    /// instead of adding another.
    /// </summary>
    private IReadOnlyDictionary<String, OiDocumentProperty> PrepareOfficeDocumentProperties(OiDocument oiDocument, IDmsDocument rootDocument)
    {
      const string APP_CAPTION_PROPS_EXTRACTED                  = "app-caption-template = {0}";
      const string APP_CAPTION_PROPS_READY                      = "app-caption processed!";
      const string DOC_CAPTION_PROPS_EXTRACTED                  = "doc-caption-template = {0}";
      const string DOC_CAPTION_PROPS_READY                      = "doc-caption processed!";
      const string ADDITIONAL_PROPS_EXTRACTED                   = "additional-fields = {0}";
      const string ADDITIONAL_PROPS_READY                       = "additional-fields processed!";

      if (oiDocument == null) { throw new ArgumentNullException("oiDocument", "NO OI-document given!"); }
      if (rootDocument == null) { throw new ArgumentNullException("rootDocument", "NO root-document given!"); }
      if (oiDocument.DocumentAdapter == null) { throw new MemberAccessException("NO document-adapter given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.PrepareOfficeDocumentProperties, null, null, this))
      {
        var officeProps = new Dictionary<String, OiDocumentProperty>();

        // Schritt 1: OFFICE-properties für Titelzeile der Anwendung ermitteln.
        var appCaptionTemplate = this.ReadConfigurationValue<String> (IniKeyAppCaption, DefaultAppCaption);
        // The application caption template defaults to an empty string, so this step adds nothing
        // unless the configuration sets one.
        recorder.RecordInformation (String.Format (APP_CAPTION_PROPS_EXTRACTED, appCaptionTemplate));
        this.GetOfficeDocumentPropertiesFromCaptionTemplate (appCaptionTemplate, officeProps);
        recorder.RecordInformation (APP_CAPTION_PROPS_READY);

        // Schritt 2: OFFICE-properties für Titelzeile des Dokuments ermitteln.
        var docCaptionTemplate = this.ReadConfigurationValue<String> (IniKeyDocCaption, DefaultDocCaption);
        // Without configuration, the default template '[DOKU_NR] - [BETREFF]' contributes the
        // fields DOKU_NR and BETREFF.
        recorder.RecordInformation (String.Format (DOC_CAPTION_PROPS_EXTRACTED, docCaptionTemplate));
        this.GetOfficeDocumentPropertiesFromCaptionTemplate (docCaptionTemplate, officeProps);
        recorder.RecordInformation (DOC_CAPTION_PROPS_READY);

        // Schritt 3: OFFICE-properties aus INI-Konfiguration extrahieren.
        var additionalFields = this.ReadConfigurationValue<String> (IniKeyAdditionalFields, String.Empty);
        // AdditionalFields defaults to an empty string, which adds no fields. Names listed there
        // reach Office even when no caption template mentions them.
        recorder.RecordInformation (String.Format (ADDITIONAL_PROPS_EXTRACTED, additionalFields));
        this.GetOfficeDocumentPropertiesFromAdditionalFields (additionalFields, officeProps);
        recorder.RecordInformation (ADDITIONAL_PROPS_READY);

        recorder.SetScopeReturnValue (String.Format ("office-doc-props = {0}", officeProps.Count.ToString (CultureInfo.CurrentCulture)));
        return officeProps;
      }
    }

    /// <summary>
    /// Reads a key first from the old section and then from the new one, both with the same
    /// default, and keeps the last value that differs from the default ignoring case. The new
    /// section therefore overrides the old one, and the default remains when neither is set.
    /// Example: the old section holds 'A' and the new one is unset, giving 'A'; with 'B' in the new
    /// section the result is 'B'.
    /// </summary>
    private TValue ReadConfigurationValue<TValue>(String keyName, String defaultValue)
    {
      const string DOC_PROPS_CONFIG_VALUE_RESULT = "FINAL RESULT = {0} (type = {1})";

      if (string.IsNullOrEmpty (keyName)) { throw new ArgumentNullException("keyName", "NO key-name given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.ReadConfigurationValue,
        String.Format ("key = {0} | default-value = {1}", keyName, defaultValue), null, this))
      {
        const string OI_RETRIEVED_COMPAT_PROP_VALUE = "old compat-value = {0}";
        const string OI_RETRIEVED_PROP_VALUE = "real value = {0}";
        const string OI_RETRIEVED_PROP_VALUE_RESULT = "config-value RETRIEVED = {0}";

        var propValue = defaultValue;

        var previousProp = this.ConfigurationHandler.GetConfigurationValue(IniSectionOld, keyName, defaultValue);
        recorder.RecordInformation (String.Format (OI_RETRIEVED_COMPAT_PROP_VALUE, previousProp));

        var currentProp = this.ConfigurationHandler.GetConfigurationValue (IniSectionNew, keyName, defaultValue);
        recorder.RecordInformation (String.Format (OI_RETRIEVED_PROP_VALUE, currentProp));

        // A value equal to the default, even in a different letter case, counts as not configured.
        // It therefore cannot override a value taken from the other section.
        if (!String.Equals (previousProp, defaultValue, StringComparison.OrdinalIgnoreCase)) { propValue = previousProp; }
        if (!String.Equals (currentProp, defaultValue, StringComparison.OrdinalIgnoreCase)) { propValue = currentProp; }

        recorder.RecordInformation (String.Format (OI_RETRIEVED_PROP_VALUE_RESULT, propValue));

        // The chosen text, including a default, always goes through TypeConverter. This is why
        // Boolean callers pass their default as the text 'false'.
        var typedPropValue = (TValue)TypeConverter.ConvertTo (propValue, typeof(TValue));
        recorder.SetScopeReturnValue (String.Format (DOC_PROPS_CONFIG_VALUE_RESULT, typedPropValue, typeof(TValue).Name));
        return typedPropValue;
      }
    }

    /// <summary>
    /// Adds an entry to officeDocProperties for every bracketed field name in the template. A null
    /// or empty template is only recorded as a warning and leaves the dictionary unchanged.
    /// </summary>
    private void GetOfficeDocumentPropertiesFromCaptionTemplate(String captionTemplate, IDictionary<String, OiDocumentProperty> officeDocProperties)
    {
      const string OI_CAPTION_FIELD_NAMES_COUNT = "{0}";
      const string OI_DOC_PROPS_RES_BUILT = "OI-document-props BUILT!";

      if (officeDocProperties == null) { throw new ArgumentNullException("officeDocProperties", "NO office-doc-props given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.GetOfficeDocumentPropertiesFromCaptionTemplate, captionTemplate, null, this))
      {
        if (!String.IsNullOrEmpty (captionTemplate))
        {
          var fieldNames = this.GetFieldNamesFromCaptionTemplate (captionTemplate);
          recorder.RecordInformation (String.Format (OI_CAPTION_FIELD_NAMES_COUNT, (fieldNames?.Count.ToString (CultureInfo.CurrentCulture) ?? "<null>")));
          // A template without brackets yields an empty list, and
          // BuildOiDocumentPropertyFromFieldList throws on an empty list, so it is only called
          // when names were found.
          if (fieldNames != null && fieldNames.Count > 0)
          {
            this.BuildOiDocumentPropertyFromFieldList (officeDocProperties, fieldNames);
            recorder.RecordInformation (OI_DOC_PROPS_RES_BUILT);
          }
        }
        else
        {
          recorder.RecordInformation ("WARNING: caption-template is <null> or 'empty'!");
        }
      }
    }

    /// <summary>
    /// Adds an entry for every name in a comma-separated list. Example: 'BETREFF, RA_AZ' gives
    /// 'BETREFF' and 'RA_AZ'; 'A,,B' and 'A, ,B' give 'A' and 'B', because empty and blank pieces are
    /// dropped before the rest are trimmed.
    /// </summary>
    private void GetOfficeDocumentPropertiesFromAdditionalFields(String additionalFields, IDictionary<String, OiDocumentProperty> officeDocProperties)
    {
      const string OI_FILL_ADDITIONAL_FIELDS_COUNT = "{0}";
      const string OI_DOC_PROPS_RET_ADDIONAL_FIELDS = "OI-document-props BUILT!";

      if (officeDocProperties == null) { throw new ArgumentNullException("officeDocProperties", "NO office-doc-props given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.GetOfficeDocumentPropertiesFromAdditionalFields, additionalFields, null, this))
      {
        if (!String.IsNullOrEmpty (additionalFields))
        {
          var fieldNames = additionalFields.Split (',')
                                           .Where (fieldName => !String.IsNullOrWhiteSpace (fieldName))
                                           .Select (fieldName => fieldName.Trim())
                                           .ToList();
          recorder.RecordInformation (String.Format (OI_FILL_ADDITIONAL_FIELDS_COUNT, fieldNames.Count.ToString (CultureInfo.CurrentCulture)));
          // A string made only of commas, such as ',,', leaves the list empty.
          // BuildOiDocumentPropertyFromFieldList rejects an empty list, so the call is skipped in
          // that case.
          if (fieldNames.Count > 0)
          {
            this.BuildOiDocumentPropertyFromFieldList (officeDocProperties, fieldNames);
            recorder.RecordInformation (OI_DOC_PROPS_RET_ADDIONAL_FIELDS);
          }
        }
        else
        {
          recorder.RecordInformation ("WARNING: additional-fields is <null> or 'empty'!");
        }
      }
    }

    /// <summary>
    /// For each DMS field name, looks up its Office name in the configuration under a key equal to
    /// the field name, falling back to the prefix 'PELDEREL_' plus the name. With nothing
    /// configured, 'BETREFF' becomes 'PELDEREL_BETREFF'. Each lookup goes through
    /// ReadConfigurationValue, so both INI sections are consulted per field.
    /// </summary>
    private void BuildOiDocumentPropertyFromFieldList(IDictionary<String, OiDocumentProperty> officeDocProperties, IReadOnlyList<String> fieldNames)
    {
      if (officeDocProperties == null) { throw new ArgumentNullException("officeDocProperties", "NO OI-doc-properties given!"); }
      if (fieldNames == null || fieldNames.Count == 0) { throw new ArgumentNullException("fieldNames", "NO field-names given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.BuildOiDocumentPropertyFromFieldList, null, null, this))
      {
        foreach (var fieldName in fieldNames)
        {
          recorder.RecordInformation (String.Format ("current field-name = {0}", fieldName));
          var officeFieldName = this.ReadConfigurationValue<String> (fieldName, String.Format("{0}{1}", DefaultOfficeFieldPrefix, fieldName));
          recorder.RecordInformation (String.Format ("doc-prop = {0} | Office-field = {1}", fieldName, officeFieldName));
          // Keys are matched with the dictionary's own comparer; the dictionary built in this
          // class is case-sensitive, so 'Betreff' and 'BETREFF' become two entries. An existing
          // entry keeps its object, and any PropertyValue already on it, and only receives the new
          // Office name.
          if (!officeDocProperties.ContainsKey (fieldName))
          {
            recorder.RecordInformation ("ADDING new Office-property...");
            officeDocProperties.Add (fieldName, new OiDocumentProperty
            {
              DmsPropertyName = fieldName,
              OfficePropertyName = officeFieldName
            });
          }
          else
          {
            recorder.RecordInformation ("UPDATING the Office-property");
            officeDocProperties[fieldName].OfficePropertyName = officeFieldName;
          }
        }
      }
    }

    /// <summary>
    /// Extracts the names between square brackets from left to right. It repeatedly finds the first
    /// '[' and the first ']' in the remaining text, takes what lies between them and continues
    /// after that ']'. Text outside brackets is skipped. Example: 'Akte [RA_AZ] - [BETREFF]' first
    /// yields 'RA_AZ', continues with ' - [BETREFF]' and then yields 'BETREFF'.
    /// </summary>
    private IReadOnlyList<String> GetFieldNamesFromCaptionTemplate(String captionTemplate)
    {
      const string OI_CAPTION_FIELD_NAMES_RESULT = "resulting field-list = {0} fields";

      IList<String> propertyNames = new List<String>();
      if (string.IsNullOrEmpty (captionTemplate)) { throw new ArgumentNullException("captionTemplate", "NO caption-template given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.GetFieldNamesFromCaptionTemplate, null, null, this))
      {
        var workingBuffer = string.Copy (captionTemplate);
        int propertyNameStart;
        // The loop ends when the remaining text is empty or contains no further '['.
        while (!String.IsNullOrEmpty (workingBuffer)
               && (propertyNameStart = workingBuffer.IndexOf ("[", StringComparison.OrdinalIgnoreCase)) > -1)
        {
          var propertyNameEnd = workingBuffer.IndexOf ("]", StringComparison.OrdinalIgnoreCase);
          // A ']' before the next '[', or a '[' with no ']' after it, makes the template invalid
          // and raises OiUseCaseException with both indexes. For 'A]B[C]' the first ']' is at
          // index 1 and the '[' at index 3, so it throws.
          if (propertyNameEnd == -1 || propertyNameStart > propertyNameEnd)
          {
            recorder.RecordInformation (String.Format ("INCONSISTENT caption-template -> start-index = {0}", propertyNameStart));
            throw new OiUseCaseException (String.Format ("Das aus der INI-Datei gelesene Caption-Template '{0}' ", captionTemplate) +
                "ist inkonsistent. Auf eine öffnende eckige Klammer *muss* immer eine " +
                String.Format ("schließende eckige Klammer folgen.\n\nStartindex: '{0}'.\n", propertyNameStart) +
                String.Format ("Endeindex: '{0}'.", propertyNameEnd));
          }

          recorder.RecordInformation (String.Format ("start = {0} | end = {1}", propertyNameStart, propertyNameEnd));
          // The length is end - start - 1, so neither bracket is included. For '[RA_AZ]', with
          // start 0 and end 6, this takes 5 characters starting at index 1, giving 'RA_AZ'.
          var propertyName = workingBuffer.Substring (propertyNameStart + 1, propertyNameEnd-propertyNameStart-1);
          recorder.RecordInformation (String.Format ("DMS-property-name = {0}", propertyName));
          propertyNames.Add (propertyName);

          // When the ']' is the last character, no text remains, and the buffer is set to null to
          // end the loop.
          if (workingBuffer.Length-1 > propertyNameEnd)
          {
            workingBuffer = workingBuffer.Substring (propertyNameEnd+1);
            recorder.RecordInformation (String.Format ("NEXT iteration working-buffer = {0}", workingBuffer));
          }
          else
          {
            recorder.RecordInformation ("FINISHED iteration over caption-template!");
            workingBuffer = null;
          }
        }

        recorder.SetScopeReturnValue (String.Format (OI_CAPTION_FIELD_NAMES_RESULT, propertyNames.Count.ToString (CultureInfo.CurrentCulture)));
      }
      // Never null: an empty list is returned when the template contains no brackets.
      return (IReadOnlyList<String>)propertyNames;
    }

    /// <summary>
    /// Builds the document caption from the configured document template and the cached property
    /// values, then sets it on the document adapter. It needs the property set cached by
    /// GuardDmsDocumentPropertiesInOffice.
    /// </summary>
    private void UpdateDocumentCaption(OiDocument oiDocument)
    {
      const string OI_DOC_CAPTION_TEMPLATE_READ = "doc-caption-template '{0}' READ!";
      const string OI_DOC_CAPTION_INFLATED = "inflated caption = '{0}'";
      const string OI_DOC_CAPTION_SET = "caption '{0}' SET for DOC";

      if (oiDocument == null) { throw new ArgumentNullException("oiDocument", "NO OI-document given!"); }
      if (oiDocument.UseCaseData.OiDocumentProperties == null) { throw new MemberAccessException("NO OI-doc-properties given!"); }
      if (oiDocument.DocumentAdapter == null) { throw new MemberAccessException("NO document-adapter given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.UpdateDocumentCaption, null, null, this))
      {
        var captionTemplate = this.ReadConfigurationValue<String> (IniKeyDocCaption, DefaultDocCaption);
        recorder.RecordInformation (String.Format (OI_DOC_CAPTION_TEMPLATE_READ, captionTemplate));
        var docCaption = this.ReplaceCaptionTemplateWithFieldValues (captionTemplate, oiDocument.UseCaseData.OiDocumentProperties);
        recorder.RecordInformation (String.Format (OI_DOC_CAPTION_INFLATED, docCaption));
        // ReplaceCaptionTemplateWithFieldValues returns null for an empty template or for one
        // without fields; in that case the current caption is left unchanged.
        if (!String.IsNullOrEmpty (docCaption))
        {
          oiDocument.DocumentAdapter.SetCaption (docCaption);
          recorder.RecordInformation (String.Format (OI_DOC_CAPTION_SET, docCaption));
        }
      }
    }

    /// <summary>
    /// Follows the same steps as UpdateDocumentCaption but uses the application template and
    /// adapter. The default application template is empty, so without configuration the application
    /// caption is never changed.
    /// </summary>
    private void UpdateApplicationCaption(OiDocument oiDocument)
    {
      const string OI_APP_CAPTION_TEMPLATE_READ = "app-caption-template '{0}' READ!";
      const string OI_APP_CAPTION_INFLATED = "inflated caption = '{0}'";
      const string OI_APP_CAPTION_SET = "caption '{0}' SET for APP";

      if (oiDocument == null) { throw new ArgumentNullException("oiDocument", "NO OI-document given!"); }
      if (oiDocument.UseCaseData.OiDocumentProperties == null) { throw new MemberAccessException("NO OI-doc-properties given!"); }
      if (oiDocument.ApplicationAdapter == null) { throw new MemberAccessException("NO application-adapter given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.UpdateApplicationCaption, null, null, this))
      {
        var captionTemplate = this.ReadConfigurationValue<String> (IniKeyAppCaption, DefaultAppCaption);
        recorder.RecordInformation (String.Format (OI_APP_CAPTION_TEMPLATE_READ, captionTemplate));
        var appCaption = this.ReplaceCaptionTemplateWithFieldValues (captionTemplate, oiDocument.UseCaseData.OiDocumentProperties);
        recorder.RecordInformation (String.Format (OI_APP_CAPTION_INFLATED, appCaption));
        if (!String.IsNullOrEmpty (appCaption))
        {
          oiDocument.ApplicationAdapter.SetCaption (appCaption);
          recorder.RecordInformation (String.Format (OI_APP_CAPTION_SET, appCaption));
        }
      }
    }

    /// <summary>
    /// Replaces every '[name]' in the template with the value of the property of that name, or with
    /// '&lt;keine Angabe&gt;' when the set has no such entry. Example: with DOKU_NR = '4711' and no
    /// BETREFF entry, '[DOKU_NR] - [BETREFF]' becomes '4711 - &lt;keine Angabe&gt;'. Returns null
    /// when the template is empty or holds no bracketed names, which tells callers to keep the
    /// current caption.
    /// </summary>
    private String ReplaceCaptionTemplateWithFieldValues(String captionTemplate, IReadOnlyDictionary<String, OiDocumentProperty> oiDocumentProperties)
    {
      const string OI_CAP_INFLATED = "inflated caption = '{0}'";

      String res = null;
      if (oiDocumentProperties == null) { throw new ArgumentNullException("oiDocumentProperties", "NO OI-document-props!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.ReplaceCaptionTemplateWithFieldValues, captionTemplate ?? "<null>", null, this))
      {
        if (!String.IsNullOrEmpty (captionTemplate))
        {
          var fieldNames = this.GetFieldNamesFromCaptionTemplate (captionTemplate);
          if (fieldNames != null && fieldNames.Count > 0)
          {
            res = captionTemplate;
            foreach (var fieldName in fieldNames)
            {
              var oldField = String.Format ("[{0}]", fieldName);
              var newField = oiDocumentProperties.ContainsKey (fieldName) ? oiDocumentProperties[fieldName].PropertyValue : DefaultNoValueText;
              // String.Replace replaces all occurrences, so a field used twice is filled in both
              // places on its first pass, and the repeated name then finds nothing left to
              // replace. A null PropertyValue makes Replace remove the placeholder entirely.
              res = res.Replace (oldField, newField);
              recorder.RecordInformation (String.Format ("oldField = {0} | newField = {1}", oldField, newField));
            }
          }
          else
          {
            recorder.RecordInformation ("WARNING: NO field-names found in caption-template!");
          }
        }
        else
        {
          recorder.RecordInformation ("WARNING: NO caption-template given!");
        }

        recorder.SetScopeReturnValue (String.Format (OI_CAP_INFLATED, res));
      }
      return res;
    }

    /// <summary>
    /// Writes the property set into the Office document. The useDocVars value comes from
    /// requestedUseDocVars when one is given; otherwise it is read from the UseDocVars key with
    /// default false. The value is handed to the adapter together with the properties.
    /// </summary>
    private void PassDocumentPropertiesToOffice(
      IReadOnlyDictionary<String, OiDocumentProperty> officeProperties, IOfficeDocumentAdapter documentAdapter, Boolean? requestedUseDocVars = null)
    {
      const string OI_USE_DOC_VARS_CONFIG = "use-doc-vars from CONFIG = {0}";
      const string OI_DOC_PROPS_SET = "'{0}' doc-props SET!";

      if (officeProperties == null || officeProperties.Count == 0) { throw new ArgumentNullException("officeProperties", "NO doc-props given!"); }
      if (documentAdapter == null) { throw new ArgumentNullException("documentAdapter", "NO document-adapter given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.PassDocumentPropertiesToOffice))
      {
        var useDocVars = requestedUseDocVars ?? this.ReadConfigurationValue<Boolean> (IniKeyUseDocVars, "false");
        recorder.RecordInformation (String.Format (OI_USE_DOC_VARS_CONFIG, useDocVars));

        // Gegebenenfalls die Office-Add-in-Kontamination mit Hilfe des aktuellen INI-Flags abschalten ...
        var noContaminationFlag = this.ReadConfigurationValue<Boolean> (IniKeyNoContamination, "false");
        recorder.RecordInformation (String.Format ("NO contamination from CONFIG = {0}", noContaminationFlag));

        // The guardian is created from the NoContaminationByPropertyUpdates flag and disposed
        // right after the properties are written, so its scope covers only this write.
        using (OiNoContaminationGuardian.Guard (noContaminationFlag, documentAdapter))
        {
          documentAdapter.SetDocumentProperties (officeProperties, useDocVars);
          recorder.RecordInformation (String.Format (OI_DOC_PROPS_SET, officeProperties.Count));
        }
      }
    }

    /// <summary>
    /// Overwrites OfficePropertyName on each property whose DMS name, upper-cased with the current
    /// culture, appears in LawyerOfficeFieldNames. For example, 'ra_az' becomes 'PHX2DMS.RA_AZ'.
    /// Properties not in the map keep their existing Office name. The objects in the caller's
    /// dictionary are changed in place.
    /// </summary>
    private void FillLawyerDocumentPropertiesWithOfficeFieldNames(IReadOnlyDictionary<String, OiDocumentProperty> documentProperties)
    {
      const string OI_DOC_PROP_FIELD_NAME_FOUND = "doc-prop {0} FOUND!";
      const string OI_DOC_PROP_FIELD_NAME_NOT_FOUND = "doc-prop {0} NOT FOUND!";

      if (documentProperties == null) { throw new ArgumentNullException("documentProperties", "NO document-properties given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.FillLawyerDocumentPropertiesWithOfficeFieldNames,
        String.Format("lawyer doc-props = {0}", documentProperties.Count), null, this))
      {
        foreach (var docProperty in documentProperties.Values)
        {
          if (this.LawyerOfficeFieldNames.ContainsKey (docProperty.DmsPropertyName.ToUpper (CultureInfo.CurrentCulture)))
          {
            docProperty.OfficePropertyName = this.LawyerOfficeFieldNames[docProperty.DmsPropertyName.ToUpper (CultureInfo.CurrentCulture)];
            recorder.RecordInformation (String.Format (OI_DOC_PROP_FIELD_NAME_FOUND, docProperty.DmsPropertyName));
          }
          else
          {
            recorder.RecordInformation (String.Format (OI_DOC_PROP_FIELD_NAME_NOT_FOUND, docProperty.DmsPropertyName));
          }
        }
      }
    }

    #endregion

    #region Members: private declarations

    #region Constants

    /// <summary>
    /// ReadConfigurationValue reads every key from both sections and prefers a non-default value
    /// from IniSectionNew over one from IniSectionOld.
    /// </summary>
    private const string IniSectionOld = "PELDEREL-OfficeCustomProperties";
    private const string IniSectionNew = "PELDEREL-Indexdatenuebergabe";

    private const string IniKeyAppCaption               = "App.Caption";
    private const string IniKeyDocCaption = "Doc.Caption";
    private const string IniKeyAdditionalFields = "AdditionalFields";
    private const String IniKeyUseDocVars = "UseDocVars";
    private const String IniKeyNoContamination = "NoContaminationByPropertyUpdates";
    private static readonly String DefaultAppCaption = String.Empty;
    /// <summary>
    /// Used when no document caption is configured. It names the fields DOKU_NR and BETREFF, so
    /// those two are requested unless the configuration replaces the template.
    /// </summary>
    private const string DefaultDocCaption = "[DOKU_NR] - [BETREFF]";
    /// <summary>
    /// Put in front of a DMS field name to form its Office name when no per-field key is
    /// configured.
    /// </summary>
    private const string DefaultOfficeFieldPrefix = "PELDEREL_";
    /// <summary>
    /// Placeholder that ReplaceCaptionTemplateWithFieldValues writes into a caption for a field
    /// missing from the property set.
    /// </summary>
    private const string DefaultNoValueText = "<keine Angabe>";

    #endregion

    /// <summary>
    /// Backing fields for the lazily resolved services and the law-firm name map; each stays null
    /// until first use.
    /// </summary>
    private IDmsConfigurationHandler _configurationHandler;
    private IDmsTypeConverter _typeConverter;

    private IReadOnlyDictionary<String, String> _lawyerOfficeFieldNames;

    #endregion

    #region Implementation of IOiDocumentPropertiesProvider

    /// <summary>
    /// Optionally clears the cached property state, makes sure the properties are in Office, and
    /// then sets the application caption and the document caption, in that order. Both caption
    /// steps depend on the property set that GuardDmsDocumentPropertiesInOffice caches, so that
    /// call must come first.
    /// </summary>
    public void UpdateCaptions(OiDocument oiDocument, IDmsDocument rootDocument, Boolean forceRefresh = false)
    {
      const string OI_FORCED_REFRESH_PROPS = "FORCED REFRESH of doc-props!";
      const string OI_DOC_PROPS_GUARDED = "doc-props GUARDED = {0}";
      const string OI_APP_CAPTION_SET = "app-caption SET!";
      const string OI_DOC_CAPTION_SET = "doc-caption SET!";

      if (oiDocument == null) { throw new ArgumentNullException("oiDocument", "NO OI-document given!"); }
      if (rootDocument == null) { throw new ArgumentNullException("rootDocument", "NO root-document given!"); }
      if (oiDocument.DocumentAdapter == null) { throw new MemberAccessException("NO document-adapter given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.UpdateCaptions,
        String.Format ("subject = {0}", rootDocument.Subject), null, this))
      {
        try
        {
          // force-refresh
          if (forceRefresh)
          {
            recorder.RecordInformation (OI_FORCED_REFRESH_PROPS);
            oiDocument.UseCaseData.DmsDocumentPropertiesProvided = false;
            oiDocument.UseCaseData.OiDocumentProperties = null;
          }

          this.GuardDmsDocumentPropertiesInOffice (oiDocument, rootDocument);
          recorder.RecordInformation (String.Format (OI_DOC_PROPS_GUARDED, oiDocument.UseCaseData.DmsDocumentPropertiesProvided));
          this.UpdateApplicationCaption (oiDocument);
          recorder.RecordInformation (OI_APP_CAPTION_SET);
          this.UpdateDocumentCaption (oiDocument);
          recorder.RecordInformation (OI_DOC_CAPTION_SET);
        }
        catch (Exception ex)
        {
          // Exceptions that DmsExceptionHelper classifies as system exceptions propagate
          // unchanged. All others are recorded and wrapped in an OiUseCaseException that names the
          // application and the document and keeps the original as inner exception.
          if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
          DmsRecorder.RecordError (Reasons.Success, OpCodes.UseCaseBusiness2Module.UpdateCaptions, null, ex);
          throw new OiUseCaseException ("Bei der Anpassung der Titelzeile in der aktuellen Office-Anwendung " +
              String.Format ("'{0}' bzw. dem aktuellen ", oiDocument.ApplicationAdapter.ApplicationName) +
              String.Format ("Office-Dokument '{0}', ist ein schwerwiegender ", oiDocument.DocumentAdapter.Name) +
              "Fehler (= Exception) aufgetreten.",
              ex);
        }
      }
    }

    /// <summary>
    /// Asks the document adapter to refresh the fields that show document properties, inside the
    /// same no-contamination guard that PassDocumentPropertiesToOffice uses. It does not read or
    /// write property values itself, so the fields show whatever values were passed to Office
    /// earlier. rootDocument only supplies the subject for the error message.
    /// </summary>
    public void UpdateFields(OiDocument oiDocument, IDmsDocument rootDocument)
    {
      const string OI_DOC_PROP_FIELDS_UPDATED = "doc-prop-fields UPDATED!";

      if (oiDocument == null) { throw new ArgumentNullException("oiDocument", "NO OI-document given!"); }
      if (rootDocument == null) { throw new ArgumentNullException("rootDocument", "NO root-document given!"); }
      if (oiDocument.DocumentAdapter == null) { throw new MemberAccessException("NO document-adapter given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.UpdateFields, null, null, this))
      {

        try
        {
          // Gegebenenfalls die Office-Add-in-Kontamination mit Hilfe des aktuellen INI-Flags abschalten ...
          var noContaminationFlag = this.ReadConfigurationValue<Boolean> (IniKeyNoContamination, "false");
          recorder.RecordInformation (String.Format ("NO contamination from CONFIG = {0}", noContaminationFlag));
          using (OiNoContaminationGuardian.Guard (noContaminationFlag, oiDocument.DocumentAdapter))
          {
            oiDocument.DocumentAdapter.UpdateDocumentPropertyFields();
            recorder.RecordInformation (OI_DOC_PROP_FIELDS_UPDATED);
          }
        }
        catch (Exception ex)
        {
          // Handled as in UpdateCaptions: system exceptions pass through, and all others are
          // wrapped together with the document subject.
          if (DmsExceptionHelper.IsSystemException (ex)) { throw; }
          DmsRecorder.RecordError (Reasons.Success, OpCodes.UseCaseBusiness2Module.UpdateFields, null, ex);
          throw new OiUseCaseException (String.Format ("Beim Befüllen der Felder im aktuellen Dokument '{0}' ", rootDocument.Subject) +
              "ist ein schwerwiegender Fehler (= Exception) aufgetreten.",
              ex);
        }
      }
    }

    /// <summary>
    /// Passes caller-supplied properties to Office after renaming them with the law-firm map.
    /// Document variables are always requested on this path by passing true, so the UseDocVars
    /// setting is not read. The dictionary must not be empty, since PassDocumentPropertiesToOffice
    /// rejects an empty one.
    /// </summary>
    public void PassLawyerDocumentPropertiesToOffice(OiDocument oiDocument, IReadOnlyDictionary<String, OiDocumentProperty> documentProperties)
    {
      const string OI_DOC_PROPS_LAWYER_RIGHT_NAMES = "Office-field-names FILLED-in!";
      const string OI_DOC_PROPS_SET = "doc-props PASSED to Office";

      if (oiDocument == null) { throw new ArgumentNullException("oiDocument", "NO OI-document given!"); }
      if (documentProperties == null) { throw new ArgumentNullException("documentProperties", "NO document-properties given!"); }
      if (oiDocument.DocumentAdapter == null) { throw new MemberAccessException("NO document-adapter given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.PassLawyerDocumentPropertiesToOffice,
        String.Format("doc-props = {0}", documentProperties.Count), null, this))
      {
        this.FillLawyerDocumentPropertiesWithOfficeFieldNames (documentProperties);
        recorder.RecordInformation (OI_DOC_PROPS_LAWYER_RIGHT_NAMES);
        this.PassDocumentPropertiesToOffice (documentProperties, oiDocument.DocumentAdapter, true);
        recorder.RecordInformation (OI_DOC_PROPS_SET);
      }
    }

    /// <summary>
    /// Fills PropertyValue on every entry by asking rootDocument for the value of its DMS property
    /// name, changing the caller's objects in place. Throws when the set is null or empty.
    /// </summary>
    public void GetValueForDocumentProperties(IReadOnlyDictionary<String, OiDocumentProperty> officeProperties, IDmsDocument rootDocument)
    {
      const string OI_DOC_PROP_VALUE = "doc-prop '{0}' -> value = '{1}'";
      const string OI_DOC_PROP_VALUE_UPDATED = "property-value UPDATED!";

      if (officeProperties == null || officeProperties.Count == 0) { throw new ArgumentNullException("officeProperties", "NO Office-doc-props given!"); }
      if (rootDocument == null) { throw new ArgumentNullException("rootDocument", "NO root-document given!"); }

      using (var recorder = DmsRecorder.RecordScope (Reasons.Success, OpCodes.UseCaseBusiness2Module.GetValueForDocumentProperties, String.Format("root-doc = {0}", rootDocument.Subject), null, this))
      {
        foreach (var officeProp in officeProperties.Values)
        {
          string propValue;
          try
          {
            propValue = rootDocument.Properties.GetPropertyValue(officeProp.DmsPropertyName);
            recorder.RecordInformation (String.Format (OI_DOC_PROP_VALUE, officeProp.DmsPropertyName, propValue));
          }
          catch (Exception ex)
          {
            if (DmsExceptionHelper.IsSystemException(ex)) { throw; }
            DmsRecorder.RecordError (Reasons.Success, OpCodes.UseCaseBusiness2Module.GetValueForDocumentProperties, null, ex);
            propValue = string.Empty;
          }
          officeProp.PropertyValue = propValue;
          recorder.RecordInformation(OI_DOC_PROP_VALUE_UPDATED);
        }
      }
    }

    #endregion
  }
}
