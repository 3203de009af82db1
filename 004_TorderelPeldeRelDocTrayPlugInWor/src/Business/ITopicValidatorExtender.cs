/*
 * A validator extender (loaded with the index-mask extensions) that checks the topic of an index mask.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface ITopicValidatorExtender : ICustomIndexDataValidatorExtender
    {
    }
}
