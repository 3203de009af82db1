/*
 * Extracts, from an XML entry-mask definition, the fields whose fName text passes the whitelist
 * test, together with the default preset stored after each field's definition. ReadMaskInformation
 * drives ConvertFields, which selects every x:NewFeld/x:fName node under the root. For each
 * accepted node, ConvertField reads the name from the parent NewFeld element and then searches for
 * that name again to reach the UFeldDefault sibling. A preset that equals an entry of the built-in
 * standard table, once spaces are removed, is replaced by an empty string. The document and
 * namespace manager are created lazily and shared by all lookups, and the root's default xmlns is
 * bound to the prefix x before each query.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
  #region Using-Directives

  using System;
  using System.Collections.Generic;
  using System.Text;
  using System.Xml;

  using Torderel.PeldeRel.Shared.Interfaces.Recorder;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

  using Torderel.PeldeRel.Shared.Saperion.Presentation.UtilityHelper;

  #endregion Using-Directives

  /// <summary>SaperionMaskDefinitionHandler.</summary>
  public class SaperionMaskDefinitionHandler
  {
    #region Fields

    /// <summary>Field-whitelist.</summary>
    private const string FieldWhiteList = "ERLEDIGUNG_BEZ";

    /// <summary>Saperion xmlns-namespace.</summary>
    private const string SaperionNamespace = "x";

    /// <summary>XML namespacemanager.</summary>
    private XmlNamespaceManager _namespaceManager;

    /// <summary>The XML-Document containing the maskdefinition.</summary>
    private XmlDocument _xmlDocument;

    #endregion Fields

    #region Constructors and Destructors

    /// <summary>Initializes a new instance of the
    /// <see cref="SaperionMaskDefinitionHandler" /> class.</summary>
    /// <param name="saperionXmlDocument">The saperion XML document.</param>
    public SaperionMaskDefinitionHandler(XmlDocument saperionXmlDocument)
    {
      // A null document is stored as null here; the XmlDocument property then substitutes an empty
      // document, and its missing root makes every lookup return nothing.
      _xmlDocument = saperionXmlDocument;
    }

    #endregion Constructors and Destructors

    #region Properties

    /// <summary>Gets the namespace manager.</summary>
    /// <value>The namespace manager.</value>
    private XmlNamespaceManager NamespaceManager
    {
      get
      {
        // Built from the document's name table on first use, so it must be reached through
        // XmlDocument; every later AddNamespace call binds prefix x on this one shared manager.
        return _namespaceManager ?? (_namespaceManager = new XmlNamespaceManager(XmlDocument.NameTable));
      }
    }

    /// <summary>Gets the XML document.</summary>
    /// <value>The XML document.</value>
    private XmlDocument XmlDocument
    {
      get
      {
        return _xmlDocument ?? (_xmlDocument = new XmlDocument());
      }
    }

    #endregion Properties

    #region Public methods

    /// <summary>Reads the mask information.</summary>
    public PeldeRelMaskModel ReadMaskInformation()
    {
      PeldeRelMaskModel model = new PeldeRelMaskModel();

      // Fields are added in document order of the matching fName nodes; an empty list leaves the
      // model's collection untouched.
      foreach (var field in ConvertFields())
      {
        model.FieldCollection.AddField(field);
      }

      return model;
    }

    #endregion Public methods

    #region Private methods

    /// <summary>Converts the fields.</summary>
    /// <returns>List of fields.</returns>
    private IList<Field> ConvertFields()
    {
      IList<Field> resultFieldList = new List<Field>();
      using (var s = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.SaperionMaskSerialization.GetFixedPresetFromField, "Entering method"))
      {
        try
        {
          // The relative path x:NewFeld/x:fName is evaluated against the root element, so only
          // NewFeld elements that are direct children of the root are seen.
          string xmlPath = BuildPathForAllFields();
          XmlElement root = XmlDocument.DocumentElement;
          if (!string.IsNullOrEmpty(xmlPath) && root != null)
          {
            s.RecordInformation("XML-Path is {0} - XML-Element exists", xmlPath);

            // Binds x to the root's default namespace, because an XPath expression cannot match
            // unprefixed names in a default namespace. A root without an xmlns attribute throws
            // here, and the catch below logs and rethrows that exception.
            this.NamespaceManager.AddNamespace(SaperionNamespace, Convert.ToString(root.Attributes["xmlns"].Value));

            XmlNodeList foundNodes = root.SelectNodes(xmlPath, this.NamespaceManager);
            if (foundNodes != null)
            {
              s.RecordInformation("Iterating over the nodelist - nodes found: {0}", foundNodes.Count);
              foreach (XmlNode node in foundNodes)
              {
                // This is an exact equality test on the constant: only ERLEDIGUNG_BEZ passes, not
                // a shorter part of it such as ERLEDIGUNG or an empty fName.
                if (string.Equals(FieldWhiteList, node.InnerText, StringComparison.Ordinal))
                {
                  // The parent is the NewFeld element, which ConvertField needs in order to read
                  // the name and, through it, the preset.
                  Field field = this.ConvertField(node.ParentNode);

                  // Fields without a name are dropped, and Contains relies on Field's equality to
                  // skip a field that is already in the list.
                  if (field != null && !string.IsNullOrEmpty(field.FieldName) && !resultFieldList.Contains(field))
                  {
                    resultFieldList.Add(field);
                  }
                }
              }
            }
            else
            {
              s.RecordInformation("XML Nodelist is <NULL>");
            }
          }
        }
        catch (Exception ex)
        {
          // Errors are logged under this method's op code and then rethrown, so the caller sees
          // the original exception.
          DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.ConvertFields, ex);
          throw;
        }

        s.SetScopeReturnValue(resultFieldList);
      }

      return resultFieldList;
    }

    /// <summary>Converts the field.</summary>
    /// <param name="node">The node.</param>
    /// <returns>Field instance.</returns>
    private Field ConvertField(XmlNode node)
    {
      // A null node, which occurs when a selected fName has no parent, yields null, and
      // ConvertFields skips that result.
      if (node == null)
      {
        return null;
      }

      Field field = new Field();

      field.FieldName = this.ReadNameFromField(node);
      // The preset is found by a second XPath search on the name just read, not from the node
      // passed in; if two NewFeld elements share a name, the first one in document order supplies
      // the preset.
      field.DefaultPreset = this.ReadDefaultPresetFromField(field.FieldName);

      return field;
    }

    /// <summary>Reads the default preset from field.</summary>
    /// <param name="field">The field.</param>
    private string ReadDefaultPresetFromField(string field)
    {
      string presetName = string.Empty;
      XmlElement root = XmlDocument.DocumentElement;
      using (var s = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.SaperionMaskSerialization.ReadDefaultPresetFromField, "Fieldname is '{0}'", field))
      {
        try
        {
          // Without a root or a name there is nothing to search, so the empty preset is returned;
          // the logging scope still closes through using.
          if (root == null || string.IsNullOrEmpty(field))
          {
            s.RecordInformation("XML element is {0} and field is {1} - exiting", root != null ? "NOT <NULL>" : "<NULL>", string.IsNullOrEmpty(field) ? "<NULL>" : "NOT <NULL> or EMPTY");
            return presetName;
          }

          // Binds x again so that the query below does not depend on an earlier call having done
          // it.
          this.NamespaceManager.AddNamespace(SaperionNamespace, Convert.ToString(root.Attributes["xmlns"].Value));

          string xmlPath = this.BuildPathForSaperionField(field);
          if (!string.IsNullOrEmpty(xmlPath))
          {
            s.RecordInformation("XML Path is {0}", xmlPath);

            var selectedNode = root.SelectSingleNode(xmlPath, this.NamespaceManager);
            // The preset is expected in the element that follows NewFeld, that is the next sibling
            // of fName's parent; a missing link in that chain leaves the preset empty.
            if (selectedNode != null && selectedNode.ParentNode != null && selectedNode.ParentNode.NextSibling != null)
            {
              // The sibling is accepted only when its name is exactly UFeldDefault; any other
              // element leaves the preset empty.
              if (selectedNode.ParentNode.NextSibling.Name == "UFeldDefault")
              {
                // Literal &quot; sequences left in the text are turned into double quotes, the
                // form the standard table below uses.
                presetName = selectedNode.ParentNode.NextSibling.InnerText.Replace("&quot;", "\"");

                if (!string.IsNullOrEmpty(presetName))
                {
                  bool isDmsStandardPreset;
                  // A preset that matches the standard table comes back as an empty string, so
                  // only non-standard presets reach the field.
                  presetName = this.CheckForDmsStandardPreset(presetName, out isDmsStandardPreset);
                }
              }
              else
              {
                s.RecordInformation("NO sibling node found containing the preset!");
              }
            }
            else
            {
              s.RecordInformation("One of the required nodes (current, parent, sibling) is <NULL> - EXITING");
            }
          }
        }
        catch (Exception ex)
        {
          DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.GetFixedPresetFromField, ex);
          throw;
        }

        s.SetScopeReturnValue(presetName);
      }

      return presetName;
    }

    /// <summary>Checks for DMS standard preset.</summary>
    /// <param name="defaultPreset">The default preset.</param>
    /// <param name="isDmsStandardPreset">if set to <c>true</c> [is DMS standard preset].</param>
    private string CheckForDmsStandardPreset(string defaultPreset, out bool isDmsStandardPreset)
    {
      // DMS Standard Presets Table
      string[] standardPresetList =
      {
          "IF@ERLEDIGUNG_BEZ<>\"\"?@ERLEDIGUNG_BEZ:IFEXISTAUFTRAG_AJ_NR?@AUFTRAG_AJ_NR@AUFTRAG_VERANTW:@MANDANT_BEZ@MANDANT_VERANTW",
          "IF@ERLEDIGUNG_BEZ<>\"\"?@ERLEDIGUNG_BEZ:IFEXISTAUFTRAG_BEZ?@AUFTRAG_BEZ@AUFTRAG_VERANTW:@MANDANT_NR@MANDANT_VERANTW",
          "IF@ERLEDIGUNG_BEZ<>\"\"?@ERLEDIGUNG_BEZ:IFEXISTAUFTRAG_BEZ?@AUFTRAG_BEZ@AUFTRAG_VERANTW:@MANDANT_BEZ@MANDANT_VERANTW",
          "IF@ERLEDIGUNG_BEZ<>\"\"?@ERLEDIGUNG_BEZ:IFEXISTAUFTRAG_AJ_NR?@AUFTRAG_AJ_NR@AUFTRAG_VERANTW:@MANDANT_NR@MANDANT_VERANTW",
          "IFEXISTAUFTRAG_AJ_NR?@AUFTRAG_AJ_NR@AUFTRAG_VERANTW:@MANDANT_BEZ@MANDANT_VERANTW",
          "IFEXISTAUFTRAG_BEZ?@AUFTRAG_BEZ@AUFTRAG_VERANTW:@MANDANT_NR@MANDANT_VERANTW",
          "IFEXISTAUFTRAG_BEZ?@AUFTRAG_BEZ@AUFTRAG_VERANTW:@MANDANT_BEZ@MANDANT_VERANTW",
          "IFEXISTAUFTRAG_AJ_NR?@AUFTRAG_AJ_NR@AUFTRAG_VERANTW:@MANDANT_NR@MANDANT_VERANTW"
      };

      // Defaults: the preset is not standard and is returned unchanged.
      isDmsStandardPreset = false;
      string filteredPreset = defaultPreset;
      try
      {
        // Only spaces are removed before comparing, and the comparison ignores case. Example:
        // 'ifexistauftrag_bez ? @AUFTRAG_BEZ@AUFTRAG_VERANTW : @MANDANT_NR@MANDANT_VERANTW' equals
        // the sixth table entry once its spaces are removed, so the method returns an empty
        // string.
        string replacedDefaultPreset = defaultPreset.Replace(" ", string.Empty);
        foreach (string standardPreset in standardPresetList)
        {
          if (string.Equals(replacedDefaultPreset, standardPreset, StringComparison.OrdinalIgnoreCase))
          {
            isDmsStandardPreset = true;
            filteredPreset = string.Empty;
            break;
          }
        }
      }
      catch (Exception ex)
      {
        // On any failure, such as a null preset, the error is logged and the input is returned
        // unchanged instead of being rethrown.
        DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.CheckForDmsStandardPreset, ex);
        filteredPreset = defaultPreset;
      }

      return filteredPreset;
    }

    /// <summary>Reads the name from field.</summary>
    /// <param name="node">The node.</param>
    /// <returns>Name.</returns>
    private string ReadNameFromField(XmlNode node)
    {
      string name = string.Empty;
      using (var s = DmsRecorder.RecordScope(Reasons.Debug, OpCodes.SaperionMaskSerialization.ReadDefaultPresetFromField, "Entering Method"))
      {
        try
        {
          if (node != null)
          {
            // The indexer returns the first child element named fName, so only a direct child of
            // NewFeld is read, not a deeper descendant.
            XmlNode fieldNameNode = node["fName"];
            if (fieldNameNode != null)
            {
              // InnerText is taken as it is, without trimming, so surrounding whitespace becomes
              // part of the field name and of the later XPath comparison.
              name = fieldNameNode.InnerText;
            }
            else
            {
              s.RecordInformation("Required Childnode is <NULL> - EXITING");
            }
          }
          else
          {
            s.RecordInformation("XML Node is <NULL> - EXITING");
          }
        }
        catch (Exception ex)
        {
          DmsRecorder.RecordError(OpCodes.SaperionMaskSerialization.ReadNameFromField, ex);
          throw;
        }

        s.SetScopeReturnValue(name);
      }

      return name;
    }

    /// <summary>Builds the path for saperion field.</summary>
    /// <param name="fieldName">Name of the field.</param>
    private string BuildPathForSaperionField(string fieldName)
    {
      // Returns empty for a missing name; the caller treats that as no path and skips the query.
      if (string.IsNullOrEmpty(fieldName))
      {
        return string.Empty;
      }

      StringBuilder stringBuilder = new StringBuilder();

      stringBuilder.Append(SaperionNamespace);
      stringBuilder.Append(":");
      stringBuilder.Append("NewFeld");
      stringBuilder.Append("/");
      stringBuilder.Append(SaperionNamespace);
      stringBuilder.Append(":");
      stringBuilder.Append("fName");
      // The name is embedded in single quotes: ERLEDIGUNG_BEZ gives
      // x:NewFeld/x:fName[text()='ERLEDIGUNG_BEZ']. The text() test matches a text node exactly,
      // so case and spacing must agree.
      stringBuilder.Append(string.Format("[text()='{0}']", fieldName));

      return stringBuilder.ToString();
    }

    /// <summary>Builds the path for all fields.</summary>
    private string BuildPathForAllFields()
    {
      // Always produces the fixed path x:NewFeld/x:fName, which selects the field-name element of
      // every top-level NewFeld child.
      StringBuilder stringBuilder = new StringBuilder();

      stringBuilder.Append(SaperionNamespace);
      stringBuilder.Append(":");
      stringBuilder.Append("NewFeld");
      stringBuilder.Append("/");
      stringBuilder.Append(SaperionNamespace);
      stringBuilder.Append(":");
      stringBuilder.Append("fName");

      return stringBuilder.ToString();
    }

    #endregion Private methods
  }
}
