/*
 * The XML form of a field handler in a partner's multi-index setup: a FieldHandler element with the
 * typeKeyRef attribute and Models, each Model with its dmsModel and Archives, each Archive with its
 * name and Fields.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
  /// <summary>
  /// Only the attributes and arrays named in the XmlAttribute and XmlArray markings are mapped.
  /// ModelList hands out the Models list itself through the covariant
  /// IReadOnlyCollection&lt;IModel&gt;, so it always reflects the current contents of Models.
  /// </summary>
  public sealed class FieldHandler : IFieldHandler
  {
    [XmlAttribute("typeKeyRef")]
    public string TypeKeyRef { get; set; }

    /// <summary>
    /// The list starts empty, so a FieldHandler element without a Models element leaves an empty
    /// list instead of null. The same holds for Archives and Fields.
    /// </summary>
    [XmlArray("Models")]
    [XmlArrayItem("Model")]
    public List<Model> Models { get; set; } = new List<Model>();

    public IReadOnlyCollection<IModel> ModelList => Models;
  }

  public sealed class Model : IModel
  {
    [XmlAttribute("dmsModel")]
    public DmsModel DmsModel { get; set; }

    [XmlArray("Archives")]
    [XmlArrayItem("Archive")]
    public List<Archive> Archives { get; set; } = new List<Archive>();

    /// <summary>
    /// Like ModelList, this returns the Archives list itself, viewed as IArchive.
    /// </summary>
    public IReadOnlyCollection<IArchive> ArchiveList => Archives;
  }

  public sealed class Archive : IArchive
  {
    [XmlAttribute("name")]
    public string ArchiveName { get; set; }

    [XmlArray("Fields")]
    [XmlArrayItem("Field")]
    public List<Field> Fields { get; set; } = new List<Field>();

    public IReadOnlyCollection<IField> FieldList => Fields;
  }

  /// <summary>
  /// Every attribute here is optional. An absent string attribute stays null, and an absent
  /// validateOnLeave stays false.
  /// </summary>
  public sealed class Field : IField
  {
    [XmlAttribute("physicalName")]
    public string PhysicalName { get; set; }

    [XmlAttribute("displayName")]
    public string DisplayName { get; set; }

    [XmlAttribute("controlType")]
    public MultiIndexControlType ControlType { get; set; }

    [XmlAttribute("valueList")]
    public string ValueList { get; set; }

    /// <summary>
    /// The XML boolean forms "true", "false", "1" and "0" are what this attribute accepts.
    /// </summary>
    [XmlAttribute("validateOnLeave")]
    public bool ValidateOnLeave { get; set; }

    [XmlAttribute("backendValueType")]
    public string BackendValueType { get; set; }

    [XmlAttribute("formatString")]
    public string FormatString { get; set; }

    [XmlAttribute("inputMask")]
    public string InputMask { get; set; }

    [XmlAttribute("inputChars")]
    public string InputChars { get; set; }

    [XmlAttribute("formatType")]
    public string FormatType { get; set; }

    [XmlAttribute("hintResourceKey")]
    public string HintResourceKey { get; set; }

    [XmlAttribute("hintResourceHandlerKey")]
    public string HintResourceHandlerKey { get; set; }
  }
}
