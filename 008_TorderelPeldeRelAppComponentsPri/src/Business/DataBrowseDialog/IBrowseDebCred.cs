/*
 * Row shape for DebCred selection with captioned number and name and a nullable client number; Id
 * carries no caption.
 */
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IBrowseDebCred
 {
  string Id { get; }
  [DisplayName("Debitor/Kreditor Nummmer")]
  string DebCredNumber { get; }
  [DisplayName("Debitor/Kreditor Name")]
  string DebCredName { get; }
  [DisplayName("Mandantennummer")]
  int? ClientNumber { get; }
 }
}
