/*
 * Stands in as an IBetreff whose ID and Description both return empty strings, giving callers a
 * non-null value when no entry is set.
 */

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
  internal class EmptyBetreff : IBetreff
  {
    #region IBetreff Member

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

    #endregion IBetreff Member
  }
}
