/*
 * A multi-index field with the value the user gave it: the text, the object it was chosen from
 * (a list row, a data object or a tree entry), whether it is hidden, and a hint.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    using System.Data;

    public class MultiIndexValueField : MultiIndexField
    {
        public MultiIndexValueField()
        {
        }

        public MultiIndexValueField(MultiIndexField field)
        {
            PhysicalName = field.PhysicalName;
            DisplayName = field.DisplayName;
            ControlType = field.ControlType;
            ValueList = field.ValueList;
            ValidateOnLeave = field.ValidateOnLeave;
            BackendValueType = field.BackendValueType;
            FormatString = field.FormatString;
            InputMask = field.InputMask;
            InputChars = field.InputChars;
            InputLength = field.InputLength;
            FormatType = field.FormatType;
            HintResourceKey = field.HintResourceKey;
            HintResourceHandlerKey = field.HintResourceHandlerKey;
            FieldHandler = field.FieldHandler;
        }

        public string Value { get; set; }

        public object ValueObject { get; set; }

        public DataRow DataObject { get; set; }

        public MultiIndexHierarchicalDataItem HierarchicalDataObject { get; set; }

        public bool Hidden { get; set; }

        public string Hint { get; set; }

        public string GetCurrentValue()
        {
            return Value;
        }
    }
}
