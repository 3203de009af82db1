/*
 * Holds the name used for the serialized container stored as a native document property.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants
{
    public static class NativeDocumentProperty
    {
        public const string SerializedContainerName = "DvApplicationContext";
    }
}
