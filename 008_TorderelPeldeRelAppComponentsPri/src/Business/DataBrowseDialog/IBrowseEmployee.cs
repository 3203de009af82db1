/*
 * Row shape for employee selection with captioned number and name and a nullable client number; Id
 * carries no caption.
 */
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IBrowseEmployee
 {
  string Id { get; }
  [DisplayName("Arbeitnehmernummer")]
  string Number { get; }
  [DisplayName("Arbeitnehmername")]
  string Name { get; }
  [DisplayName("Mandantennummer")]
  int? ClientNumber { get; }
 }
}
