/*
 * Extends the assignment record with the law-file number, location and current flag, which the
 * law-file lookup copies from its input.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Assignment
{
  internal class LawfileAssignment : ComfortAssignment, ILawfileAssignment, IComfortAssignment
  {
    public string LawfileNumber { get; set; }

    public int LawfileLocation { get; set; }

    public bool IsCurrent { get; set; }
  }
}
