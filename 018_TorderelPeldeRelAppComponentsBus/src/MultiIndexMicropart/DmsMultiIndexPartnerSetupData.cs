/*
 * Defines the XML form of a partner's multi-index setup: a MultiIndexPartner root with a Partner
 * element and a FieldHandlers list. The same data is exposed read-only through
 * IDmsMultiIndexPartnerSetupData for code that only needs the interfaces.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
  /// <summary>
  /// Concrete implementation of <see cref="IDmsMultiIndexPartnerSetupData"/>
  /// interface <see cref="IDmsMultiIndexPartnerSetup"/>.
  /// </summary>
  /// <remarks>
  /// Take a look at the interface definitions for special information.
  /// </remarks>
  [Serializable]
  [XmlRoot("MultiIndexPartner")] // NON-LOCALIZABLE
  public sealed class DmsMultiIndexPartnerSetupData :
    IDmsMultiIndexPartnerSetupData
  {
    #region private data
    /// <summary>
    /// Null until the first read, or when null is assigned; the getter then replaces it with an
    /// empty list.
    /// </summary>
    private List<FieldHandler> _fieldHandlers;
    #endregion

    /// <summary>
    /// The partner as read from the configuration.
    /// </summary>
    [XmlElement("Partner")] // NON-LOCALIZABLE
    public Partner PartnerInfo { get; set; }

    /// <summary>
    /// The field-handlers as read from the configuration.
    /// </summary>
    [XmlArray("FieldHandlers")] // NON-LOCALIZABLE
    [XmlArrayItem(typeof(FieldHandler))]
    public List<FieldHandler> FieldHandlers
    {
      get
      {
        // Creating the list on read means a configuration without a FieldHandlers element still
        // yields an empty list. A null assigned through the setter is also undone on the next
        // read.
        if (_fieldHandlers == null)
        {
          _fieldHandlers = new List<FieldHandler>();
        }
        return _fieldHandlers;
      }
      set
      {
        _fieldHandlers = value;
      }
    }

    #region Implementation of IDmsMultiIndexPartnerSetupData

    /// <summary>
    /// implementation of <see cref="IDmsMultiIndexPartnerSetupData.Partner" />
    /// </summary>
    public IPartner Partner
    {
      get
      {
        // Returns the deserialized Partner element itself, or null when the XML has none.
        return PartnerInfo;
      }
    }

    /// <summary>
    /// implementation of <see cref="IDmsMultiIndexPartnerSetupData.FieldHandlerList" />
    /// </summary>
    public IReadOnlyCollection<IFieldHandler> FieldHandlerList
    {
      get
      {
        // Returns the same List, not a copy, typed as a read-only collection of IFieldHandler.
        // Later changes made through FieldHandlers therefore show through it.
        return this.FieldHandlers;
      }
    }

    #endregion
  }
}
