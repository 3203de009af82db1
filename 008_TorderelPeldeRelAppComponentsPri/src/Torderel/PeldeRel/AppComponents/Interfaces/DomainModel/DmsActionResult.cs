/*
 * The outcome of an action on one document.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public enum DmsActionResult
    {
        None,
        Success,
        Failure
    }
}
