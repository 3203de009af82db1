/*
 * Wraps one server pool object so callers can read and change its maximum use, whether that
 * maximum is in percent, and its name. Callers can also get its medium, refresh it and delete it.
 * Each member is one late-bound read, write or call through the base class inside a recorder
 * scope. The static factory is what the server-pool collection uses to turn raw items into these
 * wrappers, and it is where null input is handled.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public class ServerPool : LateBoundComObject, IServerPool
    {
        #region IServerPool Members
        /// <summary>
        /// Wraps an object the caller already holds; CreateObject is the route that turns null into
        /// null instead of a wrapper.
        /// </summary>
        public ServerPool(object o)
            : base(o)
        {
        }

        public int MaxUse
        {
            get
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerPoolModule.MaxUse, "get"))
                {
                    int result = (int)this["MaxUse"];
                    rs.SetScopeReturnValue(result);
                    return result;
                }
            }
            set
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerPoolModule.MaxUse, "set"))
                {
                    // Setters trace the new value as the scope's return value before writing it,
                    // so a write that throws still leaves the attempted value in the trace.
                    rs.SetScopeReturnValue(value);
                    this["MaxUse"] = value;
                }
            }
        }

        public bool MaxUsePercent
        {
            get
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerPoolModule.MaxUsePercent, "get"))
                {
                    // Unboxing throws if the server returns null or a non-boolean value.
                    bool result = (bool)this["MaxUsePercent"];
                    rs.SetScopeReturnValue(result);
                    return result;
                }
            }
            set
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerPoolModule.MaxUsePercent, "set"))
                {
                    rs.SetScopeReturnValue(value);
                    this["MaxUsePercent"] = value;
                }
            }
        }

        public string Name
        {
            get
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerPoolModule.Name, "get"))
                {
                    string result = (string)this["Name"];
                    rs.SetScopeReturnValue(result);
                    return result;
                }
            }
            set
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerPoolModule.Name, "set"))
                {
                    rs.SetScopeReturnValue(value);
                    this["Name"] = value;
                }
            }
        }

        public IMedium Medium
        {
            get
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerPoolModule.Medium, "get"))
                {
                    // The full namespace path is needed because inside this class the bare name
                    // Medium means this property, not the Medium type. The medium's factory turns
                    // the raw property value into a wrapper, and a null result is traced as fail.
                    IMedium result = Torderel.PeldeRel.Shared.Saperion.LowLevel.Api.Medium.CreateObject(this["Medium"]);
                    rs.SetScopeReturnValue((result == null) ? "fail" : "success");
                    return result;
                }
            }
            set
            {
                using (DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerPoolModule.Medium, "set"))
                {
                    this["Medium"] = LateBoundComObject.AsNativeInterface(value);
                }
            }
        }

        public bool Refresh()
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerPoolModule.Refresh))
            {
                // Returns the server's own success flag; nothing here needs refreshing, because
                // every property is read from the server anew.
                bool result = (bool)Invoke("Refresh");
                rs.SetScopeReturnValue(result);
                return result;
            }
        }


        public bool Delete()
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerPoolModule.Delete))
            {
                // The result is the server's flag; this wrapper is neither disposed nor changed
                // here.
                bool result = (bool)Invoke("Delete");
                rs.SetScopeReturnValue(result);
                return result;
            }
        }
        #endregion

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
        internal static IServerPool CreateObject(object o)
        {
            // Null input gives null output, so a collection's Item call can trace fail. The method
            // fits the collections' item delegate, because a method that returns IServerPool
            // converts to a delegate that returns object.
            if (o == null)
                return null;
            else
                return new ServerPool(o);
        }

    }
}
