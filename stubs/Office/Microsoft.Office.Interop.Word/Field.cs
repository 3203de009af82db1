// Stand-in for Microsoft Word (interop): one field.
namespace Microsoft.Office.Interop.Word
{
    public class Field
    {
        public WdFieldType Type { get; set; }
        public Range Code { get; set; }
        public Range Result { get; set; }

        public bool Update() { return true; }
    }
}
