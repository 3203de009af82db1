// Stand-in for Torderel.Sdd (UI client interfaces): the edit host's client editor. It edits a
// client's number, name, tax number, street, postcode, town, type and state, and saves the client
// into the data folder of the data service stand-in (see DataFolder) wherever the service reads
// clients: Torderel.Sdd.Contract.Core.2.0/Mandant.xml, Torderel.Sdd.Contract.Browse.5.0/
// ErweitertSteuerNrZuMandant.xml, Browsing/Clients.xml and the master data MasterData/Client.xml.
// A new client gets a new Guid; the number must be one no other client has.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Torderel.Framework.EventModel;
using Torderel.Sdd.Data.ClientInterfaces;

namespace Torderel.Sdd.UI.ClientInterfaces
{
    public class ClientEditHost : IClientEditHost
    {
        private static readonly string[] Types = { "Company", "NaturalPerson", "IndividualFirmFreelancer", "None" };

        private readonly DataFolder dataFolder;

        public ClientEditHost(DataFolder dataFolder)
        {
            this.dataFolder = dataFolder;
        }

        public event EventHandler<DataEventArgs<Guid>> ClientCreated;

        public event EventHandler<DataEventArgs<Guid>> ClientUpdated;

        private string CoreFile => Path.Combine(dataFolder.Folder, "Torderel.Sdd.Contract.Core.2.0", "Mandant.xml");

        private string BrowseFile => Path.Combine(dataFolder.Folder, "Torderel.Sdd.Contract.Browse.5.0", "ErweitertSteuerNrZuMandant.xml");

        private string BrowsingFile => Path.Combine(dataFolder.Folder, "Browsing", "Clients.xml");

        private string MasterDataFile => Path.Combine(dataFolder.Folder, "MasterData", "Client.xml");

        public void CreateClient(object owner)
        {
            var id = Guid.NewGuid();
            if (Edit(id, new Dictionary<string, string> { { "Typ", Types[0] }, { "Status", "1" } }, owner))
                ClientCreated?.Invoke(this, new DataEventArgs<Guid>(id));
        }

        public void ChangeClient(Guid clientId, object owner)
        {
            var core = Find(CoreFile, "Mandant", "ID", clientId);
            if (core == null)
                throw new ArgumentException("The data service holds no client " + clientId + ".", "clientId");
            var browse = Find(BrowseFile, "ErweitertSteuerNrZuMandant", "ID", clientId);
            var master = Find(MasterDataFile, "Client", "Guid", clientId);
            var values = new Dictionary<string, string>
            {
                { "Nummer", (string)core.Element("Nummer") }, { "Name", (string)core.Element("Name") }, { "Typ", (string)core.Element("Typ") },
                { "Status", (string)core.Attribute("Status") }, { "SteuerNr", browse == null ? null : (string)browse.Element("SteuerNr") },
                { "Street", master == null ? null : (string)master.Attribute("Street") }, { "Zip", master == null ? null : (string)master.Attribute("Zip") },
                { "Location", master == null ? null : (string)master.Attribute("Location") }
            };
            if (Edit(clientId, values, owner))
                ClientUpdated?.Invoke(this, new DataEventArgs<Guid>(clientId));
        }

        /// <summary>Shows the editor with the values; OK saves them (true), Cancel leaves the data as it is.</summary>
        private bool Edit(Guid id, Dictionary<string, string> values, object owner)
        {
            string[] fields = { "Nummer", "Name", "SteuerNr", "Street", "Zip", "Location" };
            string[] captions = { "Nummer", "Name", "Steuernummer", "Straße", "PLZ", "Ort" };
            using (var form = new Form { Text = "Mandant", Width = 420, Height = 330, StartPosition = FormStartPosition.CenterScreen })
            {
                var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
                var boxes = new Dictionary<string, TextBox>();
                for (int i = 0; i < fields.Length; i++)
                {
                    string value;
                    values.TryGetValue(fields[i], out value);
                    table.Controls.Add(new Label { Text = captions[i], AutoSize = true });
                    table.Controls.Add(boxes[fields[i]] = new TextBox { Name = fields[i], Text = value ?? string.Empty, Width = 260 });
                }
                var type = new ComboBox { Name = "Typ", DropDownStyle = ComboBoxStyle.DropDownList, Width = 260 };
                type.Items.AddRange(Types);
                type.SelectedItem = Types.Contains(values["Typ"]) ? values["Typ"] : Types[0];
                table.Controls.Add(new Label { Text = "Typ", AutoSize = true });
                table.Controls.Add(type);
                var active = new CheckBox { Name = "Status", Text = "aktiv", Checked = values["Status"] == "1" };
                table.Controls.Add(new Label());
                table.Controls.Add(active);
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
                var ok = new Button { Text = "Speichern" };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                form.Controls.Add(table);
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                ok.Click += (sender, e) =>
                {
                    var error = Check(id, boxes["Nummer"].Text.Trim(), boxes["Name"].Text.Trim());
                    if (error != null)
                        MessageBox.Show(form, error, form.Text);
                    else
                        form.DialogResult = DialogResult.OK;
                };
                if (form.ShowDialog(owner as IWin32Window) != DialogResult.OK)
                    return false;
                foreach (var field in fields)
                    values[field] = boxes[field].Text.Trim();
                values["Typ"] = (string)type.SelectedItem;
                values["Status"] = active.Checked ? "1" : "0";
            }
            Save(id, values);
            return true;
        }

        /// <summary>Why the number and name cannot be saved for the client, or null.</summary>
        private string Check(Guid id, string number, string name)
        {
            ulong value;
            if (!ulong.TryParse(number, out value) || value == 0)
                return "Die Mandantennummer muss eine positive Zahl sein.";
            if (name.Length == 0)
                return "Der Mandantenname muss gefüllt werden.";
            if (Records(CoreFile, "Mandant").Any(m => (string)m.Element("Nummer") == number && (string)m.Attribute("ID") != id.ToString()))
                return "Die Mandantennummer " + number + " ist bereits vergeben.";
            return null;
        }

        private void Save(Guid id, Dictionary<string, string> values)
        {
            var core = Upsert(CoreFile, "Mandanten", null, "Mandant", "ID", id);
            core.SetAttributeValue("Status", values["Status"]);
            SetElements(core, values, "Nummer", "Name", "Typ");
            core.Document.Save(CoreFile);

            var browse = Upsert(BrowseFile, "Mandanten", "Liste", "ErweitertSteuerNrZuMandant", "ID", id);
            browse.SetAttributeValue("Status", values["Status"]);
            browse.SetAttributeValue("MandantIstKanzlei", (string)browse.Attribute("MandantIstKanzlei") ?? "false");
            SetElements(browse, values, "Nummer", "Name", "SteuerNr");
            browse.SetElementValue("KZZentralerMandant", (string)browse.Element("KZZentralerMandant") ?? "1");
            browse.Document.Save(BrowseFile);

            var browsing = Upsert(BrowsingFile, "Clients", null, "Client", "Id", id);
            browsing.SetAttributeValue("Nummer", values["Nummer"]);
            browsing.SetAttributeValue("Name", values["Name"]);
            browsing.Document.Save(BrowsingFile);

            var master = Upsert(MasterDataFile, "Clients", null, "Client", "Guid", id);
            master.SetAttributeValue("Identifier", "M" + values["Nummer"]);
            master.SetAttributeValue("Number", values["Nummer"]);
            foreach (var field in new[] { "Name", "Street", "Zip", "Location" })
                master.SetAttributeValue(field, string.IsNullOrEmpty(values[field]) ? null : values[field]);
            master.Document.Save(MasterDataFile);
        }

        private static void SetElements(XElement record, Dictionary<string, string> values, params string[] fields)
        {
            foreach (var field in fields)
                record.SetElementValue(field, values[field]);
        }

        private static IEnumerable<XElement> Records(string file, string element)
        {
            return File.Exists(file) ? XDocument.Load(file).Descendants(element) : Enumerable.Empty<XElement>();
        }

        private static XElement Find(string file, string element, string idAttribute, Guid id)
        {
            return Records(file, element).FirstOrDefault(r => string.Equals((string)r.Attribute(idAttribute), id.ToString(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The client's record in the file (loaded, or made with its root and list element), added when missing.</summary>
        private static XElement Upsert(string file, string root, string list, string element, string idAttribute, Guid id)
        {
            var record = Find(file, element, idAttribute, id);
            if (record != null)
                return record;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var document = File.Exists(file) ? XDocument.Load(file) : new XDocument(new XElement(root));
            var parent = list == null ? document.Root : document.Root.Element(list) ?? new XElement(list);
            if (parent.Parent == null && parent != document.Root)
                document.Root.Add(parent);
            record = new XElement(element, new XAttribute(idAttribute, id));
            parent.Add(record);
            return record;
        }
    }
}
