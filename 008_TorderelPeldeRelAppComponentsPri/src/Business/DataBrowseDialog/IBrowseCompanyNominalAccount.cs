/*
 * Row shape for nominal-account selection; without DisplayName attributes, captions fall back to
 * the property names.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
 public interface IBrowseCompanyNominalAccount
 {
  string Id { get; }
  string CompanyNominalAccountNumber { get; }
  string CompanyNominalAccountName { get; }
  int? ClientNumber { get; }
 }
}
