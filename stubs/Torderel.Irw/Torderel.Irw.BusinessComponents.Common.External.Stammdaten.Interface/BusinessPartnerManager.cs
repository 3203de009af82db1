// Stand-in for Torderel.Irw (accounting master data): the accounting's business partners, read from
// the data service (data contract Torderel.Sdd.Contract.Browse.6.1, elements GeschaeftspartnerKunde and
// GeschaeftspartnerLieferant: ID, Firma = the company's Guid, MpReady, Nummer, Name). A selection it
// hands out lets the person choose one of the partners that remain after narrowing: in a list
// window, or through the choice given to the constructor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface.Operations.GetBusinessPartnerSelection;
using Torderel.Sdd.Data.ClientInterfaces;

namespace Torderel.Irw.BusinessComponents.Common.External.Stammdaten.Interface
{
    public class BusinessPartnerManager : IBusinessPartnerManager
    {
        private const string DataContract = "Torderel.Sdd.Contract.Browse.6.1";

        private readonly IDataObjectCollectionAccess _data;
        private readonly Func<IList<GeschaeftspartnerKompakt>, GeschaeftspartnerKompakt> _choose;
        private readonly Dictionary<Guid, string> _texts = new Dictionary<Guid, string>();

        public BusinessPartnerManager(IDataObjectCollectionAccess data)
            : this(data, null)
        {
        }

        public BusinessPartnerManager(IDataObjectCollectionAccess data, Func<IList<GeschaeftspartnerKompakt>, GeschaeftspartnerKompakt> choose)
        {
            _data = data;
            _choose = choose ?? ChooseInWindow;
        }

        public BusinessPartnerSelection<T> GetBusinessPartnerSelection<T>() where T : GeschaeftspartnerKompakt
        {
            var partners = Read<KundeKompakt>("GeschaeftspartnerKunde").Concat(Read<LieferantKompakt>("GeschaeftspartnerLieferant"));
            return new BusinessPartnerSelection<T>(partners.OfType<T>(), list =>
            {
                var chosen = list.Count == 0 ? null : _choose(list.Cast<GeschaeftspartnerKompakt>().ToList());
                return chosen == null ? Enumerable.Empty<T>() : new[] { (T)chosen };
            });
        }

        private IEnumerable<GeschaeftspartnerKompakt> Read<T>(string element) where T : GeschaeftspartnerKompakt, new()
        {
            var xml = _data.Read(element, DataContract, "Torderel.DataEnvironment.Default", string.Empty);
            if (string.IsNullOrEmpty(xml))
                return Enumerable.Empty<GeschaeftspartnerKompakt>();
            return XElement.Parse(xml).Descendants().Where(e => e.Name.LocalName == element).Select(e =>
            {
                var partner = new T
                {
                    BusinessPartnerId = Guid.Parse((string)e.Attribute("ID")),
                    CompanyId = Guid.Parse((string)e.Attribute("Firma")),
                    MpReady = (bool?)e.Attribute("MpReady") ?? false
                };
                _texts[partner.BusinessPartnerId] = (string)e.Element(e.Name.Namespace + "Nummer") + "  " + (string)e.Element(e.Name.Namespace + "Name");
                return (GeschaeftspartnerKompakt)partner;
            }).ToList();
        }

        private GeschaeftspartnerKompakt ChooseInWindow(IList<GeschaeftspartnerKompakt> partners)
        {
            using (var form = new Form { Text = "Geschäftspartner", Width = 420, Height = 320, StartPosition = FormStartPosition.CenterScreen })
            {
                var list = new ListBox { Dock = DockStyle.Fill };
                foreach (var partner in partners)
                    list.Items.Add(_texts[partner.BusinessPartnerId]);
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                list.DoubleClick += (sender, e) => form.DialogResult = DialogResult.OK;
                return form.ShowDialog() == DialogResult.OK && list.SelectedIndex >= 0 ? partners[list.SelectedIndex] : null;
            }
        }
    }
}
