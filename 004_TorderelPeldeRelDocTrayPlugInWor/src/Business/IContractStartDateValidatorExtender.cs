/*
 * A validator extender (loaded with the index-mask extensions) that checks the start date of the company mask's contracts section.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IContractStartDateValidatorExtender : ICustomIndexDataValidatorExtender
    {
    }
}
