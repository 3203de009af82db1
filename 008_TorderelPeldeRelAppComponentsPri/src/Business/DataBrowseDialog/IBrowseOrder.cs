/*
 * Row shape for order selection with captioned number and name and a nullable client number.
 */
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IBrowseOrder
 {
  string Id { get; }
  [DisplayName("Auftragsnummer")]
  string Number { get; }
  [DisplayName("Auftragsbezeichnung")]
  string Name { get; }
  [DisplayName("Mandantennummer")]
  int? ClientNumber { get; }
 }
}
