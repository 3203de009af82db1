/*
 * The partner (component) that a multi-index setup belongs to.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public interface IPartner
    {
        string Name { get; }
    }
}
