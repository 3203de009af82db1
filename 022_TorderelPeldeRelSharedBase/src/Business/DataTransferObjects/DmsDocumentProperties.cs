/*
 * Holds the named property values of one document and changes them under the parent document's
 * write guard. Entries sit in a dictionary keyed by the upper-cased name, so Exists, the indexer,
 * SetPropertyValue and GetPropertyValue ignore letter case. SetDocumentParent must be called
 * before SetPropertyValue. That method checks the parent's IsDocumentModifiable, runs an optional
 * validation routine, stores the text, flags the property modified and, for datastore-backed
 * properties, derives the typed datastore value. SetDocumentPropertySequence loads copies of a
 * property list, while AddOrUpdate stores the given instance itself. Change flags are kept on each
 * property; the DmsBaseDto state is not touched here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;

using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// DTO-type which implements the <see cref="IDmsDocumentProperties" /> interface.
    /// </summary>
    [DmsDtoAttribute(typeof(IDmsDocumentProperties))]
    public sealed class DmsDocumentProperties : DmsBaseDto, IDmsDocumentProperties, IDmsDocumentPropertiesInternal, IInitializable
    {
        /// <summary>
        /// Maps the upper-cased name to its property; created empty on first access through
        /// DocPropertySequence.
        /// </summary>
        private IDictionary<string, DmsDocumentProperty> _docPropertySequence;
        /// <summary>
        /// Validation routines keyed by exact property name, built on first use.
        /// </summary>
        private IReadOnlyDictionary<string, Func<string, string>> _docPropertyValidation;


        /// <summary>
        /// Initializes a new instance of the DmsDocumentProperties class
        /// </summary>
        public DmsDocumentProperties()
        {
        }

        /// <summary>
        /// Enables indexer access to a document-properties-sequence.
        /// </summary>
        /// <param name="propertyName">the name of the doc-property to be accessed</param>
        /// <returns>the requested doc-property of the type <see cref="DmsDocumentProperty" /> or <c>null</c></returns>
        /// <exception cref="KeyNotFoundException">if no such doc-property exists</exception>
        public DmsDocumentProperty this[string propertyName]
        {
            get
            {
                DmsDocumentProperty docProperty = null;

                // A null or empty name returns null without throwing; only a non-empty unknown
                // name raises KeyNotFoundException.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    if (!this.Exists(propertyName))
                    {
                        throw new KeyNotFoundException(string.Format(CultureInfo.CurrentCulture, "requested document-property {0} does NOT exist!",
                                                                     propertyName));
                    }

                    // MakeKey upper-cases the name, so this["title"] and this["TITLE"] reach the
                    // same entry.
                    docProperty = DocPropertySequence[MakeKey(propertyName)];
                }

                return docProperty;
            }
            set
            {
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // The setter can only replace an existing entry, never add one. It skips
                    // validation, the modifiable-document check and the Modified flag that
                    // SetPropertyValue applies. The stored key stays the same even if the new
                    // object's Name differs.
                    if (!this.Exists(propertyName))
                    {
                        throw new KeyNotFoundException(string.Format("requested document-property {0} does NOT exist!", propertyName));
                    }

                    DocPropertySequence[MakeKey(propertyName)] = value;
                }
            }
        }


        /// <summary>
        /// Gets the parent object of the doc-properties
        /// </summary>
        private IDmsDocument Parent
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the sequence of doc-properties
        /// </summary>
        /// <remarks>
        /// In case a new sequence has to be set into the according member (<see cref="SetDocumentPropertySequence" />),
        /// this property would be utilized for deferred instantiation within the DTO.
        /// </remarks>
        private IDictionary<string, DmsDocumentProperty> DocPropertySequence
        {
            // Because of lazy creation, the indexer, Exists and enumeration work on an empty set
            // before any sequence is loaded.
            get { return _docPropertySequence ?? (_docPropertySequence = new Dictionary<string, DmsDocumentProperty>()); }
        }


        /// <summary>
        /// Gets the document-property-validation routines.
        /// </summary>
        private IReadOnlyDictionary<string, Func<string, string>> DocPropertyValidation
        {
            get
            {
                if (_docPropertyValidation == null)
                {
                    // Each delegate is bound to this instance. Another property is validated by
                    // adding its exact Name here with a routine that takes the text value and
                    // returns the value to store.
                    _docPropertyValidation = new Dictionary<string, Func<string, string>>
                    {
                        { "NativeName", ValidateNativeName }
                    };
                }

                return _docPropertyValidation;
            }
        }


        /// <summary>
        /// Determines whether the specified doc-property-name exists within the known doc-property-sequence
        /// </summary>
        /// <param name="propertyName">name of the doc-property to test for its content</param>
        /// <returns>true if the named doc-property exists, otherwise false</returns>
        /// <remarks>
        /// If this procedure encounts either <code>null</code> or an empty name, it would simply return
        /// <code>false</code>
        /// </remarks>
        public bool Exists(string propertyName)
        {
            bool exists = false;

            if (!String.IsNullOrEmpty(propertyName))
            {
                exists = DocPropertySequence.ContainsKey(MakeKey(propertyName));
            }

            return exists;
        }

        /// <summary>
        /// Sets the value of the specified doc-property
        /// </summary>
        /// <param name="propertyKey">key of the doc-property to be set</param>
        /// <param name="propertyValue">value of the doc-property to be set</param>
        /// <exception cref="ArgumentNullException">thrown if the provided doc-property-key is <c>null</c> or empty</exception>
        /// <exception cref="Interfaces.DmsBusinessException">thrown if the requested doc-property does NOT exist</exception>
        /// <exception cref="Interfaces.DmsBusinessException">thrown if this operation caused any other kind of error</exception>
        public void SetPropertyValue(string propertyKey, string propertyValue)
        {
            // This check sits outside the try block, so a missing key surfaces as
            // ArgumentNullException and is not wrapped.
            if (String.IsNullOrEmpty(propertyKey) == true)
            {
                throw new ArgumentNullException("propertyKey", "property-key is <null>");
            }

            try
            {
                // Parent must have been set through SetDocumentParent. A read-only parent makes
                // the call fail before any value is touched.
                if (GuardModifiableDocument())
                {
                    if (DocPropertySequence.ContainsKey(MakeKey(propertyKey)))
                    {
                        DmsDocumentProperty docProperty = DocPropertySequence[MakeKey(propertyKey)];

                        // Set propertyValue
                        SetDocumentPropertyValue(docProperty, propertyValue);
                    }
                    else
                    {
                        // Both business exceptions thrown in this block are caught below and
                        // rethrown wrapped, so callers find the specific message in
                        // InnerException.
                        throw new DmsBusinessException(string.Format("doc-property {0} does NOT exist", propertyKey));
                    }
                }
                else
                {
                    throw new DmsBusinessException("current document is readonly!");
                }
            }
            catch (Exception ex)
            {
                // Every failure inside the try, including errors from validation or type
                // conversion, ends up as a DmsBusinessException naming the key, with the original
                // as InnerException.
                throw new DmsBusinessException(string.Format("Set doc-property-value {0}", propertyKey), ex);
            }
        }

        /// <summary>
        /// Gets the value of the specified doc-property
        /// </summary>
        /// <param name="propertyKey">key of the doc-property to be retrieved</param>
        /// <returns>the value of the requested doc-property</returns>
        /// <exception cref="ArgumentNullException">thrown if the provided doc-property-key is <c>null</c> or empty</exception>
        /// <exception cref="DmsBusinessException">thrown if the requested doc-property does NOT exist</exception>
        /// <exception cref="DmsBusinessException">thrown if this operation caused any other kind of error</exception>
        public string GetPropertyValue(string propertyKey)
        {
            if (String.IsNullOrEmpty(propertyKey) == true)
            {
                throw new ArgumentNullException("propertyKey", "NO property-key has been given!");
            }

            try
            {
                // Returns the property's text value, not the converted datastore value. A missing
                // entry is reported through the wrapped DmsBusinessException.
                if (DocPropertySequence.ContainsKey(MakeKey(propertyKey)))
                {
                    return DocPropertySequence[MakeKey(propertyKey)].StringValue;
                }
                else
                {
                    throw new DmsBusinessException(string.Format("doc-property {0} does NOT exist", propertyKey));
                }
            }
            catch (Exception ex)
            {
                throw new DmsBusinessException(string.Format("Get doc-property-value {0}", propertyKey), ex);
            }
        }

        /// <summary>
        /// Gets all doc-properties as a sequence. This method would thought to be a preparation
        /// for the enumeration of doc-properties.
        /// </summary>
        /// <returns>the sequential enumeration of doc-properties</returns>
        public IEnumerator<DmsDocumentProperty> GetEnumerator()
        {
            // Values come out in the dictionary's enumeration order. Changing the set while a
            // caller enumerates makes Dictionary throw InvalidOperationException on the next step.
            foreach (KeyValuePair<string, DmsDocumentProperty> property in DocPropertySequence)
            {
                yield return property.Value;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Sets the additional creation-parameters of the current object.
        /// </summary>
        public void SetCreationParams(IDictionary<string, string> creationParams)
        {
            // Replaces the whole parameter dictionary inherited from DmsBaseDto, so
            // GetParameterValue then reads from the given instance. Null is allowed and reads back
            // as a new empty dictionary.
            CreationParams = creationParams;
        }

        /// <summary>
        /// Sets the doc-properties to the dto
        /// </summary>
        /// <param name="docProperties">sequence of doc-properties</param>
        /// <param name="additive">if <code>true</code>, the given doc-properties will be added to the existing one,
        /// otherwise an existing one would be replaced wth the new one</param>
        /// <exception cref="ArgumentNullException">thrown if the provided doc-properties do not exist</exception>
        public void SetDocumentPropertySequence(IEnumerable<DmsDocumentProperty> docProperties, bool additive = false)
        {
            if (docProperties == null)
            {
                throw new ArgumentNullException("docProperties", "NO doc-properties-sequence given");
            }

            using (DmsRecorder.RecordScope(Reasons.Debug, DomainModelModule.SetDocumentPropertySequence, null))
            {
                // Non-additive mode empties the set first, so the result holds only the given
                // properties.
                if (!additive)
                {
                    DocPropertySequence.Clear();
                }

                foreach (DmsDocumentProperty docProperty in docProperties)
                {
                    // Names are compared through MakeKey, so of Title and TITLE the first one wins
                    // and the later one is dropped. The same applies in additive mode to an entry
                    // that already exists. Nameless properties are skipped.
                    if (!String.IsNullOrEmpty(docProperty.Name) && !DocPropertySequence.ContainsKey(MakeKey(docProperty.Name)))
                    {
                        // Only a doc-property with a name which is not already in the collection will be added
                        DmsDocumentPropertyModifiable newDocProperty = new DmsDocumentPropertyModifiable
                        {
                            NameProperty = docProperty.Name,
                            DataStoreInformationProperty = docProperty.DataStoreInformation,
                            DatastoreType = docProperty.AsModifiable().DatastoreType,
                            DatastoreValueProperty = docProperty.DatastoreValue,
                            StringValueProperty = docProperty.StringValue,
                            ModifiedProperty = docProperty.Modified
                        };

                        // A copy is stored, so later changes to the caller's object do not reach
                        // this set; its Modified flag is carried over as it was.
                        DocPropertySequence.Add(MakeKey(docProperty.Name), newDocProperty);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the parent document to the doc-proeprties (since it constitutes a side-dependency!)
        /// </summary>
        /// <param name="document">document of which the doc-properties belog to</param>
        public void SetDocumentParent(IDmsDocument document)
        {
            // Only GuardModifiableDocument reads Parent.
            Parent = document;
        }

        /// <summary>
        /// Adds or updates the given doc-property
        /// </summary>
        /// <param name="docProperty">the doc-property</param>
        /// <exception cref="ArgumentNullException">thrown if the provided doc-properties do not exist</exception>
        /// <exception cref="MemberAccessException">thrown if the name of the relevant doc-prop is empty</exception>
        public void AddOrUpdate(DmsDocumentProperty docProperty)
        {
            if (docProperty == null)
            {
                throw new ArgumentNullException("docProperty", "NO doc-property specified!");
            }

            if (String.IsNullOrEmpty(docProperty.Name))
            {
                throw new MemberAccessException("NO name given for doc-prop!");
            }

            // The old entry is removed first, so a name differing only in case still replaces it.
            // Unlike SetDocumentPropertySequence, the given object itself is stored rather than a
            // copy, and its Modified flag is left as it is.
            if (Exists(docProperty.Name))
            {
                DocPropertySequence.Remove(MakeKey(docProperty.Name));
            }

            DocPropertySequence.Add(MakeKey(docProperty.Name), docProperty);
        }


        private string MakeKey(string name)
        {
            string key = null;

            if (!String.IsNullOrEmpty(name))
            {
                // Upper-casing follows the thread's current culture, so the same name can give a
                // different key under another culture. A null or empty name yields a null key.
                key = name.ToUpper(CultureInfo.CurrentCulture);
            }

            return key;
        }


        private void SetDocumentPropertyValue(DmsDocumentProperty docProperty, string propertyValue)
        {
            if (docProperty == null)
            {
                throw new ArgumentNullException("docProperty", "NO doc-property given");
            }

            // The lookup uses the property's own Name, not the upper-cased key, so only a property
            // named exactly NativeName is validated.
            if (DocPropertyValidation.ContainsKey(docProperty.Name))
            {
                propertyValue = DocPropertyValidation[docProperty.Name](propertyValue);
            }

            // Set value and state-data
            docProperty.AsModifiable().StringValueProperty = propertyValue;
            // Modified is set even when the new text equals the old one.
            docProperty.AsModifiable().ModifiedProperty = true;

            // Only properties which belong to the Datastore will be synchronized...
            if (docProperty.DataStoreInformation == true)
            {
                // Properties without datastore information keep their previous datastore value.
                SynchronizeDatastoreValue(docProperty, propertyValue);
            }
        }

        private void SynchronizeDatastoreValue(DmsDocumentProperty docProperty, string propertyValue)
        {
            if (docProperty == null)
            {
                throw new ArgumentNullException("docProperty", "NO doc-property given");
            }

            // Only a type different from <code>null</code> needs to be synchronized...
            if (docProperty.AsModifiable().DatastoreType != null)
            {
                // Nothing happens when DatastoreType is null. Otherwise a null text, which
                // includes an empty NativeName after validation, is stored as DBNull.Value, the
                // ADO.NET marker for database NULL. Text that the datastore type already accepts,
                // such as with string or object, is stored as is. Anything else, for example "42"
                // with an int datastore type, goes through the IDmsTypeConverter from
                // DmsServiceProvider, and its exceptions reach SetPropertyValue wrapped.
                if (propertyValue == null)
                {
                    docProperty.AsModifiable().DatastoreValueProperty = DBNull.Value;
                }
                else if (docProperty.AsModifiable().DatastoreType.IsInstanceOfType(propertyValue))
                {
                    // The types are compatible, thus the datastore-value needs only to be stored...
                    docProperty.AsModifiable().DatastoreValueProperty = propertyValue;
                }
                else
                {
                    // Provide the type-converter...
                    IDmsTypeConverter converter = DmsServiceProvider.GetService<IDmsTypeConverter>();

                    // The types are not compatible, thus it needs to be converted...
                    docProperty.AsModifiable().DatastoreValueProperty = converter.ConvertTo(propertyValue, docProperty.AsModifiable().DatastoreType);
                }
            }
        }

        private bool GuardModifiableDocument()
        {
            // The parent's flag is read on every call, so a document switched to read-only blocks
            // later writes immediately.
            return Parent.AsDmsDocumentInternal().IsDocumentModifiable;
        }


        #region Validation-routines

        private string ValidateNativeName(string propertyValue)
        {
            string validatedValue = null;

            // Null and empty input both return null.
            if (!string.IsNullOrEmpty(propertyValue))
            {
                // Keeps at most 50 characters. A 60-character name keeps characters 0 to 49, and a
                // 50-character one passes unchanged.
                if (propertyValue.Length > 50)
                {
                    validatedValue = propertyValue.Substring(0, 50);
                }
                else
                {
                    validatedValue = propertyValue;
                }
            }

            return validatedValue;
        }

        #endregion
    }
}
