/*
 * Holds a partner's name, read from the name attribute of the Partner element.
 */
using System.Xml.Serialization;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
  /// <summary>
  /// Implementation of <see cref="IPartner" />
  /// </summary>
  public sealed class Partner : IPartner
  {
    [XmlAttribute("name")]
    public string Name { get; set; }
  }
}
