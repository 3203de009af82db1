/*
 * Lazily provides one shared database connection that is registered with the injected connection
 * manager under the key "DMSDB". The constructor only stores the two injected services. The getter
 * builds and registers the settings on its first use, caches the resulting connection in a field,
 * and opens it whenever it is not open. Only exceptions classed as system exceptions reach the
 * caller; all others are traced, and the getter still returns the cached field.
 */
using System;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Diagnostics;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.Framework.Data;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface;
using Torderel.Framework.PlugInModel;
using PeldeRel.Dokumentekorb.Public;
using Torderel.PeldeRel.DocTrayPlugIn.Business;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    /// <summary>
    /// Service, to provide the DMSDBConnection
    /// </summary>
    [Service(typeof(IDmsDbConnectionManager))]
    public sealed class DmsDbConnectionManager : IDmsDbConnectionManager
    {
        /// <summary>
        /// Variable for the IConnectionManager
        /// </summary>
        private IConnectionManager connectionManager;
        /// <summary>
        /// Variable for the ITorderelSqlConnection
        /// </summary>
        private ITorderelSqlConnection dmsDbConnection;
        /// <summary>
        /// Variable for the SaperionAccessController
        /// </summary>
        private ISaperionAccessController saperionAccessController;

        /// <summary>
        /// Constructor for the DmsDbConnectionManager
        /// </summary>
        /// <param name="connectionManager">The connectionManager</param>
        /// <param name="saperionAccessController">The saperionAccessController</param>
        [InjectionConstructor]
        public DmsDbConnectionManager([ServiceDependency] IConnectionManager connectionManager, [ServiceDependency] ISaperionAccessController saperionAccessController)
        {
            // Nothing is opened or registered here, so creating the service has no database side
            // effects; all of that is deferred to the first read of the getter.
            using (Tracer.TraceMethod(Level.L3, Namespace.TraceCategory, this, connectionManager))
            {
                this.connectionManager = connectionManager;
                this.saperionAccessController = saperionAccessController;
            }
        }

        /// <summary>
        /// Access the ITorderelSqlConnection for the DmsDb Connection
        /// </summary>
        /// <returns>The ITorderelSqlConnection</returns>
        public ITorderelSqlConnection DmsDbConnection
        {
            get
            {
                using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.L3, Namespace.TraceCategory, this, (object[])null))
                {
                    try
                    {
                        // This branch runs only when nothing is cached yet and no other caller has
                        // registered "DMSDB". The settings are registered first and then read back
                        // through the same key, so both calls must use identical strings.
                        if (this.dmsDbConnection == null && !this.connectionManager.ContainsKey("DMSDB"))
                        {
                            ConnectionConfiguration dmsDbConfiguration = new ConnectionConfiguration();
                            dmsDbConfiguration.Key = "DMSDB";
                            dmsDbConfiguration.ComponentId = "K0000128";
                            // The database path comes from cached configuration, and an empty
                            // string is passed as the fallback value.
                            dmsDbConfiguration.DatabasePathName = this.saperionAccessController.ReadCachedString("TORDEREL Database", "Database", "");
                            dmsDbConfiguration.DatabaseUserName = @"D_A_DMSDB";
                            dmsDbConfiguration.DatabaseFileName = "DMSDB.MDF";
                            dmsDbConfiguration.DataCategory = "Data";
                            dmsDbConfiguration.DatabaseIsDefinedBy = DatabaseDefinition.COMPONENT_ID;
                            dmsDbConfiguration.UseConserve = false;
                            dmsDbConfiguration.ApplicationName = "PFB Dokumentenkorb";
                            this.connectionManager.AddNew(dmsDbConfiguration);
                            this.dmsDbConnection = this.connectionManager.Get("DMSDB");
                        }
                        else if (this.dmsDbConnection == null && this.connectionManager.ContainsKey("DMSDB"))
                        {
                            // The key is already registered, for example by another instance of
                            // this service, so the existing entry is reused instead of calling
                            // AddNew a second time.
                            this.dmsDbConnection = this.connectionManager.Get("DMSDB");
                        }

                        // This check runs on every access, including those where the field was
                        // already cached and both branches above were skipped. A connection that
                        // has been closed since the previous call is therefore reopened before it
                        // is returned.
                        if (this.dmsDbConnection.Connection.State != System.Data.ConnectionState.Open)
                        {
                            this.dmsDbConnection.Connection.Open();
                        }
                        Tracer.SetMethodReturnValue(methodTrace, dmsDbConnection);
                        return dmsDbConnection;
                    }

                    catch (Exception ex)
                    {
                        Tracer.Error(Namespace.TraceCategory, ex);
                        // The bare throw keeps the original stack trace for system exceptions.
                        if (DocTrayExceptionHelper.IsSystemException(ex))
                        {
                            throw;
                        }
                        // This returns the field as it stands: null if the failure happened before
                        // the field was first assigned, or a connection that is not open if Open
                        // itself threw.
                        Tracer.SetMethodReturnValue(methodTrace, dmsDbConnection);
                        return dmsDbConnection;
                    }
                }
            }
        }
    }
}
