/*
 * The lock state a DMS document is put in while a use case works on it.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    public enum OiLockState
    {
        Undefined,
        Lock,
        Unlock
    }
}
