/*
 * Wraps one late-bound COM document object so callers can use it through the IDocument interface.
 * Each member forwards to the native object by a string member name: properties go through the
 * inherited indexer, and methods go through Invoke, InvokeIndexField or InvokeWithProperty. Nearly
 * every call runs inside a DmsRecorder scope opened with the SaperionCall reason, an opcode and
 * trace text built from the arguments; where the call yields a value, that value is handed to the
 * scope before it is returned. Results arrive as object and are cast to int, bool or string, so a
 * native value of an unexpected type surfaces as an exception from the cast. Native objects
 * returned by calls (linked, sub-, cloned and root documents, bitmaps, frame collections) are
 * wrapped in new wrappers through static CreateObject factories, and this class keeps no fields of
 * its own beyond what LateBoundComObject holds.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    using OpCodes = Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes.SaperionDocumentModule;

    /// <summary>
    ///     Represents a Saperion-document - wrapper for the native com-interface <c>Saperion.Document</c>
    /// </summary>
    [SuppressMessage(
        "Microsoft.Design",
        "CA1063:ImplementIDisposableCorrectly",
        Justification = "we require both: IDisposable in typed-interface and on base-class")]
    public class Document : LateBoundComObject, IDocument
    {
        /// <summary>
        ///     constructor to create a native COM-instance of the document-wrapper.
        /// </summary>
        /// <remarks>the native coclass behind is "Saperion.Document"</remarks>
        public Document()
            : base("Saperion.Document")
        {
        }

        /// <summary>
        ///     binds existing object (as <c>__ComObject</c>) to an instance of this wrapper
        /// </summary>
        /// <param name="o">
        ///     COM-Object (<c>__ComObject</c>) referencing an object of the interface <c>Saperion.Document</c>.
        /// </param>
        public Document(object o)
            : base(o)
        {
        }

        #region Implementation of IDocument

        /// <summary>
        ///     Properties
        /// </summary>
        public int ArchivedSize
        {
            // Reads the native "ArchivedSize" value through the inherited indexer. The cast to int
            // is an unboxing cast, so it throws if the native side returns null or a boxed value
            // of any other type, such as a short or a double.
            get
            {
                // An empty trace text records the call with no arguments. The using block disposes
                // the scope even when the COM read throws, so every call leaves a closed entry
                // either way.
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.ArchivedSize, ""))
                {
                    var ret = (int)this["ArchivedSize"];
                    // The value is stored on the scope before it is returned, so the recorded
                    // entry carries the result. If the read above throws, this line is skipped and
                    // the entry closes with no return value.
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string DirectUid
        {
            set
            {
                // There is only a setter. The trace text is "set=" followed by the value, so
                // setting "ABC" records "set=ABC".
                using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.DirectUid, "set={0}", value))
                {
                    // The native member is spelled "DirectUID", which differs in case from the
                    // .NET property name. When renaming the property, keep the string exactly as
                    // the native object spells it.
                    this["DirectUID"] = value;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public int LastError
        {
            // The unboxing cast to int throws if the native value is null or not a boxed int, so
            // reading this property can itself fail.
            get
            {
                // was not recorder-instrumented in old-wrapper !
                return (int)this["LastError"];
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string LastErrorMsg
        {
            // The string cast passes a null native value through as null, but throws if the native
            // value has any other type.
            get
            {
                // was not recorder-instrumented in old-wrapper !
                return (string)this["LastErrorMsg"];
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fieldName">
        /// </param>
        /// <returns>
        /// </returns>
        public string GetProperty(string fieldName)
        {
            // The field name itself is passed as the whole trace text, with no format arguments.
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GetProperty, fieldName))
            {
                // The field value comes back as object and is cast to string. A null result stays
                // null, and a non-string result throws InvalidCastException.
                var ret = (string)this.Invoke("GetProperty", fieldName);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fieldName">
        /// </param>
        /// <param name="index">
        /// </param>
        /// <returns>
        /// </returns>
        public string GetProperty(string fieldName, int index)
        {
            // The trace joins the field and the index with a comma, so ("Title", 2) records
            // "Title,2". This overload shares the GetProperty opcode with the one-argument
            // overload, so only the trace text tells the two apart in the record.
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GetProperty, "{0},{1}", fieldName, index))
            {
                // Calls the same native GetProperty member with an extra int argument. The result
                // is cast and recorded exactly as in the one-argument overload.
                var ret = (string)this.Invoke("GetProperty", fieldName, index);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fieldName">
        ///     The field name.
        /// </param>
        /// <param name="content">
        ///     The content.
        /// </param>
        public void SetProperty(string fieldName, string content)
        {
            // The trace has the form "field=content", so ("Title", "Draft") records "Title=Draft".
            // Nothing comes back, so the scope records only that the call happened.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SetProperty, "{0}={1}", fieldName, content))
            {
                this.Invoke("SetProperty", fieldName, content);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fieldName">
        ///     The field name.
        /// </param>
        /// <param name="content">
        ///     The content.
        /// </param>
        /// <param name="index">
        ///     The index.
        /// </param>
        public void SetProperty(string fieldName, string content, bool index)
        {
            // The trace shows the bool in brackets after the field, and a bool formats as True or
            // False. So ("Title", "Draft", true) records "Title[True]=Draft".
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SetProperty, "{0}[{1}]={2}", fieldName, index, content))
            {
                // The native SetProperty receives its arguments in the order field, content, flag.
                // That differs from the order shown in the trace text above.
                this.Invoke("SetProperty", fieldName, content, index);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fieldName">
        ///     The field name.
        /// </param>
        /// <param name="persistent">
        ///     The persistent.
        /// </param>
        public void AddProperty(string fieldName, bool persistent)
        {
            // The field name is quoted in the trace, so ("Memo", false) records "'Memo',False".
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.AddProperty, "'{0}',{1}", fieldName, persistent))
            {
                this.Invoke("AddProperty", fieldName, persistent);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fieldName">
        ///     The field name.
        /// </param>
        public void RemoveProperty(string fieldName)
        {
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.RemoveProperty, "{0}", fieldName))
            {
                this.Invoke("RemoveProperty", fieldName);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fieldName">
        ///     The field name.
        /// </param>
        /// <returns>
        ///     The length of the field
        /// </returns>
        public int GetFieldLen(string fieldName)
        {
            // The field name alone forms the trace text, matching the shape of the one-argument
            // GetProperty.
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.GetFieldLen, fieldName))
            {
                // Returns the native length as int. The unboxing cast throws if the native value
                // is missing or is a different numeric type such as a short.
                var ret = (int)this.Invoke("GetFieldLen", fieldName);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <returns>
        ///     The <c>bool</c>.
        /// </returns>
        public bool SaveChanges()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaveChanges, ""))
            {
                // This overload passes a single null argument to the native SaveChanges. The bool
                // cast is an unboxing cast, so a null or non-bool result throws instead of reading
                // as false.
                var ret = (bool)this.Invoke("SaveChanges", null);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="saveIndex">
        ///     The save index.
        /// </param>
        /// <returns>
        ///     The <c>bool</c>.
        /// </returns>
        public bool SaveChanges(bool saveIndex)
        {
            // Both SaveChanges overloads share one opcode. They differ only in trace text: "" for
            // the first overload and, for example, "saveIndex=True" for this one.
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaveChanges, "saveIndex={0}", saveIndex))
            {
                // saveIndex is passed as the only native argument.
                var ret = (bool)this.Invoke("SaveChanges", saveIndex);

                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <returns>
        /// </returns>
        public bool Store()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Store, ""))
            {
                // The native result is recorded and returned unchanged. A false result raises no
                // exception here, so callers must check the return value themselves.
                var ret = (bool)this.Invoke("Store", null);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        public void Load()
        {
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Load, ""))
            {
                // The argument-less Load passes a single null argument and records an empty trace
                // text. The uid overload below records under the same opcode.
                this.Invoke("Load", null);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="uid">
        ///     The UID.
        /// </param>
        public void Load(string uid)
        {
            // Load("4F2A") records "uid=4F2A" and passes the uid string as the only native
            // argument.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Load, "uid={0}", uid))
            {
                this.Invoke("Load", uid);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        public void LoadLink()
        {
            // LoadLink mirrors Load. The argument-less form passes a null argument, the other form
            // passes the uid, and both record under the LoadLink opcode.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.LoadLink, ""))
            {
                this.Invoke("LoadLink", null);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="uid">
        ///     The UID.
        /// </param>
        public void LoadLink(string uid)
        {
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.LoadLink, "uid={0}", uid))
            {
                // The uid reaches the native LoadLink member unchanged. No result is read back.
                this.Invoke("LoadLink", uid);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="elem">
        ///     The element.
        /// </param>
        /// <param name="destinationFilename">
        ///     The destination filename.
        /// </param>
        public void SaveAs(int elem, string destinationFilename)
        {
            // The trace shows the element index in brackets and the quoted target, so (0,
            // "out.tif") records "[0] --> 'out.tif'".
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaveAs, "[{0}] --> '{1}'", elem, destinationFilename))
            {
                this.Invoke("SaveAs", elem, destinationFilename);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="elem">
        ///     The element.
        /// </param>
        /// <param name="destinationFilename">
        ///     The destination filename.
        /// </param>
        /// <param name="compression">
        ///     The compression.
        /// </param>
        /// <param name="notes">
        ///     The notes.
        /// </param>
        public void SaveAs(int elem, string destinationFilename, int compression, bool notes)
        {
            // The long form appends compression and notes to the same trace text, so (1,
            // "out.tif", 4, true) records "[1] --> 'out.tif', 4, True".
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SaveAs, "[{0}] --> '{1}', {2}, {3}", elem, destinationFilename, compression, notes))
            {
                // All four values are passed, in this order, to the same native SaveAs member as
                // the two-argument overload.
                this.Invoke("SaveAs", elem, destinationFilename, compression, notes);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <returns>
        /// </returns>
        [SuppressMessage(
            "Microsoft.Reliability", 
            "CA2000:Dispose objects before losing scope", 
            Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
        public IDocument ResolveLink()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.ResolveLink, ""))
            {
                // The result of Invoke goes through CreateObject. A null native result gives a
                // null wrapper instead of a wrapper around null, and any other result becomes a
                // new Document wrapper.
                var ret = Document.CreateObject(this.Invoke("ResolveLink"));
                // Only the text "success" or "fail" is recorded, not the wrapper. A null native
                // result records "fail" and returns null.
                scope.SetScopeReturnValue(ret != null ? "success" : "fail");
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <returns>
        ///     True if locking was successful.
        /// </returns>
        public bool Lock()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Lock, ""))
            {
                // The cast to bool is an unboxing cast. A null native result therefore throws
                // NullReferenceException instead of counting as a failed lock.
                var ret = (bool)this.Invoke("Lock");
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Creates a new document
        /// </summary>
        public void New()
        {
            // The cast gives the null the type string, so overload resolution picks a RecordScope
            // overload that takes a string parameter.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Lock, (string)null))
            {
                // Invoked with no arguments, and no result is read back.
                this.Invoke("New");
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <returns>
        ///     The locking user as <c>string</c> or null.
        /// </returns>
        public string TryLock()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.TryLock, (string)null))
            {
                // Uses the as operator instead of a cast. Any non-string result, including null,
                // yields null without throwing, so this overload never fails on the result's type.
                var ret = this.Invoke("TryLock") as string;
                // The possibly null string is recorded as-is as the return value.
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="elem">
        ///     The element.
        /// </param>
        /// <returns>
        /// </returns>
        public bool CheckOut(int elem)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.CheckOut, "{0}", elem))
            {
                // The element index alone forms the trace text, so CheckOut(2) records "2". The
                // native bool is recorded and returned, and it throws on null as in Lock.
                var ret = (bool)this.Invoke("CheckOut", elem);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="elem">
        ///     The element.
        /// </param>
        /// <returns>
        /// </returns>
        public bool CheckIn(int elem)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.CheckIn, "{0}", elem))
            {
                // Has the same shape as CheckOut: it takes an element index, records it as the
                // trace text, and returns the unboxed native bool.
                var ret = (bool)this.Invoke("CheckIn", elem);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        public void Unlock()
        {
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Unlock, ""))
            {
                // Returns nothing, so the scope records only the call itself.
                this.Invoke("Unlock");
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string HexUid
        {
            get
            {
                // The getter traces "get" and the setter traces "set=<value>" under the same
                // opcode, so reads and writes of this property stay apart in the record.
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.HexUid, "get"))
                {
                    // The native name is "HexUID". When renaming, keep that spelling in both
                    // accessors.
                    var ret = (string)this["HexUID"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }

            set
            {
                using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.HexUid, "set={0}", value))
                {
                    this["HexUID"] = value;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string FileName
        {
            get
            {
                // Traces an empty text. FileFullName and FilePath below reuse this opcode with
                // their own names as trace text.
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.FileName, ""))
                {
                    var ret = (string)this["FileName"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string Uid
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Uid, "get"))
                {
                    // Reads and writes the native member "UID". The getter and the setter must use
                    // the same string.
                    var ret = (string)this["UID"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }

            set
            {
                using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Uid, "set={0}", value))
                {
                    this["UID"] = value;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string RevisionUid
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.RevisionUid, "get"))
                {
                    // RevisionUID has only a getter here. A null native value comes back as null.
                    var ret = (string)this["RevisionUID"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string IndexForm
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.IndexForm, "get"))
                {
                    var ret = (string)this["IndexForm"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <returns>
        /// </returns>
        public string CheckedBy()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.CheckedBy, ""))
            {
                // Reads through InvokeIndexField with the index fixed at 0, unlike
                // CheckRootUid(int), which passes the caller's index.
                var ret = (string)this.InvokeIndexField("CheckedBy", 0);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <returns>
        /// </returns>
        public string CheckRootUid()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.CheckRootUid, ""))
            {
                // The argument-less overload uses Invoke, while the int overload below uses
                // InvokeIndexField with the caller's element. Both record under the CheckRootUid
                // opcode and differ only in trace text: "" here, "(3)" for element 3.
                var ret = (string)this.Invoke("CheckRootUID");
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="elem">
        ///     The element.
        /// </param>
        /// <returns>
        /// </returns>
        public string CheckRootUid(int elem)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.CheckRootUid, "({0})", elem))
            {
                // The element index is passed to the native member "CheckRootUID" through the
                // indexed-field call.
                var ret = (string)this.InvokeIndexField("CheckRootUID", elem);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string FileFullName
        {
            get
            {
                // Shares the FileName opcode. The trace text "FileFullName" is what separates this
                // read from FileName and FilePath in the record.
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.FileName, "FileFullName"))
                {
                    var ret = (string)this["FileFullName"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string FilePath
        {
            get
            {
                // Records under the FileName opcode with the trace text "FilePath".
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.FileName, "FilePath"))
                {
                    var ret = (string)this["FilePath"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string FileDate
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.FileDate, ""))
                {
                    // The date comes back as the native string without parsing, so callers get
                    // whatever text the native object produces.
                    var ret = (string)this["FileDate"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string FileTime
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.FileTime, ""))
                {
                    // Like FileDate, the time is returned as an unparsed string.
                    var ret = (string)this["FileTime"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string FormatName
        {
            get
            {
                // The getter traces "get" and the setter traces "set=<value>", both under the
                // FormatName opcode.
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.FormatName, "get"))
                {
                    var ret = (string)this["FormatName"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }

            set
            {
                using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.FormatName, "set={0}", value))
                {
                    this["FormatName"] = value;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string Name
        {
            get
            {
                // Reads and writes the native "Name" member under the Name opcode, with the same
                // get/set trace texts as the other read-write properties.
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Name, "get"))
                {
                    var ret = (string)this["Name"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }

            set
            {
                using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Name, "set={0}", value))
                {
                    this["Name"] = value;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public IDocument Root
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Root, ""))
                {
                    // The raw value of the native "Root" member is read before the try block, so
                    // an exception from this read itself propagates unchanged.
                    var obj = this["Root"];
                    try
                    {
                        // The raw value is wrapped through CreateObject. A null native result
                        // gives a null return value and records "fail".
                        var ret = Document.CreateObject(obj);
                        scope.SetScopeReturnValue(ret != null ? "success" : "fail");
                        return ret;
                    }
                    catch (Exception e)
                    {
                        // Exceptions that DmsExceptionHelper classifies as system exceptions are
                        // rethrown unchanged. Any other exception is recorded as "fail" and turned
                        // into a null result.
                        if (DmsExceptionHelper.IsSystemException(e))
                        {
                            throw;
                        }

                        scope.SetScopeReturnValue("fail");
                        return null;
                    }
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string NumPages
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.NumPages, ""))
                {
                    // The page count arrives as a string, not an int, and is recorded and returned
                    // that way. Callers must parse it themselves.
                    var ret = (string)this["NumPages"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public int NumElems
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.NumElems, ""))
                {
                    // The element count is unboxed to int, so the cast throws if the native value
                    // is null or has a different type.
                    var ret = (int)this["NumElems"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public int PageId
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.PageId, "get"))
                {
                    // The native name is "PageID". The getter unboxes it to int, and the setter
                    // passes the int back through the indexer.
                    var ret = (int)this["PageID"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }

            set
            {
                using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.PageId, "set={0}", value))
                {
                    // The value is boxed and written to the native "PageID" member. The trace
                    // shows it as "set=<value>".
                    this["PageID"] = value;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string Dbname
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.DbName, "get"))
                {
                    // The native member is spelled "Dbname", which matches the .NET property name
                    // but not the DbName opcode's casing.
                    var ret = (string)this["Dbname"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }

            set
            {
                using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.DbName, "set={0}", value))
                {
                    this["Dbname"] = value;
                }
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public int DocType
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.DocType, "get"))
                {
                    // The document type is unboxed to int, so a null or non-int native value makes
                    // this getter throw.
                    var ret = (int)this["DocType"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="elem">
        ///     The element.
        /// </param>
        /// <returns>
        ///     The <see cref="IDocument" />.
        /// </returns>
        [SuppressMessage(
            "Microsoft.Reliability", 
            "CA2000:Dispose objects before losing scope", 
            Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
        public IDocument SubDocument(int elem)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.SubDocument, "({0})", elem))
            {
                // The element index is passed to the native SubDocument member, and the result is
                // wrapped through CreateObject. A null native result gives a null return value.
                var ret = Document.CreateObject(this.Invoke("SubDocument", elem));
                // A null result records "fail", and any wrapper records "success". The caller owns
                // the returned wrapper.
                scope.SetScopeReturnValue(ret != null ? "success" : "fail");
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <returns>
        ///     The <see cref="IBitmap" />.
        /// </returns>
        public IBitmap Bitmap()
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Bitmap, ""))
            {
                // Reached through InvokeWithProperty instead of Invoke, and wrapped by
                // Bitmap.CreateObject. The name must be fully qualified because, inside this
                // class, the simple name Bitmap finds this Bitmap method before the Bitmap type.
                var ret = Saperion.LowLevel.Api.Bitmap.CreateObject(this.InvokeWithProperty("Bitmap", null));
                scope.SetScopeReturnValue(ret != null ? "success" : "fail");
                return ret;
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        [SuppressMessage(
            "Microsoft.Reliability", 
            "CA2000:Dispose objects before losing scope", 
            Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
        public ISaperionCollection Frames
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Frames, ""))
                {
                    // Each read builds a new SaperionCollection around the native "Frames" value
                    // and hands it Frame.CreateObject as a delegate. Two reads therefore give two
                    // separate collection objects.
                    var ret = new SaperionCollection(this["Frames"], Frame.CreateObject);
                    // The collection object itself is recorded as the return value, unlike the
                    // "success"/"fail" text used for documents.
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="from">
        ///     The from.
        /// </param>
        /// <param name="to">
        ///     The to.
        /// </param>
        public void DeletePages(int from, int to)
        {
            // DeletePages(2, 5) records "2..5". Both bounds are passed to the native call exactly
            // as given, with no range check here.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.DeletePages, "{0}..{1}", from, to))
            {
                this.Invoke("DeletePages", from, to);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="elem">
        ///     The element.
        /// </param>
        /// <param name="useExistingViewer">
        ///     The use existing viewer.
        /// </param>
        /// <param name="displayPage">
        ///     The display page.
        /// </param>
        public void View(int elem, bool useExistingViewer, bool displayPage)
        {
            // View(0, true, false) records "(0, True, False)". The three values go to the native
            // View member in the same order.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.View, "({0}, {1}, {2})", elem, useExistingViewer, displayPage))
            {
                this.Invoke("View", elem, useExistingViewer, displayPage);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fileName">
        ///     The file name.
        /// </param>
        public void InsertFile(string fileName)
        {
            // The file name alone forms the trace text and is the only native argument.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.InsertFile, fileName))
            {
                this.Invoke("InsertFile", fileName);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fileName">
        ///     The file name.
        /// </param>
        /// <param name="before">
        ///     The before.
        /// </param>
        public void InsertFile(string fileName, int before)
        {
            // ("scan.pdf", 1) records "(scan.pdf,1)". The position is passed to the native
            // InsertFile member as given.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.InsertFile, "({0},{1})", fileName, before))
            {
                this.Invoke("InsertFile", fileName, before);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fileName">
        ///     The file name.
        /// </param>
        public void InsertImage(string fileName)
        {
            // Has the same shape as InsertFile(string), but calls the native InsertImage member.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.InsertImage, fileName))
            {
                this.Invoke("InsertImage", fileName);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fileName">
        ///     The file name.
        /// </param>
        /// <param name="before">
        ///     The before.
        /// </param>
        public void InsertImage(string fileName, int before)
        {
            // ("page.tif", 2) records "(page.tif,2)". Both values go to the native call unchanged.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.InsertImage, "({0},{1})", fileName, before))
            {
                this.Invoke("InsertImage", fileName, before);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fileName">
        ///     The file name.
        /// </param>
        /// <returns>
        ///     The.
        /// </returns>
        public bool InsertImageRef(string fileName)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.InsertImageRef, fileName))
            {
                // The native result is unboxed to bool, recorded and returned. A false result
                // raises no exception.
                var ret = (bool)this.Invoke("InsertImageRef", fileName);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="fileName">
        ///     The file name.
        /// </param>
        /// <param name="before">
        ///     The before.
        /// </param>
        /// <returns>
        ///     The.
        /// </returns>
        public bool InsertImageRef(string fileName, int before)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.InsertImageRef, fileName))
            {
                // before is passed to the native InsertImageRef member as the second argument. The
                // result is handled as in the one-argument overload.
                var ret = (bool)this.Invoke("InsertImageRef", fileName, before);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="mask">
        /// </param>
        /// <returns>
        /// </returns>
        public bool Index(string mask)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Index, mask))
            {
                // mask is both the whole trace text and the only native argument. The bool result
                // is recorded and returned.
                var ret = (bool)this.Invoke("Index", mask);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="mask">
        ///     The mask.
        /// </param>
        /// <param name="userEdit">
        ///     The user edit.
        /// </param>
        /// <returns>
        /// </returns>
        public bool TryIndex(string mask, bool userEdit)
        {
            // TryIndex("Invoice", true) records "Invoice, True". The result is unboxed to bool, so
            // a null native result throws.
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.TryIndex, "{0}, {1}", mask, userEdit))
            {
                var ret = (bool)this.Invoke("TryIndex", mask, userEdit);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        public void EditRevisions()
        {
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.EditRevisions, ""))
            {
                // Passes a single null argument, like the argument-less Load, and reads no result.
                this.Invoke("EditRevisions", null);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="maskName">
        ///     The mask name.
        /// </param>
        /// <returns>
        /// </returns>
        public bool EditIndex(string maskName)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.EditIndex, maskName))
            {
                // The mask name alone forms the trace text. The unboxed bool is recorded and
                // returned.
                var ret = (bool)this.Invoke("EditIndex", maskName);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="name">
        ///     The name.
        /// </param>
        /// <param name="persistent">
        ///     The persistent.
        /// </param>
        /// <param name="initialvalue">
        ///     The initialvalue.
        /// </param>
        public void AddProperty(string name, bool persistent, object initialvalue)
        {
            // Traces only the name and the flag; initialvalue goes to the native call but never
            // appears in the trace. So ("Memo", true, 5) records "'Memo', True".
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.AddProperty, "'{0}', {1}", name, persistent))
            {
                // Unlike the two-argument overload, this passes a third native argument of any
                // type.
                this.Invoke("AddProperty", name, persistent, initialvalue);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="elem">
        ///     The element.
        /// </param>
        public void Discard(int elem)
        {
            // Discard(3) records "(3)" and passes the element index to the native Discard member.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Discard, "({0})", elem))
            {
                this.Invoke("Discard", elem);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="elem">
        ///     The element.
        /// </param>
        /// <param name="options">
        ///     The options.
        /// </param>
        public void PrintImage(int elem, string options)
        {
            // PrintImage(1, "dup") records "(1, 'dup')". The options string is passed through
            // unchanged.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.PrintImage, "({0}, '{1}')", elem, options))
            {
                this.Invoke("PrintImage", elem, options);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        public void EditImage()
        {
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.EditImage, ""))
            {
                // The argument-less EditImage passes a single null argument. The two overloads
                // below pass their flags instead.
                this.Invoke("EditImage", null);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="elem">
        ///     The element.
        /// </param>
        /// <param name="useExistingViewer">
        ///     The use existing viewer.
        /// </param>
        /// <param name="displayPage">
        ///     The display page.
        /// </param>
        /// <param name="viewMdi">
        ///     The view mdi.
        /// </param>
        public void EditImage(int elem, bool useExistingViewer, bool displayPage, bool viewMdi)
        {
            // EditImage(0, true, false, true) records "(0,True,False,True)". All four values go to
            // the native EditImage member in this order.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.EditImage, "({0},{1},{2},{3})", elem, useExistingViewer, displayPage, viewMdi))
            {
                this.Invoke("EditImage", elem, useExistingViewer, displayPage, viewMdi);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="useExistingViewer">
        ///     The use existing viewer.
        /// </param>
        /// <param name="displayPage">
        ///     The display page.
        /// </param>
        public void EditImage(bool useExistingViewer, bool displayPage)
        {
            // The two-flag form has no element index, so its trace is, for example,
            // "(True,False)".
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.EditImage, "({0},{1})", useExistingViewer, displayPage))
            {
                this.Invoke("EditImage", useExistingViewer, displayPage);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="basket">
        ///     The basket.
        /// </param>
        /// <param name="user">
        ///     The user.
        /// </param>
        /// <param name="autoMode">
        ///     The auto mode.
        /// </param>
        public void Copy(int basket, string user, bool autoMode)
        {
            // Copy(3, "clerk", true) records "(3,clerk,True)". The three values are passed in the
            // same order.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Copy, "({0},{1},{2})", basket, user, autoMode))
            {
                this.Invoke("Copy", basket, user, autoMode);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="basket">
        ///     The basket.
        /// </param>
        /// <param name="user">
        ///     The user.
        /// </param>
        public void Copy(int basket, string user)
        {
            // The two-argument form omits autoMode from both the trace and the native call.
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Copy, "({0},{1})", basket, user))
            {
                this.Invoke("Copy", basket, user);
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <param name="rights">
        ///     The rights.
        /// </param>
        /// <returns>
        /// </returns>
        public bool CheckAccess(string rights)
        {
            using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.CheckAccess, rights))
            {
                // The rights string is both the trace text and the native argument. A false result
                // is returned as-is, so a denied check raises no exception here.
                var ret = (bool)this.Invoke("CheckAccess", rights);
                scope.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///     Properties
        /// </summary>
        public string Acl
        {
            get
            {
                using (var scope = DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Acl, "get"))
                {
                    // The native name is "ACL". The getter records the returned string, and the
                    // setter traces "set=<value>".
                    var ret = (string)this["ACL"];
                    scope.SetScopeReturnValue(ret);
                    return ret;
                }
            }

            set
            {
                using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Acl, "set={0}", value))
                {
                    this["ACL"] = value;
                }
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <returns>
        /// </returns>
        public IDocument Clone()
        {
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Clone, ""))
            {
                // The wrapper is returned from inside the using block, so the scope closes after
                // CreateObject finishes, and no return value is recorded. A null native result
                // yields null.
                return Document.CreateObject(this.Invoke("Clone", null));
            }
        }

        /// <summary>
        ///     Methods
        /// </summary>
        /// <returns>
        /// </returns>
        public IDocument CreateLink()
        {
            using (DmsRecorder.RecordScope(Reasons.SaperionCall, OpCodes.Clone, ""))
            {
                // Has the same shape as Clone, but calls the native CreateLink member. No return
                // value is recorded, and a null native result yields null.
                return Document.CreateObject(this.Invoke("CreateLink", null));
            }
        }

        #endregion

        /// <summary>
        ///     Creates a new Document from older or unknown version
        /// </summary>
        /// <param name="o">
        ///     compatible load-time-bound Object
        /// </param>
        /// <returns>
        ///     The create object.
        /// </returns>
        [SuppressMessage(
            "Microsoft.Reliability", 
            "CA2000:Dispose objects before losing scope", 
            Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
        internal static IDocument CreateObject(object o)
        {
            // A null native result maps to a null wrapper, so ResolveLink and SubDocument can test
            // the result for null to record "success" or "fail".
            if (o == null)
            {
                return null;
            }

            // Each call creates a new wrapper, so two calls for the same native object give two
            // separate Document instances.
            return new Document(o);
        }
    }
}
