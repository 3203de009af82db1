/*
 * Outcome of a transfer step, ordered from no result to the two outcomes that stop the run.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
 public enum ResultCode
 {
  None,
  Success,
  Warning,
  Error,
  Canceled
 }
}
