/*
 * Two view keys: one for the company toolbar and one for the company selector.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class Commandbar
    {
        public const string CompanyToolBar = "View.CompanyToolbar";

        public const string CompanySelector = "View.CompanySelector";
    }
}
