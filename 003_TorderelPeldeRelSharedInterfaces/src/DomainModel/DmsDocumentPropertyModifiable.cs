/*
 * The modifiable form of a DMS document property, with the datastore type its value converts to.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    /// <summary>
    /// Each ...Property member reads and writes the same protected backing value that the read-only
    /// getters of DmsDocumentProperty return. A change made here therefore shows at once through
    /// Name, StringValue and the other base getters.
    /// </summary>
    [Serializable]
    public class DmsDocumentPropertyModifiable : DmsDocumentProperty
    {
        public string NameProperty { get { return NameValue; } set { NameValue = value; } }

        public bool DataStoreInformationProperty { get { return DataStoreInformationValue; } set { DataStoreInformationValue = value; } }

        public object DatastoreValueProperty { get { return DatastoreValueValue; } set { DatastoreValueValue = value; } }

        public string StringValueProperty { get { return StringValueValue; } set { StringValueValue = value; } }

        public bool ModifiedProperty { get { return ModifiedValue; } set { ModifiedValue = value; } }

        /// <summary>
        /// DatastoreType exists only on this form. A reader holding a DmsDocumentProperty cannot
        /// see it without casting, for example through AsModifiable.
        /// </summary>
        public Type DatastoreType { get; set; }
    }
}
