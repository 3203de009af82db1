/*
 * What the topic rules (Betreff-Knigge) read from an index mask: the mask hands itself to
 * IBetreffKniggeManager, which reads and sets the topic fields through the mask's own properties.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IBetreffKniggeInformation
    {
    }
}
