/*
 * Unit filter that starts unrestricted and switches to one unit number through
 * SetFilterSpecificUnitNumber, with no change notification.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
 public class FilterUnits
 {
  public FilterUnits()
  {
   NoFilter = true;
  }

  public bool NoFilter { get; private set; }

  public bool SpecificUnit { get; private set; }

  public int SearchUnitNumber { get; set; }

  public void SetFilterSpecificUnitNumber(int unitNumber)
  {
   NoFilter = false;
   SpecificUnit = true;
   SearchUnitNumber = unitNumber;
  }
 }
}
