namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// This interface provides functions to serialize and deserialize the Saperion
    /// mask containing document meta informations.
    /// </summary>
    public interface IDmsMaskSerializerService
    {
        /// <summary>
        /// Serializes the mask information of a nativbe Saperion mask.
        /// </summary>
        /// <param name="nativeMask">The native mask.</param>
        /// <returns>The serialized mask model.</returns>
        PeldeRelMaskModel SerializeMaskInformation(IMask nativeMask);
    }
}
