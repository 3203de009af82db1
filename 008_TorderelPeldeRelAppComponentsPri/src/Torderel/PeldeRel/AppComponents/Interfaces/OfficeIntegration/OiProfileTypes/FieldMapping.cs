/*
 * One field mapping of a profile: the mask field and where its value comes from.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes
{
    public class FieldMapping
    {
        public string MaskField { get; set; }

        public SourceType SourceType { get; set; }

        public string SourceField { get; set; }

        public override string ToString()
        {
            return string.Format("{0} <- {1}:{2}", MaskField, SourceType, SourceField);
        }
    }
}
