/*
 * Reads and writes the Office integration settings through the services while TestConfigDb points
 * component K0000180's program, central and user paths into its own folder. Archive profiles are
 * read from sap_ini rows that Ini writes. The first test copies the repository's settings file
 * into the central folder and logs in before asking the services. The second starts from empty
 * folders to follow defaults, a write and both copies. The third adds PowerPoint archive profiles
 * 2 to 5 and removes them in finally. Ini and Execute are also used by the P007 tests.
 */
using System.IO;
using System.Linq;
using Enterprise.Tests.P003;
using Npgsql;
using Torderel.PeldeRel.AppComponents.Base.Services;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileServices;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Xunit;

namespace Enterprise.Tests.P010
{
    /// <summary>
    /// The Office integration's settings file (user copy, central copy, program folder of
    /// K0000180) and its profiles from the archive client's INI sections MsOffice.*.
    /// </summary>
    [Collection("Archive session")]
    public class OiSettingsAndProfilesTests
    {
        /// <summary>
        /// The three paths are built on {dir}, and the tests create the matching prog, central and
        /// user subfolders under configDb.Folder.
        /// </summary>
        private const string Components =
            "<Component id='K0000180' progPath='{dir}/prog' configPath='{dir}/central' userConfigPath='{dir}/user' />";

        [Fact]
        public void SettingsFileAndProfiles_AreReadThroughTheServices()
        {
            using (var configDb = new TestConfigDb(Components))
            using (var app = new SaperionApplication())
            {
                Directory.CreateDirectory(Path.Combine(configDb.Folder, "user"));
                Directory.CreateDirectory(Path.Combine(configDb.Folder, "central"));
                // The user folder stays empty, so the central copy is the one read.
                File.Copy(Path.Combine(RepositoryRoot(), "010_TorderelPeldeRelAppComponentsBas", "config", "DMSClassicOISettings.xml"),
                    Path.Combine(configDb.Folder, "central", "DMSClassicOISettings.xml"));
                // The login comes before any service call.
                app.Login("ADMIN", "");

                OiSettings settings = DmsServiceProvider.GetService<IOiSettingsService>().ReadOiSettings();
                OiProfileBase[] profiles = DmsServiceProvider.GetService<IOiProfileService>()
                    .GetApplicationProfiles(OiApplication.Word, typeof(OiProfileArchive), "Administrator").ToArray();

                // The expected values come from the copied settings file and the Word archive
                // profile in sap_ini: one usable profile for Administrator, with a single property
                // mapping into BETREFF.
                Assert.Equal(4, settings.OfficeComponents.Count);
                Assert.Equal(2000, settings.UseCaseParameter.MaxSaveDelayDuration);
                Assert.Equal(3, settings.OutlookSettings.AttachmentPathDeleteRepeatCount);
                var archive = (OiProfileArchive)Assert.Single(profiles);
                Assert.Equal("I_ARCHIV", archive.Ddc);
                Assert.Equal("ABLAGE_SB", archive.Mask);
                Assert.True(archive.HideMask);
                FieldMapping mapping = Assert.Single(archive.Mappings);
                Assert.Equal(SourceType.Property, mapping.SourceType);
                Assert.Equal("BETREFF <- Property:Name", mapping.ToString());
            }
        }

        [Fact]
        public void SettingsFile_UserCopyWinsOverCentral_DefaultsWithoutFile_WrittenToTheUserFolder()
        {
            using (var configDb = new TestConfigDb(Components))
            {
                foreach (string folder in new[] { "user", "central", "prog" })
                {
                    Directory.CreateDirectory(Path.Combine(configDb.Folder, folder));
                }
                var service = new OiSettingsService();
                OiSettings defaults = service.ReadOiSettings();
                // With all three folders empty, the service returns defaults with no office
                // components.
                Assert.Empty(defaults.OfficeComponents);

                defaults.InfrastructureSettings.DelayForFileDelete = 100;
                defaults.OfficeComponents.Add(new OfficeComponent { ApplicationName = OiApplication.Excel, Active = true });
                service.WriteOiSettings(defaults);
                // The write goes to the user folder, not to central or prog.
                Assert.True(File.Exists(Path.Combine(configDb.Folder, "user", "DMSClassicOISettings.xml")));

                File.WriteAllText(Path.Combine(configDb.Folder, "central", "DMSClassicOISettings.xml"),
                    "<OiSettings><InfrastructureSettings><DelayForFileDelete>900</DelayForFileDelete></InfrastructureSettings></OiSettings>");
                // A central copy with 900 now exists, yet the user copy's 100 is read. Excel comes
                // back Active, and Word has no component, so its lookup gives null.
                OiSettings read = new OiSettingsService().ReadOiSettings();
                Assert.Equal(100, read.InfrastructureSettings.DelayForFileDelete);
                Assert.True(service.GetOfficeComponent(OiApplication.Excel, read).Active);
                Assert.Null(service.GetOfficeComponent(OiApplication.Word, read));

                File.Delete(Path.Combine(configDb.Folder, "user", "DMSClassicOISettings.xml"));
                // With the user copy deleted, the central 900 is read.
                Assert.Equal(900, new OiSettingsService().ReadOiSettings().InfrastructureSettings.DelayForFileDelete);
            }
        }

        [Fact]
        public void Profiles_AddModeOnlyIsInactive_UserListRestrictsToWholeNames_MissingDdcIsMarked()
        {
            const string Section = "MsOffice.PowerPoint.";
            try
            {
                // ArchiveCount 5 makes profiles 1 to 5 readable; 2 to 5 are written here, and the
                // existing profile named Ablage is expected first.
                Ini(Section + "Setup", "ArchiveCount", "5");
                Ini(Section + "Archive.2", "Name", "NurHinzufuegen");
                Ini(Section + "Archive.2", "Ddc", "I_ARCHIV");
                Ini(Section + "Archive.2", "Mask", "ABLAGE_SB");
                Ini(Section + "Archive.2", "AddModeOnly", "true");
                Ini(Section + "Archive.3", "Name", "FuerAndere");
                Ini(Section + "Archive.3", "Mask", "ABLAGE_SB");
                Ini(Section + "Archive.3", "UserList", "Jemand Anderes");
                Ini(Section + "Archive.4", "Name", "FuerAdministratoren");
                Ini(Section + "Archive.4", "Mask", "ABLAGE_SB");
                Ini(Section + "Archive.4", "UserList", "Administratoren");
                Ini(Section + "Archive.5", "Name", "FuerAdministrator");
                Ini(Section + "Archive.5", "Mask", "ABLAGE_SB");
                Ini(Section + "Archive.5", "UserList", "Jemand Anderes;Administrator");
                var service = DmsServiceProvider.GetService<IOiProfileService>();

                // For Administrator, profile 2 is AddModeOnly and left out. Profile 3 lists only
                // another user. Profile 4 lists Administratoren, which does not match
                // Administrator as a whole name. Profile 5 lists Administrator after a ';'. That
                // leaves Ablage and FuerAdministrator.
                string[] usable = service.GetApplicationProfiles(OiApplication.PowerPoint, typeof(OiProfileArchive), "Administrator")
                    .Select(p => p.Name).ToArray();
                // This call returns all five profiles, the inactive one included.
                OiProfileArchive[] all = service.GetApplicationProfiles<OiProfileArchive>(OiApplication.PowerPoint, false).ToArray();

                Assert.Equal(new[] { "Ablage", "FuerAdministrator" }, usable);
                Assert.Equal(5, all.Length);
                Assert.False(all[1].Active);
                Assert.Null(all[0].Status);
                // all[2] is profile 3, which has no Ddc set; its status must say the item was not
                // found and name Ddc.
                Assert.Equal(OiProfileUseageState.IemNotFound, all[2].Status.UsageState);
                Assert.Contains("Ddc", all[2].Status.UsageDescription);
            }
            finally
            {
                Ini(Section + "Setup", "ArchiveCount", "1");
                // The added sections are deleted, so later tests see only profile 1.
                Execute("delete from sap_ini where section in (@p0, @p1, @p2, @p3)", Section + "Archive.2", Section + "Archive.3", Section + "Archive.4", Section + "Archive.5");
            }
        }

        internal static void Ini(string section, string key, string value)
        {
            // Upserts one value: a new (section, key) is inserted, and an existing one gets the
            // new value, so keys can be set and reset without deleting first.
            Execute("insert into sap_ini (section, key, value) values (@p0, @p1, @p2) on conflict (section, key) do update set value = excluded.value",
                section, key, value);
        }

        internal static void Execute(string sql, params object[] values)
        {
            using (var connection = new NpgsqlConnection(System.Environment.GetEnvironmentVariable("PELDEREL_DMS_DB") ?? "Host=127.0.0.1;Username=dms;Password=dms;Database=dms"))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                connection.Open();
                for (int i = 0; i < values.Length; i++)
                {
                    // Values are bound by position as @p0, @p1, and so on; the statement runs on
                    // its own connection and returns nothing.
                    command.Parameters.AddWithValue("p" + i, values[i]);
                }
                command.ExecuteNonQuery();
            }
        }

        private static string RepositoryRoot([System.Runtime.CompilerServices.CallerFilePath] string thisFile = null)
        {
            // The caller-info attribute fills thisFile with this source file's path; three levels
            // up from its folder (010, Enterprise.Tests, tests) is the repository root.
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(thisFile), "..", "..", ".."));
        }
    }
}
