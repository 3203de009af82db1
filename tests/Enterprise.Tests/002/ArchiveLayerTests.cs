/*
 * Exercises the archive session end to end: storing and finding documents, check-out and check-in
 * revisions, settings, globals, users and groups, server drives and pools, login failures, client
 * suffixes, uid conversion, locked property access and case-insensitive late binding. Each test
 * gets a fresh instance, logged in as ADMIN by the constructor and disposed afterwards. The
 * per-instance tag is built into every subject, user, group, drive and pool name, so one run's
 * objects never match another's queries.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Infrastructure;
using Torderel.PeldeRel.Shared.Saperion.LowLevel.Api;
using Xunit;

namespace Enterprise.Tests.P002
{
    /// <summary>
    /// The archive layer (002) against the archive server stand-in on the DMS database. The archive
    /// session belongs to the work station, so these tests run one after another.
    /// </summary>
    [Collection("Archive session")]
    public class ArchiveLayerTests : IDisposable
    {
        /// <summary>
        /// Eight uppercase hex digits of a new GUID; xUnit builds a new instance per test, so each
        /// test gets its own tag.
        /// </summary>
        private readonly string _tag = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
        private readonly SaperionApplication _app = new SaperionApplication();

        public ArchiveLayerTests()
        {
            _app.Login("ADMIN", "");
        }

        public void Dispose()
        {
            _app.Dispose();
        }

        /// <summary>
        /// Writes the content to a temp file named by the tag, archives it in I_ARCHIV with BETREFF
        /// set to the subject and fails the test unless Store succeeds; the returned document
        /// carries HexUid and Uid for later loads.
        /// </summary>
        private IDocument StoreDocument(string subject, string content)
        {
            string file = Path.Combine(Path.GetTempPath(), "c2-" + _tag + ".txt");
            File.WriteAllText(file, content);
            IDocument document = _app.CreateDoc();
            document.Dbname = "I_ARCHIV";
            document.InsertFile(file);
            document.SetProperty("BETREFF", subject);
            Assert.True(document.Store());
            return document;
        }

        [Fact]
        public void LoginAndQuery_FindsTheStoredDocument()
        {
            StoreDocument("C1 " + _tag, "c1");

            // The static SaperionComApi.Application sees the session the constructor opened with
            // _app, so it reports the admin's full name.
            Assert.Equal("Administrator", SaperionComApi.Application.UserFullName);
            // The filter names the tagged subject, so exactly one row must come back: First
            // reaches it and Next finds nothing further.
            using (ICursor cursor = SaperionComApi.Application.SelectQuery("I_ARCHIV", "BETREFF = 'C1 " + _tag + "'"))
            {
                Assert.Equal(1, cursor.Count);
                Assert.True(cursor.First());
                Assert.Equal("C1 " + _tag, cursor.Document.GetProperty("BETREFF"));
                Assert.False(cursor.Next());
            }
            // The same search as an SQL text; the statement needs its "@SELECT[*]" prefix.
            using (ICursor cursor = _app.SelectSql("I_ARCHIV", "@SELECT[*] FROM I_ARCHIV WHERE BETREFF = 'C1 " + _tag + "'"))
                Assert.Equal(1, cursor.Count);
            string hit = _app.SelectDoc("I_ARCHIV", "SUCHE_SB", "BETREFF = 'C1 " + _tag + "'");
            // SelectDoc answers with a string, and for this single match that string begins with
            // "1 ".
            Assert.StartsWith("1 ", hit);
        }

        [Fact]
        public void DocumentCheckOutAndCheckIn_StoresANewRevision()
        {
            IDocument stored = StoreDocument("C2 " + _tag, "first");
            IDocument document = _app.CreateDoc();
            // A fresh document loaded by HexUid; its RevisionUid is taken before check-out so the
            // new revision can be told apart.
            document.Load(stored.HexUid);
            string firstRevision = document.RevisionUid;
            // Added before check-out, so check-in stores it as the comment of the new revision.
            document.AddProperty("svRevComment", true, "edited");

            Assert.True(document.CheckOut(1));
            Assert.Equal("Administrator", document.CheckedBy());
            // Check-out places the file at FileFullName; it is overwritten there so check-in
            // stores "second" as revision 2.
            File.WriteAllText(document.FileFullName, "second");
            Assert.True(document.CheckIn(1));

            IDocument reloaded = _app.CreateDoc();
            reloaded.Load(stored.HexUid);
            Assert.NotEqual(firstRevision, reloaded.RevisionUid);
            Assert.Equal("2", reloaded.GetProperty("SvRevVersion"));
            Assert.Equal("edited", reloaded.GetProperty("SVREVCOMMENT"));
            // After check-in nobody holds the document, so CheckedBy gives an empty string.
            Assert.Equal(string.Empty, reloaded.CheckedBy());
            string copy = Path.Combine(Path.GetTempPath(), "c2-copy-" + _tag + ".txt");
            reloaded.SaveAs(1, copy);
            Assert.Equal("second", File.ReadAllText(copy));
            // an old revision's uid still finds the document
            IDocument byRevision = _app.CreateDoc();
            byRevision.Load(firstRevision);
            Assert.Equal(stored.HexUid, byRevision.HexUid);
        }

        [Fact]
        public void SettingsGlobalsUsersAndServerObjects()
        {
            var configuration = new DmsConfigurationHandler();
            // The key does not exist yet, so the default comes back.
            Assert.Equal("fallback", configuration.GetConfigurationValue("C3 " + _tag, "Key", "fallback"));
            configuration.SetConfigurationValue("C3 " + _tag, "Key", "value");
            // Section and key are given in other case than they were written, so the lookup
            // ignores case, and both APIs read the same store.
            Assert.Equal("value", _app.ReadString("c3 " + _tag, "KEY", "fallback"));

            Assert.True(_app.CreateGlobal("C3" + _tag));
            // Set as the number 42 but read back as the string "42".
            Assert.True(_app.SetGlobal("C3" + _tag, 42));
            Assert.Equal("42", _app.GetGlobal("C3" + _tag));

            _app.AddUser("U" + _tag);
            _app.AddGroup("G" + _tag);
            // The finally block removes the user and group even when an assertion fails.
            try
            {
                IUser user = _app.SearchUser("u" + _tag);
                user.AddGroup("G" + _tag);
                // The group's Users gives its members' names; with one member that is exactly the
                // user's name.
                Assert.Equal("U" + _tag, _app.SearchGroup("G" + _tag).Users);
                Assert.Contains(_app.Users.Cast<IUser>(), u => u.Name == "U" + _tag);
            }
            finally
            {
                _app.DeleteUser("U" + _tag);
                _app.DeleteGroup("G" + _tag);
            }

            var server = new SaperionServer();
            Assert.True(server.Connect());
            IDrive drive = server.Drives.Add("D" + _tag, Path.GetTempPath());
            try
            {
                // A new drive holds no medium until Format gives it one.
                Assert.False(drive.HasMedium);
                Assert.True(drive.Format("M" + _tag, 100));
                Assert.Equal("M" + _tag, server.GetDrive("D" + _tag).Medium.Name);
                IServerPool pool = server.ServerPools.Add("P" + _tag, "M" + _tag, 80, true);
                Assert.Equal(80, pool.MaxUse);
                IGlobalPool globalPool = server.GlobalPools.Add("GP" + _tag, "P" + _tag);
                Assert.Equal("P" + _tag, globalPool.Pool.Name);
                // The server pool cannot be deleted while the global pool refers to it; the &&
                // deletes the global pool first, then the server pool.
                Assert.False(pool.Delete());
                Assert.True(globalPool.Delete() && pool.Delete());
            }
            finally
            {
                // The medium exists only if Format succeeded, hence the null check before deleting
                // it together with the drive.
                drive.Medium?.Delete(true);
                drive.Delete();
            }
        }

        [Fact]
        public void Login_WithWrongPasswordOrUnknownUser_FailsAndKeepsTheSession()
        {
            // Neither failed login replaces the ADMIN session; UserName is read under the guard to
            // prove it is still there.
            Assert.Throws<COMException>(() => _app.Login("ADMIN", "wrong"));
            Assert.Throws<COMException>(() => _app.Login("NOBODY" + _tag, ""));
            using (DisableGuardNativeObject.Guard(_app))
                Assert.Equal("ADMIN", _app.UserName);
        }

        [Fact]
        public void SysClientSuffix_IsTheClientIdInHexOnlyForPositiveIds()
        {
            // The client id 26 gives the suffix "_1a", an underscore followed by 26 in lowercase
            // hex.
            _app.Login("ADMIN", "", 0, false, "26");
            Assert.Equal(26, _app.SysClient);
            Assert.Equal("_1a", _app.SysClientSuffix);
            // An empty client id gives no suffix at all.
            _app.Login("ADMIN", "", 0, false, "");
            Assert.Equal(string.Empty, _app.SysClientSuffix);
        }

        [Fact]
        public void FrontendUid_ConvertsToTheDocumentsHexUid()
        {
            IDocument document = StoreDocument("Uid " + _tag, "x");
            // The helper turns the frontend Uid into the same hex form that HexUid gives.
            Assert.Equal(document.HexUid, new DmsDocumentHelper().ConvertFrontendUidToHexUid(document.Uid));
        }

        [Fact]
        public void DocumentAccess_ReadsLocksAndSavesChangedIndexValues()
        {
            IDocument stored = StoreDocument("Access " + _tag, "x");
            var access = new DmsDocumentAccess();
            var document = new Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects.DmsDocument { XhDoc = stored.HexUid };

            // Reading the properties with false also takes the document's lock, which OwnsLock
            // reports.
            access.GetDocumentProperties(document, false);
            Assert.True(document.OwnsLock);
            Assert.Equal("Access " + _tag, document.Subject);
            document.Properties.SetPropertyValue("BETREFF", "Changed " + _tag);
            access.SaveModifiedDocument(document);
            access.CloseDocument(document);

            // CloseDocument releases the lock, so the stored document can be locked again and is
            // then unlocked.
            Assert.False(document.OwnsLock);
            Assert.Equal("Changed " + _tag, access.GetPropertyByName(stored.HexUid, "BETREFF"));
            Assert.True(stored.Lock());
            stored.Unlock();
        }

        [Fact]
        public void LateBinding_IgnoresTheCaseOfMemberNames()
        {
            // the wrapper asks for "hWnd", the native window object calls it HWnd
            Assert.Equal(42L, new TopLevelWindows(new NativeWindow()).HWnd);
        }

        /// <summary>
        /// Exposes only HWnd, so the 42 read through TopLevelWindows can come from no other member.
        /// </summary>
        public class NativeWindow
        {
            public long HWnd => 42L;
        }
    }
}
