/*
 * Keys for locating the index, company and association mask presentations. Consumers get the value
 * rather than the member name, since consts are compiled into them.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Globals
{
    public static class LocatorKeys
    {
        public const string IndexMaskPresentation = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.IndexMaskPresentation";

        public const string CompanyMaskPresentation = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation";

        public const string AssociationMaskPresentation = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.AssociatioMaskPresentation";
    }
}
