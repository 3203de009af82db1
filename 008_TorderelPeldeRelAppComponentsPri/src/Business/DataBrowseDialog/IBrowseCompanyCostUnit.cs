/*
 * Row shape for cost-unit selection with captioned number, short and long name and a nullable
 * client number; Id carries no caption.
 */
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IBrowseCompanyCostUnit
 {
  string Id { get; }
  [DisplayName("Kostenstelle-Nummer")]
  string CompanyCostUnitNumber { get; }
  [DisplayName("Kostenstelle Kürzel")]
  string CompanyCostUnitShortName { get; }
  [DisplayName("Kostenstelle Bezeichnung")]
  string CompanyCostUnitLongName { get; }
  [DisplayName("Mandantennummer")]
  int? ClientNumber { get; }
 }
}
