/*
 * A validator extender (loaded with the index-mask extensions) that checks the end date of the company mask's contracts section.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IContractEndDateValidatorExtender : ICustomIndexDataValidatorExtender
    {
    }
}
