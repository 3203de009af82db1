/*
 * A validator extender (loaded with the index-mask extensions) that checks the year of assessment and year list of an index mask.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IYearOfAssessmentListValidatorExtender : ICustomIndexDataValidatorExtender
    {
    }
}
