/*
 * These tests exercise the document tray's data access through the plug-in's own service
 * container. Because xUnit makes a new instance for each test, every test gets its own temporary
 * data folder and its own root WorkItem, with the data folder and a connection manager registered
 * before the plug-in loader adds the plug-in assembly's services. Lookup tests write wrapped XML
 * through Supply, request-based tests write raw XML and register request services through
 * SupplyRequestData, and database tests insert rows with Execute and delete them again in finally.
 * Dispose removes the folder with everything written into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Npgsql;
using Torderel.Framework.Data;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Data.Saperion;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Employee;
using Torderel.PeldeRel.DocTrayPlugIn.Phantasy;
using Torderel.Sdd.Data.ClientInterfaces;
using Xunit;

namespace Enterprise.Tests.P021
{
    /// <summary>
    /// The DMS data access of the document tray as the plug-in's service model builds it: lookup
    /// lists from the data service (a data folder here), the user check on the DMS database and the
    /// filing of a tray file into the archive.
    /// </summary>
    [Collection("Archive session")]
    public class DmsDataAccessTests : IDisposable
    {
        /// <summary>
        /// Supply writes lookup files into this subfolder of the data folder, one file per element
        /// name.
        /// </summary>
        private const string Contract = "PeldeRel.Contract.1.0";
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each instance's folder name is
        /// unique and two test runs cannot share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "sdd-" + Guid.NewGuid().ToString("N"));
        private readonly WorkItem root = new WorkItem();

        public DmsDataAccessTests()
        {
            Directory.CreateDirectory(Path.Combine(this.folder, Contract));
            // Both services are added before RegisterServices, so they are already in the
            // container when the plug-in assembly's services are registered.
            this.root.Services.Add<IDataObjectCollectionAccess>(new DataFolder(this.folder));
            this.root.Services.Add<IConnectionManager>(new ConnectionManager());
            PlugInLoader.RegisterServices(this.root, typeof(DmsDataAccess).Assembly);
        }

        public void Dispose()
        {
            // The recursive delete also takes the contract subfolders and any file a test wrote,
            // such as scan.pdf.
            Directory.Delete(this.folder, true);
        }

        private IDmsDataAccess DataAccess
        {
            // This looks the service up again on every access, which is why the cache test keeps
            // the result in a local.
            get { return this.root.Services.Get<IDmsDataAccess>(true); }
        }

        private void Supply(string element, string items)
        {
            // The file is named after the element and wraps the items in that element inside a Dms
            // root; Supply("DokuStatus", items), for example, writes DokuStatus.xml as <Dms
            // xmlns=...><DokuStatus>items</DokuStatus></Dms>.
            File.WriteAllText(Path.Combine(this.folder, Contract, element + ".xml"),
                "<Dms xmlns=\"http://xml.torderel.de/Dms/v01\"><" + element + ">" + items + "</" + element + "></Dms>");
        }

        [Fact]
        public void ReadDocumentStatus_PutsTheEmptyChoiceFirst()
        {
            Supply("DokuStatus", "<DokuStatus ID=\"1\" Description=\"offen\" /><DokuStatus ID=\"2\" Description=\"erledigt\" />");

            var states = this.DataAccess.ReadDocumentStatus();

            // The read adds an entry with an empty description ahead of the supplied ones, which
            // keep their file order.
            Assert.Equal(new[] { "", "offen", "erledigt" }, states.Select(s => s.Description));
        }

        [Fact]
        public void ReadOrdner_FiltersByAreaAndAnswersLaterReadsFromTheCache()
        {
            Supply("Ordner", "<Ordner ID=\"10\" Description=\"Steuern\" Link_ID=\"1\" /><Ordner ID=\"11\" Description=\"Lohn\" Link_ID=\"2\" />");
            // The same instance serves both reads, so the second one can only be answered from
            // that instance's own cache.
            var access = this.DataAccess;

            var areaOne = access.ReadOrdner("1");
            // Once the file is gone, the area "2" read can only succeed if the first read cached
            // the whole list and did not keep just area 1.
            File.Delete(Path.Combine(this.folder, Contract, "Ordner.xml"));
            var areaTwo = access.ReadOrdner("2");

            // Link_ID picks the area, and each area's result gets its own leading empty entry.
            Assert.Equal(new[] { "", "Steuern" }, areaOne.Select(o => o.Description));
            Assert.Equal(new[] { "", "Lohn" }, areaTwo.Select(o => o.Description));
        }

        [Fact]
        public void CheckUserId_CountsTheUsersWithThePersonnelNumber()
        {
            // "T" plus 10 hex characters gives an 11-character personnel number that is new on
            // each run.
            string single = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
            string twice = "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
            // The second number is inserted twice, so two rows match it.
            Execute("insert into xsusr_schema (pnr, langname) values (@a, 'Erika Muster'), (@b, 'Eins'), (@b, 'Zwei')", single, twice);
            this.root.Services.Get<ISaperionAccessController>(true).UserLogin();
            try
            {
                int errorCode;
                string userName;
                // errorCode returns how many users have the number; only a single match also
                // returns the long name.
                this.DataAccess.CheckUserId(single, out errorCode, out userName);
                Assert.Equal(1, errorCode);
                Assert.Equal("Erika Muster", userName);

                this.DataAccess.CheckUserId(twice, out errorCode, out userName);
                // With two matches the name stays empty because no single user is chosen.
                Assert.Equal(2, errorCode);
                Assert.Equal(string.Empty, userName);

                this.DataAccess.CheckUserId("unknown-" + single, out errorCode, out userName);
                // A number with no rows returns 0.
                Assert.Equal(0, errorCode);
            }
            finally
            {
                // This removes all three inserted rows even when an assertion failed.
                Execute("delete from xsusr_schema where pnr in (@a, @b)", single, twice);
            }
        }

        [Fact]
        public void AddNewDocument_FilesTheTrayFileWithItsIndexValues()
        {
            var controller = this.root.Services.Get<ISaperionAccessController>(true);
            // Initialize must succeed before the login and the filing below.
            Assert.True(controller.Initialize());
            controller.UserLogin();
            string file = Path.Combine(this.folder, "scan.pdf");
            File.WriteAllText(file, "%PDF-1.4 tray document");
            var guid = Guid.NewGuid();
            // The unique id is stored in upper case, while the lookup below passes the lower-case
            // form from guid.ToString(), so finding it shows the search matches across case.
            var properties = new Dictionary<string, string> { { "UNIQUE_DOK_ID", guid.ToString().ToUpperInvariant() }, { "BETREFF", "Bescheid 2025" } };

            Assert.True(controller.AddNewDocument("I_ARCHIV", "scan.pdf", new List<string> { file }, properties));

            Assert.NotEqual(string.Empty, controller.GetDocNrByUniqueDocId(guid.ToString(), "I_ARCHIV"));
            // An id that was never filed returns an empty string, not an exception.
            Assert.Equal(string.Empty, controller.GetDocNrByUniqueDocId(Guid.NewGuid().ToString(), "I_ARCHIV"));
        }

        [Fact]
        public void GetResponsibilitiesForClient_ReadsRowsWrittenWithAnEndTag()
        {
            var client = Guid.NewGuid();
            // Each row is written with an explicit end tag (<ZU ...></ZU>) instead of a
            // self-closing element.
            SupplyRequestData("Torderel.Arbeitsplatz.Contract.1.0", "TORDEREL.p_p_lue_Select_Zustaendigkeit",
                "<Zustaendigkeiten><ZU ZuMaID=\"" + client + "\" ZuMiNr=\"7\" AgBezeichnung=\"Lohn\"></ZU>"
                + "<ZU ZuMaID=\"" + client + "\" ZuMiNr=\"7\" AgBezeichnung=\"Finanzbuchhaltung\"></ZU></Zustaendigkeiten>");
            var access = this.root.Services.Get<IEmployeeDataAccess>(true);

            // The read runs on a pool thread with a 30-second wait, so a read that never returns
            // fails this test instead of blocking the run.
            var read = Task.Run(() => access.GetResponsibilitiesForClient(client));

            Assert.True(read.Wait(TimeSpan.FromSeconds(30)), "the read does not return");
            // The result is keyed by ZuMiNr, so both rows with number 7 collect under key 7 in
            // file order.
            Assert.Equal(new[] { "Lohn", "Finanzbuchhaltung" }, read.Result[7]);
        }

        [Fact]
        public void ReadLawFile_StepsOverAnEmptyAssignment()
        {
            var id = Guid.NewGuid();
            // The assignment list holds one empty <Auftrag />, which must produce no assignment.
            SupplyRequestData("Torderel.Phantasy.Contract.1.0", "Akte",
                "<Akten><Akte Id=\"" + id + "\"><RegisterNr>105000123</RegisterNr><Rubrum>Muster ./. Beispiel</Rubrum><StandortO>1234</StandortO></Akte>"
                + "<AktenAuftraege><Auftrag /></AktenAuftraege></Akten>");
            var access = this.root.Services.Get<IPhantasyDataAccess>(true);

            var read = Task.Run(() => access.ReadLawFile(id));

            Assert.True(read.Wait(TimeSpan.FromSeconds(30)), "the read does not return");
            Assert.Equal("Muster ./. Beispiel", read.Result.Rubrum);
            Assert.Empty(read.Result.LawFileAssignments);
        }

        [Fact]
        public void FindEmployee_ShowsTheNameOfAnEmployeeWithoutANumber()
        {
            var id = Guid.NewGuid();
            // The employee has first and last name but no number element.
            SupplyRequestData("Torderel.IntegratedEmployee.Contract.Browse.1.0", "Employee",
                "<Employees><Employee Id=\"" + id + "\" Status=\"1\"><Vorname>Erika</Vorname><Nachname>Muster</Nachname></Employee></Employees>");

            var employee = this.root.Services.Get<IEmployeeDataAccess>(true).FindEmployee(id);

            // The display name is formed as "last name, first name".
            Assert.Equal("Muster, Erika", employee.DisplayName);
        }

        [Fact]
        public void UserListsRegisterOnTheirParentUnderTheirOwnElementType()
        {
            var dms = new Dms { Personal = new PersonalCollection(), Benutzer = new BenutzerCollection(), BoBenutzer = new BoBenutzerCollection() };

            // GetCollection is keyed by the element type's full name, which Type.ToString()
            // returns with its namespace.
            Assert.Same(dms.Personal, dms.GetCollection(typeof(Personal).ToString()));
            Assert.Same(dms.Benutzer, dms.GetCollection(typeof(Benutzer).ToString()));
            Assert.Same(dms.BoBenutzer, dms.GetCollection(typeof(BoBenutzer).ToString()));
        }

        private void SupplyRequestData(string contract, string element, string xml)
        {
            Directory.CreateDirectory(Path.Combine(this.folder, contract));
            // Unlike Supply, this writes the XML as given, without a Dms wrapper.
            File.WriteAllText(Path.Combine(this.folder, contract, element + ".xml"), xml);
            // The same data folder also answers requests, reading the file named after the element
            // under the contract folder.
            this.root.Services.Add<IRequestHandler>(new DataFolder(this.folder));
            this.root.Services.Add<IRequestHelper>(new RequestHelper());
        }

        private static void Execute(string sql, string a, string b)
        {
            // This uses the same static connection string as the registered ConnectionManager, so
            // the rows land in the database that CheckUserId queries.
            using (var connection = new NpgsqlConnection(ConnectionManager.ConnectionString))
            {
                connection.Open();
                using (var command = new NpgsqlCommand(sql, connection))
                {
                    // Both parameters are always bound, because the insert and the delete each use
                    // both @a and @b.
                    command.Parameters.AddWithValue("a", a);
                    command.Parameters.AddWithValue("b", b);
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
