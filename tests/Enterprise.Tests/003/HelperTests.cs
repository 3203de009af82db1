/*
 * Exercises the shared helper statics and services against a temporary configuration store in
 * which component K0005201's program folder is the test's own output folder, so token resolution
 * and assembly loading both point at the running binaries. Services are fetched from
 * DmsServiceProvider by interface. The second case checks the failure paths: an unregistered
 * interface yields null, an unresolvable location token throws FileNotFoundException, and a null
 * assembly name throws ArgumentNullException.
 */
using System;
using System.IO;
using Torderel.PeldeRel.Shared.Interfaces;
using Xunit;

namespace Enterprise.Tests.P003
{
    /// <summary>
    /// The helpers resolve tokens, load assemblies, convert types, serve files, folders,
    /// ids and dates, and serialize the context container.
    /// </summary>
    public class HelperTests
    {
        [Fact]
        public void HelpersDoTheirWork()
        {
            // The trailing slash is trimmed here and for binFolder, so the progPath stored for
            // K0005201 and the expected paths below are the same string.
            using (var store = new TestConfigDb("<Component id='K0005201' progPath='" + AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "' />"))
            {
                string binFolder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
                Assert.Equal(binFolder + "/sub", DmsTokenResolver.ResolveTokens("{{ComponentId.ProgPath(K0005201)}}/sub"));
                // Double-brace text that is not a known token form is expected back unchanged, not
                // as an error.
                Assert.Equal("plain {{text}}", DmsTokenResolver.ResolveTokens("plain {{text}}"));
                Assert.Equal("Torderel.PeldeRel.Shared.Base",
                    DmsAssemblyLoader.LoadAssembly("Torderel.PeldeRel.Shared.Base", "{{ComponentId.ProgPath(K0005201)}}").GetName().Name);
                // With a null location the same assembly still loads by its name alone.
                Assert.Equal("Torderel.PeldeRel.Shared.Base", DmsAssemblyLoader.LoadAssembly("Torderel.PeldeRel.Shared.Base", null).GetName().Name);

                var converter = DmsServiceProvider.GetService<IDmsTypeConverter>();
                Assert.Equal(12, converter.ConvertTo<string, int>("12"));

                var folders = DmsServiceProvider.GetService<IDirectoryServicesProvider>();
                string newFolder = Path.Combine(store.Folder, "new");
                Assert.True(folders.CreateIfNotExists(newFolder));
                Assert.True(folders.Exists(newFolder));

                var files = DmsServiceProvider.GetService<IFileServicesProvider>();
                string older = Path.Combine(newFolder, "older.txt"), newer = Path.Combine(newFolder, "newer.txt");
                File.WriteAllText(older, "1");
                File.WriteAllText(newer, "2");
                // Backdating by ten days puts older past the five-day limit given to DeleteFiles
                // below, while newer, written just now, stays inside it and must survive.
                File.SetLastWriteTime(older, DateTime.Now.AddDays(-10));
                Assert.True(files.IsFirstFileNewer(newer, older));
                Assert.True(files.DeleteFiles(newFolder, 5));
                Assert.False(File.Exists(older));
                Assert.True(File.Exists(newer));

                var ids = DmsServiceProvider.GetService<IIdServicesProvider>();
                // Two calls in a row must give two different ids.
                Assert.NotEqual(ids.GetNewSysRowId(), ids.GetNewSysRowId());
                Assert.False(string.IsNullOrEmpty(DmsServiceProvider.GetService<Torderel.PeldeRel.Shared.Interfaces.Services.IDateTimeHelperService>().GiveDateFormatForSysTimeStamp()));
                // 03:04:05.678 comes back with Millisecond equal to 0.
                Assert.Equal(0, new DateTime(2020, 1, 2, 3, 4, 5, 678).TrimMilliseconds().Millisecond);

                var serializer = DmsServiceProvider.GetService<IContextContainerSerializer>();
                // Serialize and Deserialize both work through the interface type, so the values
                // must survive a round trip to XML text and back.
                string xml = serializer.Serialize<IContextContainer>(new ContextContainer { Application = ApplicationContext.Vorgangsmappe, Workflow = WorkflowContext.Capture, ResponsibleEmployee = "4711", ProcessId = 3 });
                var container = serializer.Deserialize<IContextContainer>(xml);
                Assert.Equal(ApplicationContext.Vorgangsmappe, container.Application);
                Assert.Equal(WorkflowContext.Capture, container.Workflow);
                Assert.Equal("4711", container.ResponsibleEmployee);

                Assert.False(DmsSystemInfo.IsRunningOnWts());
            }
        }

        [Fact]
        public void UnknownServiceOrBadLocationFails()
        {
            // IDisposable is not a registered service, so GetService is expected to return null
            // instead of throwing.
            Assert.Null(DmsServiceProvider.GetService<IDisposable>());
            Assert.Throws<FileNotFoundException>(() => DmsAssemblyLoader.LoadAssembly("Torderel.PeldeRel.Shared.Base", "{{Unknown}}"));
            Assert.Throws<ArgumentNullException>(() => DmsAssemblyLoader.LoadAssembly(null, null));
        }
    }
}
