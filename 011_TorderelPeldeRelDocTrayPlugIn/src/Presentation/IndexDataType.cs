/*
 * Upper-case string codes for four kinds of index data; as const values they are copied into each
 * calling assembly at compile time.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public static class IndexDataType
    {
        #region Constants

        public const string Association = "ASSOCIATION";

        public const string Taxclient = "TAXCLIENT";

        public const string Lawfile = "LAWFILE";

        public const string Record = "RECORD";

        #endregion Constants
    }
}
