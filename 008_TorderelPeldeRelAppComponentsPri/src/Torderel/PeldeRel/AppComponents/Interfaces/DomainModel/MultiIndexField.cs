/*
 * One field that the multi-index dialog offers: its archive name, its caption, how it is edited
 * (control, value list, input rules, format) and the field handler (by type catalog key) that
 * fills and checks it.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexField
    {
        public string PhysicalName { get; set; }

        public string DisplayName { get; set; }

        public MultiIndexControlType ControlType { get; set; }

        public string ValueList { get; set; }

        public bool ValidateOnLeave { get; set; }

        public string BackendValueType { get; set; }

        public string FormatString { get; set; }

        public string InputMask { get; set; }

        public string InputChars { get; set; }

        public int InputLength { get; set; }

        public string FormatType { get; set; }

        public string HintResourceKey { get; set; }

        public string HintResourceHandlerKey { get; set; }

        public MultiIndexFieldHandler FieldHandler { get; set; }
    }
}
