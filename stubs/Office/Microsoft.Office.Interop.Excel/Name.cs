// Stand-in for Microsoft Excel (interop): one defined name.
namespace Microsoft.Office.Interop.Excel
{
    public class Name
    {
        public Range RefersToRange { get; set; }
    }
}
