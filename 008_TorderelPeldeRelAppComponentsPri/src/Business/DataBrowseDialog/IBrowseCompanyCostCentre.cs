/*
 * Row shape for cost-centre selection; the DisplayName attributes give the captions that
 * components reading DisplayNameAttribute show, and the client number may be null.
 */
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IBrowseCompanyCostCentre
 {
  string Id { get; }
  [DisplayName("Kostenträger-Nummer")]
  string CompanyCostCentreNumber { get; }
  [DisplayName("Kostenträger Kürzel")]
  string CompanyCostCentreShortName { get; }
  [DisplayName("Kostenträger Bezeichnung")]
  string CompanyCostCentreLongName { get; }
  [DisplayName("Mandantennummer")]
  int? ClientNumber { get; }
 }
}
