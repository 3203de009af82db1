/*
 * Match modes: None is 0, and StartsWith through Identical take the values 1 to 4.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public enum DmsDropDownSearchStrategy
    {
        None = 0,
        StartsWith,
        Contains,
        ContainsAlphanumeric,
        Identical,
        NotSearchable,
        ByNumberAndDescription,
        ByDescriptionAndNumber,
        Starts = StartsWith,
        StringComparer = Identical
    }
}
