/*
 * Company filter that starts unrestricted; either setter method clears NoFilter and marks one
 * specific company, by number or by Guid, without notifying anyone.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
 public class FilterCompaniesAndStructures
 {
  public FilterCompaniesAndStructures()
  {
   NoFilter = true;
  }

  public bool NoFilter { get; private set; }

  public bool SpecificCompany { get; private set; }

  public string SearchCompanyNumber { get; set; }
  public Guid SearchCompanyGuid { get; set; }

  public void SetFilterSpecificCompanyNumber(string companyNumber)
  {
   NoFilter = false;
   SpecificCompany = true;
   SearchCompanyNumber = companyNumber;
  }

  /// <summary>
  /// Number and Guid fill separate fields, so calling both leaves both set.
  /// </summary>
  public void SetFilterSpecificCompanyGuid(Guid companyGuid)
  {
   NoFilter = false;
   SpecificCompany = true;
   SearchCompanyGuid = companyGuid;
  }
 }
}
