/*
 * Default is 0, LawFileNumberComparer, which IBrowseLawfile.RegisterNummer uses, is 1, and
 * NumericalStringComparer is 2.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public enum DmsSortComparer
    {
        Default = 0,
        LawFileNumberComparer,
        NumericalStringComparer,
        None = Default,
        LawfileNumberInverted = LawFileNumberComparer,
        NumericValue = NumericalStringComparer
    }
}
