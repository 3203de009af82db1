using System.ComponentModel;
using System.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.Windows.Controls;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Xunit;

namespace Enterprise.Tests.P012
{
    /// <summary>
    /// A mask's pick lists: the grid presentation service formats the drop-down of a
    /// combo box from the DmsListDropDownInfo attributes of the listed type, and a typed text picks
    /// the row through the search strategy each attribute names.
    /// </summary>
    public class GridComboSearchTests
    {
        private static ExtendedGridComboBox FormattedCombo()
        {
            var workItem = new UIWorkItem();
            workItem.Services.Add<IResourceDataManager>(new ResourceDataManager());
            PlugInLoader.RegisterServices(workItem, typeof(DmsGridPresentation).Assembly);
            var combo = new ExtendedGridComboBox { Width = 405, DisplayMember = "Description", ValueMember = "ID" };
            combo.DataSource = new BindingList<IDmsBaseField>
            {
                new Vorgang { ID = "1", Number = "1200", Description = "Ausgangsrechnung" },
                new Vorgang { ID = "2", Number = "456", Description = "Eingangsrechnung Lieferant" },
                new Vorgang { ID = "3", Number = "4567", Description = "Mahnung" },
            };
            combo.SetSearchColumns("Number", "Description");
            workItem.Services.Get<IDmsGridPresentation>().FormatGridCombo(combo);
            return combo;
        }

        [Fact]
        public void FormatGridCombo_ShowsOnlyTheAttributedColumns()
        {
            var columns = FormattedCombo().DropDownControl.GetColumns().ToDictionary(c => c.Key);

            Assert.True(columns["Number"].Visible);
            Assert.True(columns["Description"].Visible);
            Assert.False(columns["ID"].Visible);
            Assert.False(columns["MandantNr"].Visible);
        }

        [Fact]
        public void FormatGridCombo_PutsTheColumnsInTheOrderOfTheirPositions()
        {
            var columns = FormattedCombo().DropDownControl.GetColumns().ToDictionary(c => c.Key);

            Assert.Equal(0, columns["Number"].DisplayIndex);
            Assert.Equal(1, columns["Description"].DisplayIndex);
        }

        [Fact]
        public void TypedText_PicksTheRowByTheColumnsSearchStrategy()
        {
            var combo = FormattedCombo();

            // Number searches from the start and ignores leading zeros typed before a number.
            Assert.Equal(1, combo.FindListIndex("0456"));
            Assert.Equal(2, combo.FindListIndex("4567"));
            // Description searches anywhere in the text, whatever the case.
            Assert.Equal(1, combo.FindListIndex("lieferant"));
            Assert.Equal(-1, combo.FindListIndex("Gutschrift"));
        }
    }
}
