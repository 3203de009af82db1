/*
 * The client number of a browse row: the records keep it as text, the rows as a number. A null or
 * non-numeric text gives no number, so the row shows the field empty instead of 0 and one such
 * record does not abort the whole list.
 */
namespace Torderel.PeldeRel.AppComponents.Business.DataBrowseDialog
{
    internal static class DataBrowseClientNumber
    {
        internal static int? Parse(string clientNumber)
        {
            int number;
            return int.TryParse(clientNumber, out number) ? number : (int?)null;
        }
    }
}
