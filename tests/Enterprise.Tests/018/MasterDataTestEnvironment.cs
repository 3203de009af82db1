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
    /// What the master-data transfer needs around it: the configuration database names the master
    /// data product EO as installed and the transfer's log and export folders; the master-data service reads
    /// the files the tests write (MasterData/&lt;element&gt;.xml); the DMS system row names the
    /// classic master-data system with the GUID assignment done.
    /// </summary>
    internal static class MasterDataTestEnvironment
    {
        public static WorkItem Prepare(MasterDataSystems masterDataSystem = MasterDataSystems.EoClassic, bool guidAssignmentDone = true)
        {
            string store = Environment.GetEnvironmentVariable("PELDEREL_CONFIGDB");
            if (string.IsNullOrEmpty(store))
            {
                store = Path.Combine(Path.GetTempPath(), "p018-configdb.xml");
                new XDocument(new XElement("ConfigDB", new XElement("Component", new XAttribute("id", "K0005199"), new XAttribute("progPath", AppDomain.CurrentDomain.BaseDirectory)))).Save(store);
                Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", store);
            }

            var configDb = XDocument.Load(store);
            foreach (string component in new[] { "EO", "K0005198" })
            {
                configDb.Root.Elements("Component").Where(c => (string)c.Attribute("id") == component).Remove();
                configDb.Root.Add(new XElement("Component", new XAttribute("id", component), new XAttribute("logPath", Path.GetTempPath()), new XAttribute("configPath", Path.GetTempPath()), new XAttribute("userConfigPath", Path.GetTempPath())));
            }

            configDb.Save(store);
            // The tests write their own records; a data folder another test named (the example data) stays untouched.
            Environment.SetEnvironmentVariable("TORDEREL_SDD_DATA", Path.Combine(Path.GetTempPath(), "p018-sdd"));

            Directory.CreateDirectory(MasterDataFolder);
            var systemRows = DmsServiceProvider.GetService<ISysTorderelPersistenceService>();
            var system = systemRows.GetSysTorderel();
            system.MasterDataSystem = masterDataSystem;
            system.GuidIdMapping = guidAssignmentDone;
            systemRows.UpdateSysTorderel(system);
            return AppComponentsServices.AddTo(new WorkItem());
        }

        public static string MasterDataFolder => Path.Combine(Environment.GetEnvironmentVariable("TORDEREL_SDD_DATA"), "MasterData");

        public static void DeleteClients(string guidOrIdentifierPrefix)
        {
            using (var handler = DmsServiceProvider.GetService<IDmsDataModelConnectionManager>().GetConnectionHandler())
            using (var command = handler.SqlConnection.CreateCommand())
            {
                command.Transaction = handler.SqlTransaction;
                command.CommandText = "DELETE FROM N_MANDANT WHERE MANDANT_ID LIKE @prefix OR MANDANT_GUID LIKE @prefix";
                var parameter = command.CreateParameter();
                parameter.ParameterName = "prefix";
                parameter.Value = guidOrIdentifierPrefix + "%";
                command.Parameters.Add(parameter);
                command.ExecuteNonQuery();
            }
        }

        public static void WriteRecords(string element, params XElement[] records)
        {
            new XElement(element + "s", records).Save(Path.Combine(MasterDataFolder, element + ".xml"));
        }
    }
}
