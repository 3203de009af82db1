/*
 * Row shape for case-file selection; DisplayName supplies the column captions, Id has none, and
 * ClientNumber may be null.
 */
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IBrowseCasefile
 {
  string Id { get; }
  [DisplayName("Aktennummer")]
  string Number { get; }
  [DisplayName("Aktenbezeichnung")]
  string Name { get; }
  [DisplayName("Mandantennummer")]
  int? ClientNumber { get; }
  [DisplayName("Auftragsnummer")]
  string OrderNumber { get; }
 }
}
