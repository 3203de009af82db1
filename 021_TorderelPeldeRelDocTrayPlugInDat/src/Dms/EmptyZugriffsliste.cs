/*
 * Provides an IZugriffsliste placeholder whose ID and Description always return empty strings, so
 * callers get a non-null value with no data behind it.
 */

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
  internal class EmptyZugriffsliste : IZugriffsliste
  {
    #region IZugriffsliste Member

    public string ID
    {
      get
      {
        return string.Empty;
      }
    }

    public string Description
    {
      get
      {
        return string.Empty;
      }
    }

    #endregion IZugriffsliste Member
  }
}
