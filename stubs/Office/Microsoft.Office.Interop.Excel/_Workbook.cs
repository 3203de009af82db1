// Stand-in for Microsoft Excel (interop): the workbook interface that the workbook events hand over.
namespace Microsoft.Office.Interop.Excel
{
    public interface _Workbook
    {
        string FullName { get; }
        string Name { get; }
        bool IsInplace { get; }
    }
}
