/*
 * Represents one document. Most of its mapped values (name, unique id, the SYS columns) are read
 * and written through a lazily built properties object instead of fields. That properties object
 * is created on first use from CreationParams, falling back to the archive context, and is linked
 * back to this document. Whether the document may be changed is computed once, cached, and
 * mirrored into ReadOnly. Disposal releases the native document handle: explicit Dispose calls
 * IDisposable.Dispose, while the finalizer only performs a final COM release.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime;
using System.Runtime.InteropServices;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
    /// <summary>
    /// Default implementation of a Torderel.PeldeRel.Shared.Interfaces.DomainModel.IDmsDocument
    /// </summary>
    [DmsDto(typeof (IDmsDocument))]
    public sealed class DmsDocument : DmsBaseDto, IDmsDocument, IDmsDocumentInternal
    {
        /// <summary>
        /// Null until Properties is first read; after that it is never rebuilt, so creation
        /// parameters must be supplied before anything touches Properties.
        /// </summary>
        private IDmsDocumentProperties _docProperties;
        /// <summary>
        /// Null means not yet evaluated; once filled, later changes to ReadOnly, XhDoc, XxSysId or
        /// CreationParams no longer affect IsDocumentModifiable.
        /// </summary>
        private bool? _consideredModifiable;

        /// <summary>
        /// Initializes a new instance of the <see cref="DmsDocument"/>, which represents a infotray-document.
        /// </summary>
        public DmsDocument()
        {
            // A new document starts read-only and without a lock; ReadOnly is overwritten the
            // first time IsDocumentModifiable is read.
            ReadOnly = true;
            OwnsLock = false;
        }

        /// <summary>
        /// This destructor will run only if the the Dispose method does not get called.
        /// It gives your base class the opportunity to finalize.
        /// </summary>
        ~DmsDocument()
        {
            // Passing false sends cleanup down the COM-only branch, so a managed IDisposable
            // native document is not touched here.
            Dispose(false);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is read only.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is read only; otherwise, <c>false</c>.
        /// </value>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the name of the native document
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            // Even this simple getter forces creation of the properties object on first use.
            get { return Properties.GetPropertyValue("NativeName"); }
            set { Properties.SetPropertyValue("NativeName", value); }
        }

        /// <summary>
        /// Gets the document Subject/'Betreff'... if not set, the Booking-Text will be returned if available...
        /// </summary>
        /// <value>The subject.</value>
        public string Subject
        {
            get
            {
                // BETREFF wins whenever the key exists, even with an empty value; BUCHUNGSTEXT is
                // used only when BETREFF is absent, and null is returned when neither exists.
                string retVal = null;
                if (Properties.Exists("BETREFF"))
                    retVal = Properties.GetPropertyValue("BETREFF");
                else if (Properties.Exists("BUCHUNGSTEXT"))
                    retVal = Properties.GetPropertyValue("BUCHUNGSTEXT");
                return retVal;
            }
        }

        /// <summary>
        /// Gets or sets the name of the native file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileFullName
        {
            get { return Properties.GetPropertyValue("NativeFileFullName"); }
            // Any assignment throws, so the file path can only come from the NativeFileFullName
            // property.
            set { throw new DmsBusinessException("Setting this property is NOT supported!"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is a link.
        /// </summary>
        /// <value><c>true</c> if this instance is a link; otherwise, <c>false</c>.</value>
        public bool IsLink { get; set; }

        /// <summary>
        /// Gets or sets the native document reference
        /// </summary>
        /// <value>The native document.</value>
        public object NativeDocument { get; set; }

        /// <summary>
        /// The single Torderel.PeldeRel.Shared.Interfaces.IDmsProperty's hold by this DmsDocument would be called 'overwritten'... 
        /// ... i.e. non-setted properties will not overwrite any existing values of datamodel-properties.
        /// </summary>
        public bool IndexTableDataWins { get; set; }

        /// <summary>
        /// Defines whether the document is considered writable.
        /// </summary>
        public bool IsDocumentModifiable
        {
            get
            {
                // The result is false unless an evaluation below yields a value.
                var modifiable = false;
                if (!_consideredModifiable.HasValue)
                {
                    // Only on this first evaluation is ReadOnly set to the inverse; e.g. a
                    // document with no XhDoc, XxSysId 0 and CtxtDocumentModifiable "True" yields
                    // true and ReadOnly becomes false.
                    _consideredModifiable = IsDocumentConsideredModifiable();
                    if (_consideredModifiable.HasValue)
                    {
                        modifiable = _consideredModifiable.Value;
                        ReadOnly = !modifiable;
                    }
                }
                else
                {
                    // Later reads return the cached value without touching ReadOnly.
                    modifiable = _consideredModifiable.Value;
                }

                return modifiable;
            }
        }
        
        /// <summary>
        /// Defines whether the lock for the primary document is taken by the DMS object model or not.
        /// </summary>
        public bool OwnsLock { get; set; }

        /// <summary>
        /// xhdoc number (hexnumbers) for the document
        /// </summary>
        [DmsDataModelMapping("XHDOC")]
        public string XhDoc { get; set; }

        /// <summary>
        /// Unique document id (normally xhdoc)
        /// </summary>
        [DmsDataModelMapping("UNIQUE_DOK_ID")]
        public string UniqueDocId
        {
            // Although mapped by attribute, the value is stored in Properties under the same
            // column name, not in a field.
            get { return Properties.GetPropertyValue("UNIQUE_DOK_ID"); }
            set { Properties.SetPropertyValue("UNIQUE_DOK_ID", value); }
        }

        /// <summary>
        /// xdoc number of the document
        /// </summary>
        [DmsDataModelMapping("XXSYSID")]
        public int XxSysId { get; set; }

        public int LeafPosition { get; set; }
        public string LeafUid { get; set; }

        /// <summary>
        /// Gets the properties of this document (DMS-Datamodel or/and additional file-properties).
        /// </summary>
        /// <value>The document properties.</value>
        public IDmsDocumentProperties Properties
        {
            // Built on first access via GetDocumentPropertiesForContext and then reused for the
            // lifetime of this document.
            get { return _docProperties ?? (_docProperties = GetDocumentPropertiesForContext()); }
        }

        /// <summary>
        /// Gets or sets the type of the system-document.
        /// </summary>
        /// <value>The system-document-type.</value>
        [DmsDataModelMapping("SYSDOCTYPES")]
        public string SysDocTypes
        {
            get { return Properties.GetPropertyValue("SYSDOCTYPES"); }
            set { Properties.SetPropertyValue("SYSDOCTYPES", value); }
        }


        /// <summary>
        /// Gets the timestamp of this document.
        /// </summary>
        /// <value>The timestamp.</value>
        [DmsDataModelMapping("SYSTIMESTAMP")]
        public DateTime SysTimeStamp
        {
            get
            {
                DateTime retVal;
                // A missing or unparsable value falls back to the present moment minus 36500 days,
                // roughly a century back, so the result is never DateTime.MinValue.
                if (!DateTime.TryParse(Properties.GetPropertyValue("SYSTIMESTAMP"), CultureInfo.CurrentUICulture, DateTimeStyles.None, out retVal))
                    retVal = (DateTime.Now - TimeSpan.FromDays(36500.00));
                return retVal;
            }
            // Stored as text formatted with CurrentUICulture.
            set { Properties.SetPropertyValue("SYSTIMESTAMP", value.ToString(CultureInfo.CurrentUICulture)); }
        }

        /// <summary>
        /// Names of the user that has modified this document last time.
        /// </summary>
        [DmsDataModelMapping("SYSMODIFYUSER")]
        public string SysModifyUser
        {
            get { return Properties.GetPropertyValue("SYSMODIFYUSER"); }
            set { Properties.SetPropertyValue("SYSMODIFYUSER", value); }
        }

        /// <summary>
        /// Gets system index information; normally this is -1 (meaning no Torderel.PeldeRel.Shared.Interfaces.IDmsProperty is indexrelevant).
        /// </summary>
        /// <value>The SysIndexState.</value>
        [DmsDataModelMapping("SYSINDEXSTATE")]
        public int SysIndexState
        {
            get
            {
                int retVal;
                // A missing or non-numeric value yields -1, meaning no indexing.
                if (!int.TryParse(Properties.GetPropertyValue("SYSINDEXSTATE"), out retVal))
                    retVal = -1; // don't index
                return retVal;
            }
            // Stored as text formatted with CurrentCulture.
            set { Properties.SetPropertyValue("SYSINDEXSTATE", value.ToString(CultureInfo.CurrentCulture)); }
        }

        /// <summary>
        /// Gets the system-rowid (represents the systems internal rowid that is fix to an data-object).
        /// </summary>
        /// <value>The sysrowid.</value>
        [DmsDataModelMapping("SYSROWID")]
        public string SysRowId
        {
            get { return Properties.GetPropertyValue("SYSROWID"); }
            set { Properties.SetPropertyValue("SYSROWID", value); }
        }

        public void SetCreationParams(IDictionary<string, string> creationParams)
        {
            // This only affects Properties and IsDocumentModifiable if it is called before either
            // is first read, because both cache their results.
            CreationParams = creationParams;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or
        /// resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // After the managed cleanup, the finalizer is suppressed so it does not run a second,
            // COM-only release on an already disposed instance.
            Dispose(true);
            // If dispose is called already, then say GC to skip finalize on this instance.
            GC.SuppressFinalize(this);
        }

        private IDmsDocumentProperties GetDocumentPropertiesForContext()
        {
            // A supplied dictionary is passed on unchanged; only when none exists is a new one
            // made holding CtxtDocument = I_ARCHIV, the archive context.
            var creationParams = CreationParams;
            if (creationParams == null)
            {
                creationParams = new Dictionary<string, string>();
                creationParams.Add("CtxtDocument", "I_ARCHIV");
            }

            var retVal = DmsServiceProvider.GetDto<IDmsDocumentProperties>(creationParams);
            // default context is ArchiveContext...

            retVal.AsDmsDocumentPropertiesInternal().SetDocumentParent(this);
            return retVal;
        }

        private bool? IsDocumentConsideredModifiable()
        {
            // Starts as false so that a missing or unparsable setting counts as not modifiable.
            var retVal = (bool?)false;
            // No XhDoc and no positive XxSysId means the document has no stored identity, so the
            // creation context decides; e.g. "false" yields false, and a missing key stays false.
            if (string.IsNullOrEmpty(XhDoc) && XxSysId <= 0)
            {
                bool modifiable;
                // bool.TryParse accepts only "true" or "false" in any letter case.
                if (CreationParams != null && CreationParams.ContainsKey("CtxtDocumentModifiable") && bool.TryParse(CreationParams["CtxtDocumentModifiable"], out modifiable))
                    retVal = modifiable;
            }
            else
            {
                // A document with a stored identity follows ReadOnly as it stands at this first
                // evaluation; e.g. XxSysId 12 with the default ReadOnly true yields false.
                retVal = !ReadOnly;
            }
            return retVal;
        }

        /// <summary>
        /// Dispose method which suppresses the finalization.
        /// </summary>
        /// <param name="disposing">Indicates if dispose was called from user code or from GC / destructor.
        /// If this parameter is <c>true</c>, the unmanaged and maanged resource are cleaned. 
        /// If the parameter is <c>false</c>, only the unmanaged resources are cleaned.</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only native documents that implement IDisposable are disposed and cleared; a COM
                // object that does not implement it is left as it is on this path.
                if (NativeDocument != null && NativeDocument is IDisposable)
                {
                    (NativeDocument as IDisposable).Dispose();
                    NativeDocument = null;
                }
            }
            else
            {
                // An exception escaping a finalizer would end the process, so any failure of the
                // COM release is swallowed.
                try
                {
                    // FinalReleaseComObject drops the reference count of the runtime callable
                    // wrapper to zero rather than decrementing it once.
                    if (NativeDocument != null && Marshal.IsComObject(NativeDocument))
                        Marshal.FinalReleaseComObject(NativeDocument);
                }
                catch
                {
                }
            }
        }
    }
}
