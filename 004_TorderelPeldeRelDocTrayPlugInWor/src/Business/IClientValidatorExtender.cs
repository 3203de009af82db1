/*
 * A validator extender (loaded with the index-mask extensions) that checks the client of an index mask.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IClientValidatorExtender : ICustomIndexDataValidatorExtender
    {
    }
}
