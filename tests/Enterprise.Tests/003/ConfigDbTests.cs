using System;
using System.IO;
using System.Xml.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Xunit;

namespace Enterprise.Tests.P003
{
    /// <summary>
    /// Paths, installed flag and settings of a component from the configuration database,
    /// and a user setting written back to it.
    /// </summary>
    public class ConfigDbTests
    {
        [Fact]
        public void ReadsPathsAndSettingsAndWritesUserSetting()
        {
            using (var store = new TestConfigDb(@"
  <Component id='K0000128' compVersion='8.0' installDate='2020-01-02' progPath='{dir}' configPath='{dir}' userConfigPath='{dir}/user' logPath='{dir}'>
    <DataCategory name='DATA' installPath='{dir}/data' />
    <Machine section='Settings'><Key name='Trace'><Entry name='Level' type='int'>5</Entry><Entry name='Name'>machine</Entry></Key></Machine>
    <User section='Settings'><Key name='Trace'><Entry name='Level' type='int'>0</Entry><Entry name='Name'>user</Entry></Key></User>
  </Component>
  <Component id='K0000128' version='2.0' progPath='{dir}'>
    <User section='Settings'><Key name='Trace'><Entry name='Level' type='int'>9</Entry></Key></User>
  </Component>
  <Component id='K0000150' installed='false' />"))
            {
                Assert.Equal(store.Folder, DmsConfigDb.GetComponentProgPath("K0000128"));
                Assert.Equal(store.Folder + "/user", DmsConfigDb.GetComponentUserConfigPath("K0000128"));
                Assert.True(DmsConfigDb.IsComponentInstalled(DmsComponentId.K0000128));
                Assert.False(DmsConfigDb.IsComponentInstalled("K0000150"));
                Assert.Equal("8.0", DmsConfigDb.GetConfigDbComponent("K0000128").ComponentVersion);

                // The active data folder is missing: the install folder is taken and activated in the store.
                Assert.Equal(store.Folder + "/data", DmsConfigDb.GetComponentDataPath("K0000128", null, "DATA"));
                Assert.Equal(store.Folder + "/data", DmsConfigDb.GetComponentActiveDataPath("K0000128", null, "DATA"));

                // By strategy: a user value equal to default falls back to the machine value; the version is honoured.
                Assert.Equal(5, DmsConfigDb.GetComponentSettingByStrategy<int>("K0000128", "Trace", "Level"));
                Assert.Equal(9, DmsConfigDb.GetComponentSettingByStrategy<int>("K0000128", "2.0", "Trace", "Level"));
                Assert.Equal("user", DmsConfigDb.GetComponentSettingByStrategy<string>("K0000128", "Trace", "Name"));

                DmsConfigDb.SetComponentUserSetting("K0000128", "1.0", "Trace", "Name", "written");
                DmsConfigDb.SetComponentUserSetting("K0000128", "1.0", "Trace", "Missing", "ignored");
                Assert.Equal("written", DmsConfigDb.GetComponentUserSetting<string>("K0000128", "Trace", "Name"));
                Assert.DoesNotContain("ignored", File.ReadAllText(store.FileName));
            }
        }

        [Fact]
        public void MissingComponentOrPathIsAnInfrastructureError()
        {
            using (var store = new TestConfigDb("<Component id='K0000128' progPath='{dir}/missing' />"))
            {
                var noPath = Assert.Throws<DmsInfrastructureException>(() => DmsConfigDb.GetComponentProgPath("K0000128"));
                Assert.Contains("does NOT exist", noPath.InnerException.Message);
                var noComponent = Assert.Throws<DmsInfrastructureException>(() => DmsConfigDb.GetComponentUserSetting<string>("K0005198", "Trace", "Name"));
                Assert.Contains("NO component K0005198", noComponent.InnerException.Message);
                Assert.Null(DmsConfigDb.GetConfigDbComponent("K0005198"));
                Assert.Throws<ArgumentNullException>(() => DmsConfigDb.GetComponentProgPath(""));
            }
        }
    }

    /// <summary>
    /// Points PELDEREL_CONFIGDB at a store file of its own while it lives; {dir} in the components
    /// stands for a fresh folder. The store also names the test folder as the program folder of
    /// K0005199, from which the service provider loads Shared.Base.
    /// </summary>
    internal sealed class TestConfigDb : IDisposable
    {
        private readonly string _previous = Environment.GetEnvironmentVariable("PELDEREL_CONFIGDB");

        public TestConfigDb(string components)
        {
            Folder = Path.Combine(Path.GetTempPath(), "p003-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "data"));
            FileName = Path.Combine(Folder, "ConfigDB.xml");
            File.WriteAllText(FileName, "<ConfigDB systemPath='" + Folder + "'><Component id='K0005199' progPath='"
                + AppDomain.CurrentDomain.BaseDirectory + "' />" + components.Replace("{dir}", Folder) + "</ConfigDB>");
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", FileName);
        }

        public string Folder { get; }

        public string FileName { get; }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PELDEREL_CONFIGDB", _previous);
        }
    }
}
