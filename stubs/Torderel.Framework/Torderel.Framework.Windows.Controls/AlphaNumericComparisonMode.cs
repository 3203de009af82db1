// Stand-in for Torderel.Framework (WinForms "Extended" controls): how the grid compares text with digits.
namespace Torderel.Framework.Windows.Controls
{
    public enum AlphaNumericComparisonMode
    {
        None,
        AlphaBeforeNumeric
    }
}
