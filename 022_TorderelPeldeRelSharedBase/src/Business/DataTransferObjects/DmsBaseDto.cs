/*
 * Base for every DTO. It keeps a bit-flag state from AlterStates, remembers the last reported
 * value of each public property setter, and reads the table name from the class attribute. Because
 * it derives from MarshalByRefObject, an instance passed across an application-domain boundary
 * travels as a proxy to one object rather than as a copy, so its state lives in one place. The
 * constructor seeds default values for all writable properties. NotifyMethodInvocation compares
 * reported setter arguments against those values and switches Modified and Unchanged. SetState,
 * RemoveState and ClearAll change flags directly, and SetState also reconciles contradicting
 * flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Reflection;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Base.Data.OpCodes;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Abstract base-class for all PeldeRel DTO-types.
    /// </summary>
    /// <remarks>
    /// This class is thought to serve as a place to hold general implementations for its derived types.
    /// It provides some basic functions which should be implemented by each DTO-type. Derived types
    /// of this class should not add other methods but could add their very own properties.
    /// </remarks>
    /// This implementation of a base-class should avoid being marshaled-by-value in situations
    /// where DTO-types effectivly appear in a remoting-context. In such a case a by-value-leaked
    /// DTO would loose any state-information applicated to its' state-modification-capabilities
    /// and therefore should not been sent across application-domain-boundaries.
    public abstract class DmsBaseDto : MarshalByRefObject, IDmsBaseDto, IMappingInfoProvider
    {
        /// <summary>
        /// Cached table name, filled on the first successful read of TableName.
        /// </summary>
        private string _tableName;
        /// <summary>
        /// Combined AlterStates flags of this instance.
        /// </summary>
        private AlterStates _alterState;
        /// <summary>
        /// Last known value per public setter, keyed by setter name such as set_Name. It stays null
        /// when the type has no writable public property, and NotifyMethodInvocation then does
        /// nothing.
        /// </summary>
        private IDictionary<string, object> _propertySetMethods;
        /// <summary>
        /// Construction parameters read by GetParameterValue; the CreationParams getter creates it
        /// empty on first read.
        /// </summary>
        private IDictionary<string, string> _creationParams;


        /// <summary>
        /// Initializes a new instance of the <see cref="DmsBaseDto" /> class.
        /// </summary>
        protected DmsBaseDto()
        {
            // A new DTO starts as created, synchronized and unchanged. The first reported value
            // change clears Unchanged and adds Modified.
            _alterState = AlterStates.Created | AlterStates.Synchronized | AlterStates.Unchanged;

            // GetType() already returns the concrete derived type here, so the properties declared
            // by the actual DTO are included in the snapshot.
            PreparePropertyInfo();
        }


        /// <summary>
        /// Gets a value indicating whether this instance is modified.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is modified; otherwise, <c>false</c>.
        /// </value>
        public bool Modified
        {
            get { return HasState(AlterStates.Modified); }
        }

        /// <summary>
        /// This Method gets you the value for a given key out of a dictionary for construction parameters
        /// </summary>
        /// <param name="parameterKey">Dictionary key for looking up the value</param>
        /// <returns>Value or null if the dictionary is empty or the key is invalid or not found</returns>
        public string GetParameterValue(string parameterKey)
        {
            string parameter = null;

            // Returns null for a null or empty key and for a key that is absent. Matching uses the
            // comparer of whichever dictionary is assigned, and for the default dictionary that
            // comparison is case-sensitive.
            if (!string.IsNullOrEmpty(parameterKey) && CreationParams != null && CreationParams.ContainsKey(parameterKey))
            {
                parameter = CreationParams[parameterKey];
            }

            return parameter;
        }

        /// <summary>
        /// Gets the name of the corresponding table.
        /// </summary>
        /// <value>
        /// The name of the corresponding table.
        /// </value>
        /// <remarks>
        /// The table-name would not be specified by a DTO-derived type. Each type receives it's table-
        /// name on initialization-time according to its' class-attribute annotation. If this attribute
        /// is not set, reading the table-name fails with an <see cref="ArgumentException" />.
        /// </remarks>
        public string TableName
        {
            get
            {
                if (string.IsNullOrEmpty(_tableName))
                {
                    // GetTableName runs only while the cache is empty, so the attribute is looked
                    // up once per instance after a successful read.
                    _tableName = LazyInitializer.EnsureInitialized(ref _tableName, GetTableName);
                }

                return _tableName;
            }
        }

        /// <summary>
        /// Determines whether the object state is the provided state.
        /// </summary>
        /// <param name="alterState">The state which should be participicated.</param>
        /// <returns>True if the current has the same state like the provided state, otherwise false.</returns>
        public bool HasState(AlterStates alterState)
        {
            bool result;

            // NormalState counts as always present, so HasState(NormalState) is true in every
            // state.
            if (alterState != AlterStates.NormalState)
            {
                // Every requested bit must be set. For example, with Created|Synchronized stored,
                // HasState(Created) is true but HasState(Created|Modified) is false.
                result = ((_alterState & alterState) == alterState);
            }
            else
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Sets the current modification-state of the object.
        /// </summary>
        /// <param name="alterState">The state which should be set.</param>
        public void SetState(AlterStates alterState)
        {
            // NormalState is ignored here and cannot be added; ClearAll is the way back to it.
            if (alterState != AlterStates.NormalState)
            {
                _alterState |= alterState;

                // Reconciles the flags against the value just ORed in, possibly removing or adding
                // other flags.
                AdjustStateConsistency(alterState);
            }
        }

        /// <summary>
        /// Removes the current modified-state of the object.
        /// </summary>
        /// <param name="alterState">the state which should be removed.</param>
        public void RemoveState(AlterStates alterState)
        {
            if (alterState != AlterStates.NormalState)
            {
                // Clears exactly the given bits and, unlike SetState, adjusts no other flag.
                _alterState &= ~alterState;
            }
        }

        /// <summary>
        /// Clears the present modification-state of the object.
        /// </summary>
        public void ClearAll()
        {
            // Drops every flag, including Created and Synchronized, not only Modified.
            _alterState = AlterStates.NormalState;
        }

        /// <summary>
        /// Notifies the state of this instance for alteration which was caused by a property set-method invocation.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <param name="parameters">The parameters.</param>
        public void NotifyMethodInvocation(MethodInfo method, params object[] parameters)
        {
            // Only setters found by PreparePropertyInfo are tracked, and only the first argument
            // is compared, which for a plain property setter is the new value.
            if ((method != null) && (_propertySetMethods != null) && (parameters != null) && (parameters.Length > 0) && (_propertySetMethods.ContainsKey(method.Name)))
            {
                object propertyValue;

                propertyValue = parameters[0];

                // object.Equals compares boxed value types and strings by value. For example, with
                // a seeded 0 for an int, a reported 5 marks the DTO modified and stores 5; a
                // second report of 5 changes nothing.
                if (!object.Equals(_propertySetMethods[method.Name], propertyValue))
                {
                    // Nothing here clears Modified again. A later report of the original value
                    // differs from the stored one and sets Modified once more.
                    SetState(AlterStates.Modified);
                    RemoveState(AlterStates.Unchanged);

                    _propertySetMethods[method.Name] = propertyValue;
                }
            }
        }


        /// <summary>
        /// Gets or sets the additional creation-parameters of the current object.
        /// </summary>
        protected IDictionary<string, string> CreationParams
        {
            get
            {
                if (_creationParams == null)
                {
                    // The setter may store null, and the next read then creates a new empty
                    // dictionary.
                    _creationParams = LazyInitializer.EnsureInitialized(ref _creationParams, () => new Dictionary<string, string>());
                }

                return _creationParams;
            }
            set
            {
                _creationParams = value;
            }
        }


        private string GetTableName()
        {
            string val = null;

            // The recording scope wraps the lookup so the found name, or the missing-attribute
            // message, is logged under the concrete type name.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Debug, DomainModelModule.GetTableName, this.GetType().Name))
            {
                // The inherit argument is false, so a class derived from a DTO must carry its own
                // DmsDataModelTableName attribute.
                var attributes = this.GetType().GetCustomAttributes(typeof(DmsDataModelTableNameAttribute), false);

                if (attributes.Length > 0)
                {
                    var attribute = attributes[0] as DmsDataModelTableNameAttribute;

                    if (attribute != null)
                    {
                        val = attribute.TableName;

                        scope.RecordInformation(val);
                    }
                }
                else
                {
                    scope.RecordInformation("ERROR: table-name-attribute NOT set");

                    // The exception is thrown inside the using block, so the scope is still
                    // disposed. _tableName stays null, and the next read of TableName tries again.
                    throw new ArgumentException("table-name-attrbuet NOT set");
                }
            }

            return val;
        }

        private void AdjustStateConsistency(AlterStates masterState)
        {
            if (masterState != AlterStates.NormalState)
            {
                // Deleted is checked first. A value carrying both Deleted and Created therefore
                // only removes Created and skips the other branches.
                if ((masterState & AlterStates.Deleted) == AlterStates.Deleted)
                {
                    RemoveState(AlterStates.Created);
                }
                else if ((masterState & AlterStates.Created) == AlterStates.Created)
                {
                    // Created drops Deleted and adds Synchronized through a nested SetState call.
                    RemoveState(AlterStates.Deleted);
                    SetState(AlterStates.Synchronized);
                }
                else if ((masterState & AlterStates.Updated) == AlterStates.Updated)
                {
                    // Updated is considered only when neither Deleted nor Created is in the value,
                    // and it removes Synchronized.
                    RemoveState(AlterStates.Synchronized);
                }
            }
        }


        private void PreparePropertyInfo()
        {
            // Only public instance properties are scanned. The inherited Modified and TableName
            // have no setter and are skipped below.
            PropertyInfo[] properties = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);

            if (properties.Length > 0)
            {
                foreach (PropertyInfo propertyInfo in properties)
                {
                    // GetSetMethod() without arguments returns only a public setter. A property
                    // whose setter is not public therefore yields null and is left untracked.
                    if (propertyInfo.CanWrite == true)
                    {
                        if (_propertySetMethods == null)
                        {
                            _propertySetMethods = new Dictionary<string, object>();
                        }

                        MethodInfo setMethod = propertyInfo.GetSetMethod();

                        if (setMethod != null)
                        {
                            // Seeds the entry with the type's default value, for example 0 for
                            // int, DateTime.MinValue for DateTime, and null for string or an
                            // interface such as IArea.
                            _propertySetMethods.Add(setMethod.Name,
                                GetDefaultValue(propertyInfo.PropertyType));
                        }
                    }
                }
            }
        }

        private object GetDefaultValue(Type propertyType)
        {
            object sampleValue = null;

            if ((propertyType != null) && propertyType.IsValueType)
            {
                // Activator.CreateInstance on a value type yields its zero value, which matches
                // what an auto-property holds before its first assignment.
                sampleValue = Activator.CreateInstance(propertyType);
            }

            return sampleValue;
        }
    }
}
