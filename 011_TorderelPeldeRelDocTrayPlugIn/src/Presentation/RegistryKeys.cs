/*
 * Lowercase dotted keys naming the extension points for the index form and the company form.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class RegistryKeys
    {
        public const string IndexMaskExtensionPlugIn = "torderel.dmsdoctray.indexmask.extension";

        public const string CompanyMaskExtensionPlugIn = "torderel.dmsdoctray.companymask.extension";
    }
}
