/*
 * Drives the binder program's jobs against the shared BinderFixture. Each test opens a FrmMain
 * through the fixture and reaches the form's private methods and fields by reflection through
 * BinderFixture.Call and BinderFixture.Field. It then checks the resulting tree, grid table,
 * archive document or exported file. The fixture's Tag, Subjects, Urls and Work folder supply the
 * expected texts and locations. Where the connector itself is needed, its type is found from the
 * ProgID that SettingsVorgangsmappe returns for the "bnd" source, and it is called late-bound
 * through InvokeMember.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PdfSharp.Pdf.IO;
using PeldeRel.Custom.Vorgangsmappe;
using PeldeRel.Custom.Vorgangsmappe.TreeLib;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.Shared.Interfaces.Utilities;
using Xunit;

namespace Enterprise.Tests.P006
{
    /// <summary>
    /// The jobs of the binder program, each through FrmMain (or the start's own calls) with 009's
    /// connector found by the ProgID in the settings file.
    /// </summary>
    [Collection("Binder")]
    public class BinderJobTests
    {
        /// <summary>
        /// One fixture instance is handed in by xUnit through the constructor and used by every
        /// test of the class.
        /// </summary>
        private readonly BinderFixture _binder;

        public BinderJobTests(BinderFixture binder)
        {
            _binder = binder;
            // xUnit builds a new instance of the class for each test, so UseStore runs before
            // every test body.
            binder.UseStore();
        }

        /// <summary>
        /// Flattens one level of nodes to their display texts in tree order, so a whole level can
        /// be compared with one array; child nodes are not included.
        /// </summary>
        private static string[] Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
        }

        [Fact]
        public void Start_LogsInThroughTheConnectorNamedInTheSettings()
        {
            // The settings file must verify before a source component is read from it.
            Assert.True(SettingsVorgangsmappe.VerifySettingsFile());
            // The ProgID comes from the settings entry for the "bnd" source, not from the test, so
            // this checks the lookup the program itself makes.
            Type connector = ProgIdActivator.GetTypeFromProgID(SettingsVorgangsmappe.GetSourceComponent("bnd"), true);
            Assert.Equal("PeldeRel.Custom.SapLib.SapApi", connector.FullName);
            object instance = Activator.CreateInstance(connector);
            // Login is called late-bound on a fresh instance, and its boxed result is unboxed to
            // bool.
            Assert.True((bool)connector.InvokeMember("Login", BindingFlags.InvokeMethod, null, instance, new object[0]));
        }

        [Fact]
        public void OpenAndSave_TheReaderComponentKeepsTheTree()
        {
            using (FrmMain form = _binder.OpenMainForm())
            {
                // The expected shape: root "Vorgang <Tag>", with Subjects[0] directly under it and
                // folder "Belege" holding Subjects[1] and Subjects[2].
                TreeNode root = form.TreeViewControl.Nodes[0];
                Assert.Equal("Vorgang " + _binder.Tag, root.Text);
                Assert.Equal(new[] { _binder.Subjects[0], "Belege" }, Texts(root.Nodes));
                Assert.Equal(new[] { _binder.Subjects[1], _binder.Subjects[2] }, Texts(root.Nodes[1].Nodes));

                // Written to a new file under Work, apart from the file the form opened.
                string saved = Path.Combine(_binder.Work, "saved.bnd");
                // SaveTree is private, so it is reached by reflection; it returns a boxed bool.
                Assert.True((bool)BinderFixture.Call(form, "SaveTree", saved));
                // Reading back with BndReader checks that the saved file itself keeps the document
                // URLs. Root sub node 0 is the first document, and sub node 1's second child is
                // the third document.
                Tree tree = new BndReader().OpenTree(saved);
                Assert.Equal(_binder.Urls[0], ((Document)tree._rootNode._subNodes[0]).DocsUrl);
                Assert.Equal(_binder.Urls[2], ((Document)tree._rootNode._subNodes[1]._subNodes[1]).DocsUrl);
            }
        }

        [Fact]
        public void Edit_CopyPasteRenamesTheFolderAndDemoteMovesIntoANewFolder()
        {
            using (FrmMain form = _binder.OpenMainForm())
            {
                TreeView tree = form.TreeViewControl;
                TreeNode root = tree.Nodes[0];
                // Folder Belege (index 1) is copied; with the root then selected, the paste lands
                // under the root. The test expects the copy first and renamed, since a folder
                // beside it already has that name.
                tree.SelectedNode = root.Nodes[1];
                BinderFixture.Call(form, "CopyTreeNode");
                tree.SelectedNode = root;
                BinderFixture.Call(form, "PasteTreeNode");
                Assert.Equal("Kopie von Belege", root.Nodes[0].Text);
                Assert.Equal(2, root.Nodes[0].Nodes.Count);

                // After the paste the root holds "Kopie von Belege", Subjects[0] and Belege, so
                // index 1 is now the first document rather than Belege.
                tree.SelectedNode = root.Nodes[1];
                // Demoting that document is expected to put it into a new folder "Neuer Ordner" at
                // the end of the root's children.
                BinderFixture.Call(form, "Tieferstufen");
                Assert.Equal(new[] { "Kopie von Belege", "Belege", "Neuer Ordner" }, Texts(root.Nodes));
                Assert.Equal(_binder.Subjects[0], root.Nodes[2].Nodes[0].Text);
            }
        }

        [Fact]
        public void Edit_PasteKeepsTheFolderNameWhereNoFolderBesideItHasIt()
        {
            using (FrmMain form = _binder.OpenMainForm())
            {
                TreeView tree = form.TreeViewControl;
                TreeNode belege = tree.Nodes[0].Nodes[1];
                // Belege stays selected for both calls, so the paste goes into Belege itself. No
                // folder there has that name, so the copy keeps "Belege" and becomes its first
                // child with both documents.
                tree.SelectedNode = belege;
                BinderFixture.Call(form, "CopyTreeNode");
                BinderFixture.Call(form, "PasteTreeNode");
                Assert.Equal("Belege", belege.Nodes[0].Text);
                Assert.Equal(2, belege.Nodes[0].Nodes.Count);
            }
        }

        [Fact]
        public void Grid_ShowsTheIndexDataOfTheFoldersDocuments()
        {
            using (FrmMain form = _binder.OpenMainForm())
            {
                // Columns are set for the "bnd" type before the refresh fills the table.
                BinderFixture.Call(form, "SetListControlColumns", "bnd");
                form.TreeViewControl.SelectedNode = form.TreeViewControl.Nodes[0].Nodes[1];
                // Calling the timer's Tick handler directly, with no sender, runs the grid refresh
                // at once instead of waiting for the timer.
                BinderFixture.Call(form, "timerListControl_Tick", null, EventArgs.Empty);

                // dt is the form's private table that the refresh filled; its rows follow the
                // folder's document order, so row 1 is Subjects[2].
                DataTable table = BinderFixture.Field<DataTable>(form, "dt");
                Assert.Equal(new object[] { _binder.Subjects[1], _binder.Subjects[2] }, table.Rows.Cast<DataRow>().Select(r => r["Betreff"]).ToArray());
                Assert.Equal("10001", table.Rows[0]["Mandant"]);
                // Position is compared with the int 2, so the column holds a boxed int, not text.
                Assert.Equal(2, table.Rows[1]["Position"]);
                Assert.Equal("I_ARCHIV", table.Rows[1]["Tabelle"]);
                Assert.Equal(_binder.Urls[2], table.Rows[1]["DocsUrl"]);
            }
        }

        [Fact]
        public void Index_MakesANewRevisionAndCheckOutShowsInTheStatus()
        {
            // A fresh document is archived from the binder copy, so its revision number is
            // unaffected by other tests; Archive returns its URL.
            string url = _binder.Archive("F5 " + _binder.Tag, Path.Combine(_binder.Work, "Vorgang.bnd"));
            using (FrmMain form = _binder.OpenMainForm())
            {
                Type connector = ProgIdActivator.GetTypeFromProgID(SettingsVorgangsmappe.GetSourceComponent("bnd"), true);
                object instance = Activator.CreateInstance(connector);
                // Index is called late-bound with the URL; the form's private GetDocStatus must
                // then report the document Accessible.
                connector.InvokeMember("Index", BindingFlags.InvokeMethod, null, instance, new object[] { url });
                Assert.Equal(DocumentStatus.Accessible, BinderFixture.Call(form, "GetDocStatus", url));

                // After a successful CheckOut the same form call must now return CheckedOut.
                Assert.True((bool)connector.InvokeMember("CheckOut", BindingFlags.InvokeMethod, null, instance, new object[] { url }));
                Assert.Equal(DocumentStatus.CheckedOut, BinderFixture.Call(form, "GetDocStatus", url));
            }
            // After the form is closed, the archive is queried directly by the part of the URL
            // after its last '/'. For ".../I_ARCHIV/X", that gives "X". Index is expected to have
            // raised svRevVersion to "2".
            var document = new Saperion.Application().SelectSQL("I_ARCHIV", "UNIQUE_DOK_ID = '" + url.Substring(url.LastIndexOf('/') + 1) + "'");
            Assert.True(document.First());
            Assert.Equal("2", document.Document.GetProperty("svRevVersion"));
        }

        [Fact]
        public void ExportPdf_MergesTheElementsOfEveryDocumentIntoOnePdf()
        {
            string target = Path.Combine(_binder.Work, "Vorgang.pdf");
            using (FrmMain form = _binder.OpenMainForm())
            {
                // The root is selected before FrmPrint is built from the form's rootWorkItem.
                form.TreeViewControl.SelectedNode = form.TreeViewControl.Nodes[0];
                using (var print = new FrmPrint(BinderFixture.Field<WorkItem>(form, "rootWorkItem"), form))
                {
                    BinderFixture.Field<TextBox>(print, "textBoxOutputPathPdf").Text = target;
                    // Convert runs without the print dialog being shown, so its progress window is
                    // put into the private field by hand.
                    typeof(FrmPrint).GetField("progressWindow", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(print, new FrmProgress(ProgressType.PdfConvert));
                    try
                    {
                        // Convert runs inside a UiThreadContext scope that is disposed when it
                        // returns.
                        using (new UiThreadContext())
                            Assert.True((bool)BinderFixture.Call(print, "Convert", true));
                    }
                    catch (Win32Exception)
                    {
                        // At the end the program shows the result with Windows Explorer, which is
                        // not there under Mono; the file is written before.
                    }
                }
            }
            // The merged file is expected to have three pages; Import mode opens it just to read
            // PageCount.
            Assert.Equal(3, PdfReader.Open(target, PdfDocumentOpenMode.Import).PageCount);
        }

        [Fact]
        public void Export_AllTakesEveryDocumentWhileTheTreeIsScrolledDown()
        {
            using (FrmMain form = _binder.OpenMainForm())
            {
                TreeView tree = form.TreeViewControl;
                // A low window whose tree scrolls down to the folder "Belege".
                form.Height = 150;
                Assert.NotEqual(IntPtr.Zero, tree.Handle);
                tree.ExpandAll();
                // Scrolled so that Belege is the first visible node; the next Assert proves the
                // scroll took effect.
                tree.TopNode = tree.Nodes[0].Nodes[1];
                Assert.Equal("Belege", tree.TopNode.Text);
                using (var print = new FrmPrint(BinderFixture.Field<WorkItem>(form, "rootWorkItem"), form))
                {
                    // All scope is chosen instead of the selection.
                    BinderFixture.Field<RadioButton>(print, "radioButtonAll").Checked = true;
                    object[] args = { new PeldeRel.ConvertService.PublicInterface.PdfBookmark() };
                    // GetDocumentNodes is private and takes a PdfBookmark, so it is invoked by
                    // reflection with one in the argument array.
                    var nodes = (System.Collections.IEnumerable)typeof(FrmPrint).GetMethod("GetDocumentNodes", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(print, args);
                    // All three documents must come back in tree order, including Subjects[0],
                    // which is scrolled out of view above TopNode.
                    Assert.Equal(_binder.Subjects.Take(3).ToArray(), nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                }
            }
        }

        [Fact]
        public void ExportTif_WritesOneTifWithAPagePerDocument()
        {
            string target = Path.Combine(_binder.Work, "Vorgang.tif");
            using (FrmMain form = _binder.OpenMainForm())
            {
                form.TreeViewControl.SelectedNode = form.TreeViewControl.Nodes[0];
                using (var print = new FrmPrint(BinderFixture.Field<WorkItem>(form, "rootWorkItem"), form))
                {
                    // The TIF option, its output path and a progress window of the TIF kind are
                    // set before Convert.
                    BinderFixture.Field<RadioButton>(print, "radioButtonTif").Checked = true;
                    BinderFixture.Field<TextBox>(print, "textBoxOutputPathTif").Text = target;
                    typeof(FrmPrint).GetField("progressWindow", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(print, new FrmProgress(ProgressType.TiffConvert));
                    // The user closes the list of documents not converted (the invoice).
                    var timer = new Timer { Interval = 100 };
                    // A WinForms timer ticks on the UI message loop while Convert pumps messages.
                    // Every 100 ms it closes each visible FrmError.
                    timer.Tick += (sender, e) => Application.OpenForms.OfType<FrmError>().Where(f => f.Visible).ToList().ForEach(f => f.Close());
                    timer.Start();
                    try
                    {
                        using (new UiThreadContext())
                            Assert.True((bool)BinderFixture.Call(print, "Convert", false));
                    }
                    catch (Win32Exception)
                    {
                        // Explorer, as in the PDF export.
                    }
                    // Stopped once Convert has returned or the Win32Exception was caught.
                    timer.Stop();
                }
            }
            // The letter, a hint page for the invoice (a PDF becomes no TIF here) and the map.
            using (var image = System.Drawing.Image.FromFile(target))
                Assert.Equal(3, image.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page));
        }

        [Fact]
        public void Preview_GetsTheDocumentsFilesFromTheConnector()
        {
            using (FrmMain form = _binder.OpenMainForm())
            {
                // With false, GetFilename is expected to return a wildcard path ending in "*.*",
                // inside the folder where the connector placed the document's element files.
                string files = form.GetFilename(_binder.Urls[0], false);
                Assert.EndsWith("*.*", files);
                // Single makes the test fail unless that folder holds exactly one file.
                string element = Directory.GetFiles(Path.GetDirectoryName(files)).Single();
                Assert.EndsWith("_Anschreiben.txt", element);
                Assert.Contains("Jahresabschluss 2025", File.ReadAllText(element));
            }
        }
    }
}
