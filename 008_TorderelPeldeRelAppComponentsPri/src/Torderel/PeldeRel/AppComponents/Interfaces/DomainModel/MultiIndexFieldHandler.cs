/*
 * Names the field handler of a multi-index field by its type catalog key.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexFieldHandler
    {
        public string TypeKeyRef { get; set; }
    }
}
