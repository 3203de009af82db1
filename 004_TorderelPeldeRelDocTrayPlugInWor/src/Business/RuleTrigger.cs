/*
 * The moment at which the rules engine runs its rules on an index mask.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public enum RuleTrigger
    {
        NewIndexData,
        FormLoad
    }
}
