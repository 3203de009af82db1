/*
 * Wraps the archive server's top-level automation object so callers can connect, change the
 * password, read and change server settings, shut the server down and reach the server's drives,
 * caches, server pools and global pools. Each member opens a recorder scope and makes one
 * late-bound property read, property write or method call through the base class. It then records
 * the outcome and returns it. Nothing is cached here: every value is read from or written to the
 * server when asked. Each read of a collection property builds a fresh typed wrapper around the
 * server's collection object, and the caller then owns that wrapper.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification="we require both: IDisposable in typed-interface and on base-class")]
    [DmsService(typeof(ISaperionServer))]
    public class SaperionServer : LateBoundComObject, ISaperionServer
    {
        /// <summary>
        /// Unlike the collection and pool wrappers, which wrap an object handed to them, this
        /// constructor gives the base class a fixed name instead of an object, so a plain new is
        /// enough to get a server wrapper.
        /// </summary>
        public SaperionServer()
            : base("SAPERION.Core")
        {

        }
        #region ISaperionServer Members


        public string DefaultServer
        {
            get
            {
                // The string cast gives null when the server returns no value and throws
                // InvalidCastException for a value of any other type.
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.DefaultServer, "Get"))
                {
                    string result = (string)this["DefaultServer"];
                    rs.SetScopeReturnValue(result);
                    return result;
                }
            }
            set
            {
                // The new value goes into the trace before the write, so the attempted value stays
                // recorded even if the write throws; the using block still closes the scope in
                // that case.
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.DefaultServer, "Set"))
                {
                    rs.RecordInformation("New default server: {0}", value);
                    this["DefaultServer"] = value;
                }
            }
        }

        public string MediaDirectory
        {
            get
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.MediaDirectory, "Get"))
                {
                    string result = (string)this["MediaDirectory"];
                    rs.SetScopeReturnValue(result);
                    return result;
                }
            }
            set
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.MediaDirectory, "Set"))
                {
                    rs.RecordInformation("New MediaDirectory: {0}", value);
                    this["MediaDirectory"] = value;
                }
            }
        }

        public string Protocols
        {
            get
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.Protocols, "Get"))
                {
                    string result = (string)this["Protocols"];
                    rs.SetScopeReturnValue(result);
                    return result;
                }
            }
            set
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.Protocols, "Set"))
                {
                    rs.RecordInformation("New Protocols: {0}", value);
                    this["Protocols"] = value;
                }
            }
        }

        public bool ServerProblems
        {
            get
            {
                // Unboxing with (bool) throws if the server returns null or a non-boolean value,
                // so a missing property shows up as an exception rather than as false.
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.ServerProblems))
                {
                    bool result = (bool)this["ServerProblems"];
                    rs.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        /// <summary>
        /// Passes no server name at all; the three Connect overloads differ only in how many
        /// arguments reach the server's Connect and in the call text written to the trace.
        /// </summary>
        public bool Connect()
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.Connect, "Connect()"))
            {
                bool result = (bool)Invoke("Connect");
                rs.SetScopeReturnValue(result);
                return result;
            }
        }

        public bool Connect(string serverName)
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.Connect, string.Format("Connect('{0}')", serverName)))
            {
                bool result = (bool)Invoke("Connect", serverName);
                rs.SetScopeReturnValue(result);
                return result;
            }
        }

        public bool Connect(string serverName, string password)
        {
            // Only the password length reaches the trace, with -1 standing for null, so
            // Connect("arch1", "secret12") is traced as Connect('arch1',PW(8)) and an empty
            // password as PW(0).
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.Connect, string.Format("Connect('{0}',PW({1}))", serverName, (password == null) ? -1 : password.Length)))
            {
                bool result = (bool)Invoke("Connect", serverName, password);
                rs.SetScopeReturnValue(result);
                return result;
            }
        }

        public bool Connected
        {
            get
            {
                // Read from the server on every access, never cached here.
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.Connected))
                {
                    bool result = (bool)this["Connected"];
                    rs.SetScopeReturnValue(result);
                    return result;
                }
            }
        }

        public bool SetPassword(string oldPwd, string newPwd)
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.SetPassword))
            {
                // Logs both password lengths, for example (6) --> (10), and never their text; -1
                // marks a null argument, which is still passed on to the server unchanged.
                rs.RecordInformation("({0}) --> ({1})", (oldPwd == null) ? -1 : oldPwd.Length, (newPwd == null) ? -1 : newPwd.Length);
                bool result = (bool)Invoke("SetPassword", oldPwd, newPwd);
                rs.SetScopeReturnValue(result);
                return result;
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
        public IDrivesCollection Drives
        {
            get
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.Drives))
                {
                    // Each access wraps the server's Drives object anew and then reads Count to
                    // fill the trace, so one read of Drives costs two server calls and returns a
                    // new object that the caller must dispose. Drive.CreateObject is the factory
                    // that turns each raw item into a drive wrapper.
                    IDrivesCollection result = new DrivesCollection(Property("Drives"), Drive.CreateObject);
                    rs.SetScopeReturnValue(result.Count);
                    return result;
                }
            }
        }

        public IDrive GetDrive(string driveName)
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.GetDrive, driveName))
            {
                // Reads the Drives property with the name as an argument, so the server does the
                // lookup by name; the trace shows fail when the factory returns null.
                IDrive result = Drive.CreateObject(Property("Drives", driveName));
                rs.SetScopeReturnValue((result == null) ? "fail" : "success");
                return result;
            }
        }

        public bool Shutdown()
        {
            using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.Shutdown))
            {
                bool result = (bool)Invoke("Shutdown");
                rs.SetScopeReturnValue(result);
                return result;
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
        public ICacheCollection Caches
        {
            get
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.Caches))
                {
                    // Same pattern as Drives: a fresh wrapper on every access, an extra Count call
                    // for the trace, and the caller disposes the wrapper.
                    ICacheCollection result = new CacheCollection(Property("Caches"), Cache.CreateObject);
                    rs.SetScopeReturnValue(result.Count);
                    return result;
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
        public IServerPoolCollection ServerPools
        {
            get
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.ServerPools))
                {
                    // Server pools and global pools follow the same pattern, each with its own
                    // item factory, so Item and Add on the returned wrapper give typed pool
                    // objects.
                    IServerPoolCollection result = new ServerPoolCollection(Property("ServerPools"), ServerPool.CreateObject);
                    rs.SetScopeReturnValue(result.Count);
                    return result;
                }
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created object (COM-proxy) is return-type -> so caller has to deal with disposing")]
        public IGlobalPoolCollection GlobalPools
        {
            get
            {
                using (IRecorderScope rs = DmsRecorder.RecordScope(Reasons.Saperion, OpCodes.ServerModule.GlobalPools))
                {
                    IGlobalPoolCollection result = new GlobalPoolCollection(Property("GlobalPools"), GlobalPool.CreateObject);
                    rs.SetScopeReturnValue(result.Count);
                    return result;
                }
            }
        }

        #endregion
    }
}
