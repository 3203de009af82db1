// Stand-in for Torderel.Framework (WinForms "Extended" controls): when the grid computes its summaries.
namespace Torderel.Framework.Windows.Controls
{
    public enum CalcFrequency
    {
        DuringDataRetrieval,
        Realtime
    }
}
