/*
 * Exposes one storage medium of the archive as a typed .NET object by forwarding every property
 * read and method call by name to a wrapped COM object through the inherited late-bound indexer
 * and Invoke. Each member opens a DmsRecorder scope tagged with its own SaperionMediaModule op
 * code and sometimes a detail text, does the single COM call inside it, and stores the result in
 * the scope before returning it. The scope is disposed by a using block, so the trace entry is
 * closed even when the COM call or the cast throws. No state is held here beyond what the base
 * class keeps; each access goes back to the COM object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{

#pragma warning disable 1591

    /// <summary>
    /// Proper Late-Binding COM-Object wrapper for COM-class "Saperion_API::Medium"
    /// </summary>
    // ReSharper disable once InconsistentNaming
    public class Medium : LateBoundComObject, IMedium
    {

        /// <summary>
        ///  Ctor. 
        /// </summary>
        public Medium(object o) : base(o)
        {
        }

        /// <summary>
        ///  Property 'Name' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public string Name
        {
            // Each read makes a fresh late-bound call and nothing is cached, so two reads in a row
            // can give different values if the medium changes between them.
            get
            {
                // The scope is opened before the COM call so that the call's duration and any
                // exception fall inside the traced entry; disposing it at the end of the using
                // block closes the entry on every path.
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Name))
                {
                    // A reference cast on the late-bound result gives null when the COM side
                    // returns null, and throws InvalidCastException when it returns some other
                    // type.
                    string ret = (string)this["Name"];
                    // This is only reached when the read and the cast succeed, so a failed read
                    // leaves the scope with no return value recorded.
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Property 'ObjectCount' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public int ObjectCount
        {
            get
            {
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.ObjectCount))
                {
                    // Unboxing to int throws NullReferenceException on a null result and
                    // InvalidCastException on a boxed value of another numeric type, so the COM
                    // member must deliver exactly a 32-bit integer.
                    int ret = (int)this["ObjectCount"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Property 'ReadOnly' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public bool ReadOnly
        {
            get
            {
                // The "get" detail text tells this trace entry apart from the setter's, since both
                // share the ReadOnly op code.
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.ReadOnly, "get"))
                {
                    bool ret = (bool)this["ReadOnly"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }

            // The setter writes straight through to the COM object and records no return value;
            // only the new value appears in the trace detail.
            set
            {
                // The detail is built from the "set={0}" format with the value, so setting true is
                // traced as "set=True".
                using (DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.ReadOnly, "set={0}", value))
                {
                    // The write happens inside the scope, so an exception raised by the COM
                    // property is traced under this entry before it reaches the caller.
                    this["ReadOnly"] = value;
                }
            }
        }

        /// <summary>
        ///  Property 'Removable' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public bool Removable
        {
            get
            {
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Removable))
                {
                    bool ret = (bool)this["Removable"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Property 'SizeMB' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public int SizeMb
        {
            get
            {
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.SizeMb))
                {
                    // The COM member is named "SizeMB" while the .NET property is SizeMb; the
                    // string passed to the indexer has to match the COM name, not the C# one.
                    int ret = (int)this["SizeMB"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Property 'Type' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public string Type
        {
            get
            {
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Type))
                {
                    string ret = (string)this["Type"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Property 'UID' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public string Uid
        {
            get
            {
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Uid))
                {
                    // The indexer is called with the literal "Uid"; a late-bound lookup by name
                    // depends on the COM object accepting this exact string.
                    string ret = (string)this["Uid"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Property 'Buffered' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public bool Buffered
        {
            get
            {
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Buffered))
                {
                    bool ret = (bool)this["Buffered"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Property 'ClusterSize' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public int ClusterSize
        {
            get
            {
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.ClusterSize))
                {
                    int ret = (int)this["ClusterSize"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Property 'CreationDate' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public string CreationDate
        {
            get
            {
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.CreationDate))
                {
                    // The creation date is handed on as the string the COM object returns, without
                    // any parsing, so its format is whatever the COM side produces.
                    string ret = (string)this["CreationDate"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Property 'CreationTime' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public string CreationTime
        {
            get
            {
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.CreationTime))
                {
                    // CreationTime is kept separate from CreationDate, so a caller who needs a
                    // full timestamp has to read both and combine them.
                    string ret = (string)this["CreationTime"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Property 'FreeMB' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public int FreeMb
        {
            get
            {
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.FreeMb))
                {
                    // FreeMb and UsedMb are each read with their own COM call, so the two values
                    // are not taken at the same moment and need not add up to SizeMb.
                    int ret = (int)this["FreeMB"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Property 'UsedMB' of COM-class Medium
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public int UsedMb
        {
            get
            {
                using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.UsedMb))
                {
                    int ret = (int)this["UsedMB"];
                    rcs.SetScopeReturnValue(ret);
                    return ret;
                }
            }
        }

        /// <summary>
        ///  Method 'Copy' of COM-class Medium
        /// </summary>
        public bool Copy()
        {
            // The COM methods report success as a boolean instead of throwing; that boolean is
            // both returned and stored in the trace.
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Copy))
            {
                // Invoke is called with no arguments here, so the COM method's own default
                // behaviour applies; the Delete and Scan overloads below pass a flag explicitly.
                bool ret = (bool)Invoke("Copy");
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///  Method 'Delete' of COM-class Medium
        /// </summary>
        public bool Delete()
        {
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Delete))
            {
                bool ret = (bool)Invoke("Delete");
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///  Method 'Delete' of COM-class Medium
        /// </summary>
        public bool Delete(bool bFullErase)
        {
            // When bFullErase is false the detail is an empty string, so the trace shows a plain
            // Delete for it, the same as the overload without arguments.
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Delete, bFullErase ? "FullErase" : ""))
            {
                // The flag is passed as a boxed bool to the late-bound call, and the COM method
                // receives it positionally as its first argument.
                bool ret = (bool)Invoke("Delete", bFullErase);
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///  Method 'Dump' of COM-class Medium
        /// </summary>
        public bool Dump()
        {
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Dump))
            {
                bool ret = (bool)Invoke("Dump");
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///  Method 'Eject' of COM-class Medium
        /// </summary>
        public bool Eject()
        {
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Eject))
            {
                bool ret = (bool)Invoke("Eject");
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///  Method 'Hash' of COM-class Medium
        /// </summary>
        public bool Hash()
        {
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Hash))
            {
                bool ret = (bool)Invoke("Hash");
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///  Method 'Paste' of COM-class Medium
        /// </summary>
        public bool Paste()
        {
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Paste))
            {
                bool ret = (bool)Invoke("Paste");
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///  Method 'Reorganize' of COM-class Medium
        /// </summary>
        public bool Reorganize(int reorgType)
        {
            // The reorganize type is only traced as a number; its meaning is defined by the COM
            // method, and this wrapper passes it on unchecked.
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Reorganize, "{0}", reorgType))
            {
                bool ret = (bool)Invoke("Reorganize", reorgType);
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///  Method 'Reorganize' of COM-class Medium
        /// </summary>
        public bool Reorganize(int reorgType, int maxFreeSpace)
        {
            // The two arguments are traced as "type,maxFreeSpace", for example "2,100" for
            // Reorganize(2, 100), and are passed to Invoke in that same order.
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Reorganize, "{0},{1}", reorgType, maxFreeSpace))
            {
                bool ret = (bool)Invoke("Reorganize", reorgType, maxFreeSpace);
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///  Method 'Scan' of COM-class Medium
        /// </summary>
        public bool Scan()
        {
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Scan))
            {
                bool ret = (bool)Invoke("Scan");
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///  Method 'Scan' of COM-class Medium
        /// </summary>
        public bool Scan(bool bFullScan)
        {
            // As with Delete, false yields an empty detail, so Scan(false) and Scan() look alike
            // in the trace even though one of them sends an explicit argument.
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Scan, bFullScan ? "FullScan" : ""))
            {
                bool ret = (bool)Invoke("Scan", bFullScan);
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        /// <summary>
        ///  Method 'Unmount' of COM-class Medium
        /// </summary>
        public bool Unmount()
        {
            using (IRecorderScope rcs = DmsRecorder.RecordScope(Reasons.NoOne, OpCodes.SaperionMediaModule.Unmount))
            {
                // Like the other operations, the unmount result comes back as the COM method's
                // boolean, and the wrapper stays usable for further calls whatever that result is.
                bool ret = (bool)Invoke("Unmount");
                rcs.SetScopeReturnValue(ret);
                return ret;
            }
        }

        #region HelperMethods

        /// <summary>
        /// Helper method to call generated proxy objects to get typed objects.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
        internal static IMedium CreateObject(object o)
        {
            // A null COM result is passed through as null rather than wrapped, so callers turning
            // a COM return value into a medium can test the result for null directly; a non-null
            // result gets a new wrapper that the caller now owns and must dispose.
            return o != null ? new Medium(o) : null;
        }

        /// <summary>
        /// Helper method to call generated proxy objects to get typed objects.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
        internal static object CreateObjectAsObj(object o)
        {
            // This does the same as CreateObject but is typed as object, for callers that need a
            // factory delegate with an object result; null input again gives null.
            return o != null ? new Medium(o) : null;
        }
        #endregion
    }
#pragma warning restore 1591
}
