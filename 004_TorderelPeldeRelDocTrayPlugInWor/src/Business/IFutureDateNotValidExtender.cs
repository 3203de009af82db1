/*
 * A validator extender (loaded with the index-mask extensions) that refuses a date of the company mask that lies in the future.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IFutureDateNotValidExtender : ICustomIndexDataValidatorExtender
    {
    }
}
