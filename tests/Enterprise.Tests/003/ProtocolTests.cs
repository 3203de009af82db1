/*
 * Writes a protocol and a rolling trace for component K0000128, whose log folder and tracing
 * settings come from the temporary configuration store, and reads the files back to check their
 * text. With these machine settings, information and error lines are kept and the verbose line is
 * dropped. The second case checks argument validation: append mode needs rollover options with a
 * base filename, and an unknown protocol id is refused.
 */
using System;
using System.IO;
using System.Linq;
using Torderel.PeldeRel.Shared.Interfaces;
using Xunit;

namespace Enterprise.Tests.P003
{
    /// <summary>
    /// A protocol file and a filtered, rolling trace file in the component's log folder
    /// from the configuration database.
    /// </summary>
    public class ProtocolTests
    {
        private const string Component = @"
  <Component id='K0000128' logPath='{dir}/log'>
    <Machine section='Settings'><Key name='Tracing'>
      <Entry name='Enabled' type='int'>1</Entry><Entry name='Level' type='int'>3</Entry><Entry name='PrefixWithTokens' type='int'>1</Entry>
    </Key></Machine>
  </Component>";

        [Fact]
        public void WritesProtocolAndFilteredRollingTraceIntoComponentLogFolder()
        {
            using (var store = new TestConfigDb(Component))
            {
                string logFolder = Path.Combine(store.Folder, "log");
                // TestConfigDb creates only the data folder, so the log folder named by logPath
                // has to exist before the protocol or trace writes into it.
                Directory.CreateDirectory(logFolder);

                Guid protocol = DmsProtocol.InitializeProtocol("P003Protocol", "1.0", "K0000128");
                // The 0 sits between the format and its argument, so only 7 fills {0}, giving
                // "transferred 7 clients".
                DmsProtocol.WriteLine(protocol, "transferred {0} clients", 0, 7);
                // Location and Name are taken before TerminateProtocol and later combined to open
                // the written file.
                IDmsProtocolStoreInfo protocolStore = DmsProtocol.GetProtocolStoreInformation(protocol);
                DmsProtocol.TerminateProtocol(protocol);

                // Location may end with a separator, so it is trimmed before it is compared with
                // the folder path.
                Assert.Equal(logFolder, protocolStore.Location.TrimEnd('/'));
                string protocolText = File.ReadAllText(Path.Combine(protocolStore.Location, protocolStore.Name));
                Assert.Contains("Application: P003Protocol", protocolText);
                Assert.Contains("| transferred 7 clients", protocolText);

                // 2,600 lines of 1,000 characters fill more than four files of 512 KB: the rolled
                // numbers run 1, 2, 3 and wrap to 1, which replaces the oldest rolled file.
                Guid trace = DmsTracer.InitializeTrace("P003Trace", "K0000128", true,
                    new DmsTraceRolloverOptions { BaseFilename = "p003trace", RolloverFileSizeLimit = 1, RolloverFileNumber = 3 });
                string line = new string('x', 1000);
                for (int i = 0; i < 2600; i++)
                    DmsTracer.TraceInformation(trace, line);
                // The verbose line must be absent from every trace file, not just from the current
                // one.
                DmsTracer.TraceVerbose(trace, "not wanted");
                DmsTracer.TraceError(trace, "failed {0}", 1);
                DmsTracer.TerminateTrace(trace);

                string[] traceFiles = Directory.GetFiles(logFolder, "p003trace*");
                // Four files are the current p003trace.log plus rolled files 1 to 3; the 600 KB
                // bound leaves room above the 512 KB limit for the line that crosses it.
                Assert.Equal(4, traceFiles.Length);
                Assert.True(traceFiles.All(f => new FileInfo(f).Length < 600 * 1024));
                string current = File.ReadAllText(Path.Combine(logFolder, "p003trace.log"));
                // The error is written last, so it lands in the current, unrolled file with its
                // $ERROR$ marker.
                Assert.Contains("$ERROR$ : failed 1", current);
                Assert.DoesNotContain("not wanted", string.Concat(traceFiles.Select(File.ReadAllText)));
            }
        }

        [Fact]
        public void AppendModeWithoutBaseFilenameIsRefused()
        {
            // Null options throw ArgumentNullException, options without BaseFilename throw
            // ArgumentException, and Guid.Empty is not an initialized protocol.
            Assert.Throws<ArgumentNullException>(() => DmsTracer.InitializeTrace("P003Trace", "K0000128", true, null));
            Assert.Throws<ArgumentException>(() => DmsTracer.InitializeTrace("P003Trace", "K0000128", true, new DmsTraceRolloverOptions()));
            Assert.Throws<ArgumentException>(() => DmsProtocol.WriteLine(Guid.Empty, "x"));
        }
    }
}
