/*
 * One field that the multi-index dialog offers: its archive name, its caption and how it is edited.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexField
    {
        public string PhysicalName { get; set; }

        public string DisplayName { get; set; }
    }
}
