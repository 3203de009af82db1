/*
 * Checks two rule groups of the binder program. The grid lists only the selected folder's own
 * documents until the subfolder menu item is checked, and a selected grid row maps back to its
 * URL. A Tree refuses to move down into a folder it does not have.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PeldeRel.Custom.Vorgangsmappe;
using PeldeRel.Custom.Vorgangsmappe.TreeLib;
using Xunit;

namespace Enterprise.Tests.P006
{
    /// <summary>
    /// Rules of the binder program that its jobs rest on.
    /// </summary>
    [Collection("Binder")]
    public class BinderRuleTests
    {
        private readonly BinderFixture _binder;

        public BinderRuleTests(BinderFixture binder)
        {
            _binder = binder;
            binder.UseStore();
        }

        [Fact]
        public void Grid_ListsSubfolderDocumentsOnlyWhenAsked_AndTheSelectedRowGivesItsUrl()
        {
            using (FrmMain form = _binder.OpenMainForm())
            {
                BinderFixture.Call(form, "SetListControlColumns", "bnd");
                form.TreeViewControl.SelectedNode = form.TreeViewControl.Nodes[0];
                // With the root selected and subfolders off, only Urls[0], the root's own
                // document, is listed.
                BinderFixture.Call(form, "timerListControl_Tick", null, EventArgs.Empty);
                DataTable table = BinderFixture.Field<DataTable>(form, "dt");
                Assert.Equal(new object[] { _binder.Urls[0] }, table.Rows.Cast<DataRow>().Select(r => r["DocsUrl"]).ToArray());

                BinderFixture.Field<MenuItem>(form, "menuItemUnterordner").Checked = true;
                // The same dt object is refilled after menuItemUnterordner is checked, now with
                // every URL in tree order.
                BinderFixture.Call(form, "timerListControl_Tick", null, EventArgs.Empty);
                Assert.Equal(_binder.Urls.ToArray(), table.Rows.Cast<DataRow>().Select(r => r["DocsUrl"]).ToArray());

                var grid = BinderFixture.Field<DataGridView>(form, "browsingControl");
                // The grid was never shown, so it gets a BindingContext and a created control
                // before rows can be selected.
                grid.BindingContext = new BindingContext();
                grid.CreateControl();
                grid.ClearSelection();
                grid.Rows[2].Selected = true;
                Assert.Equal(_binder.Urls[2], BinderFixture.Call(form, "GetSelectedDocsUrl"));
            }
        }

        [Fact]
        public void Tree_CannotEnterAFolderThatIsNotThere()
        {
            var tree = new Tree();
            tree.AddFolder("A", Guid.NewGuid());
            // Only folder A exists, so moving down into B throws.
            Assert.Throws<InvalidOperationException>(() => tree.MoveDown("B", Guid.NewGuid()));
        }
    }
}
