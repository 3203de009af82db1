using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.AppComponents.Business;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Enterprise.Tests.P018
{
    /// <summary>
    /// What the master-data transfer needs around it: the configuration database (a file of the
    /// tests' own) names the master data product EO as installed and the transfer's log and export
    /// folders; the master-data service reads the files the tests write (MasterData/&lt;element&gt;.xml);
    /// the DMS system row names the classic master-data system with the GUID assignment done.
    /// Restore puts back the settings and the system row as they were before the first Prepare.
    /// </summary>
    internal static class MasterDataTestEnvironment
    {
        private static readonly string[] Settings = { "PELDEREL_CONFIGDB", "TORDEREL_SDD_DATA" };
        private static string[] _savedSettings;
        private static string _savedSystemRow;

        public static WorkItem Prepare(MasterDataSystems masterDataSystem = MasterDataSystems.EoClassic, bool guidAssignmentDone = true)
        {
            if (_savedSettings == null)
            {
                _savedSettings = Settings.Select(Environment.GetEnvironmentVariable).ToArray();
                _savedSystemRow = (string)Execute("SELECT row_to_json(s)::text FROM sys_torderel s");
            }

            string store = Path.Combine(Path.GetTempPath(), "p018-configdb.xml");
            var configDb = new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "K0005199"), new XAttribute("progPath", AppDomain.CurrentDomain.BaseDirectory))));
            foreach (string component in new[] { "EO", "K0005198" })
            {
                configDb.Root.Add(new XElement("Component", new XAttribute("id", component), new XAttribute("logPath", Path.GetTempPath()), new XAttribute("configPath", Path.GetTempPath()), new XAttribute("userConfigPath", Path.GetTempPath())));
            }

            configDb.Save(store);
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            // The tests write their own records; a data folder another test named (the example data) stays untouched.
            Environment.SetEnvironmentVariable("TORDEREL_SDD_DATA", Path.GetDirectoryName(MasterDataFolder));

            var systemRows = DmsServiceProvider.GetService<ISysTorderelPersistenceService>();
            var system = systemRows.GetSysTorderel();
            system.MasterDataSystem = masterDataSystem;
            system.GuidIdMapping = guidAssignmentDone;
            systemRows.UpdateSysTorderel(system);
            return AppComponentsServices.AddTo(new WorkItem());
        }

        public static void Restore()
        {
            if (_savedSettings == null)
            {
                return;
            }

            if (Directory.Exists(MasterDataFolder))
            {
                Directory.Delete(MasterDataFolder, true);
            }

            for (int i = 0; i < Settings.Length; i++)
            {
                Environment.SetEnvironmentVariable(Settings[i], _savedSettings[i]);
            }

            Execute("DELETE FROM sys_torderel; INSERT INTO sys_torderel SELECT * FROM json_populate_record(NULL::sys_torderel, @p0::json)", _savedSystemRow);
            _savedSettings = null;
        }

        public static string MasterDataFolder => Path.Combine(Path.GetTempPath(), "p018-sdd", "MasterData");

        public static void DeleteClients(string guidOrIdentifierPrefix)
        {
            Execute("DELETE FROM N_MANDANT WHERE MANDANT_ID LIKE @p0 OR MANDANT_GUID LIKE @p0", guidOrIdentifierPrefix + "%");
        }

        /// <summary>
        /// Runs a statement with the values as parameters @p0, @p1 ..., and gives the first column of
        /// the first row, if any.
        /// </summary>
        public static object Execute(string sql, params object[] values)
        {
            using (var handler = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>().GetConnectionHandler())
            using (var command = handler.SqlConnection.CreateCommand())
            {
                command.Transaction = handler.SqlTransaction;
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "p" + i;
                    parameter.Value = values[i] ?? DBNull.Value;
                    command.Parameters.Add(parameter);
                }

                return command.ExecuteScalar();
            }
        }

        public static void WriteRecords(string element, params XElement[] records)
        {
            Directory.CreateDirectory(MasterDataFolder);
            new XElement(element + "s", records).Save(Path.Combine(MasterDataFolder, element + ".xml"));
        }
    }
}
