/*
 * Casts from the public domain-model types to their internal or modifiable sides.
 */
namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

    /// <summary>
    /// Each method is a plain cast with no conversion, so it throws InvalidCastException when the
    /// object does not also implement the internal or modifiable type. A null argument comes back
    /// as null.
    /// </summary>
    public static class DmsDomainModelExtensions
    {
        public static IDmsDocumentInternal AsDmsDocumentInternal(this IDmsDocument document)
        {
            return (IDmsDocumentInternal)document;
        }

        public static IDmsDocumentPropertiesInternal AsDmsDocumentPropertiesInternal(this IDmsDocumentProperties properties)
        {
            return (IDmsDocumentPropertiesInternal)properties;
        }

        /// <summary>
        /// A property created as any other subclass of DmsDocumentProperty fails this cast and is
        /// not copied into a modifiable one.
        /// </summary>
        public static DmsDocumentPropertyModifiable AsModifiable(this DmsDocumentProperty property)
        {
            return (DmsDocumentPropertyModifiable)property;
        }
    }
}
