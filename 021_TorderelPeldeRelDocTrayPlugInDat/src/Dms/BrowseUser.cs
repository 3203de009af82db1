namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    internal class BrowseUser
    {
    }
}
