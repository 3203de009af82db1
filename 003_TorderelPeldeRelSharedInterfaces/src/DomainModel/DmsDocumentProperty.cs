/*
 * One named property of a DMS document: its text value, its typed datastore value and whether it
 * belongs to the datastore and was changed. Readers see it read-only; the modifiable form
 * (DmsDocumentPropertyModifiable) is the one that is created and filled.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.DomainModel
{
    using System;

    [Serializable]
    public abstract class DmsDocumentProperty
    {
        public string Name { get { return NameValue; } }

        public bool DataStoreInformation { get { return DataStoreInformationValue; } }

        public object DatastoreValue { get { return DatastoreValueValue; } }

        public string StringValue { get { return StringValueValue; } }

        public bool Modified { get { return ModifiedValue; } }

        protected string NameValue { get; set; }

        protected bool DataStoreInformationValue { get; set; }

        protected object DatastoreValueValue { get; set; }

        protected string StringValueValue { get; set; }

        protected bool ModifiedValue { get; set; }

        public override string ToString()
        {
            return string.Format("{0}={1}", Name, StringValue);
        }
    }
}
