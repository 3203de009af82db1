// Stand-in for Microsoft Word (interop): one form field.
namespace Microsoft.Office.Interop.Word
{
    public class FormField
    {
        public string Name { get; set; }
        public Range Result { get; set; }
    }
}
