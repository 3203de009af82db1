/*
 * Row shape for client selection with captioned number, name and tax number; the number may be
 * null.
 */
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IBrowseClient
 {
  string Id { get; }
  [DisplayName("Mandantennummer")]
  int? Number { get; }
  [DisplayName("Mandantenname")]
  string Name { get; }
  [DisplayName("Steuernummer")]
  string TaxNumber { get; }
 }
}
