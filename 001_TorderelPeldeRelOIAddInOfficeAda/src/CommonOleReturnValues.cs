/*
 * The OLE result codes the add-in compares against.
 */
namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
    internal static class CommonOleReturnValues
    {
        internal const int S_OK = 0;
    }
}
