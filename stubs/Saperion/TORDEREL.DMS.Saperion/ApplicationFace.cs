// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): hands every call on to the
// archive stand-in's Saperion.Application. The archive client's login window is a small user and
// password dialog; SelectFolder finds the document whose check-out folder (named by its hex UID)
// holds a file. Of the client's scripts it runs the two that the binder's connector calls: the note
// document's index edit and the mail opener.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TORDEREL.DMS.Saperion
{
    internal class ApplicationFace : IApplication
    {
        private readonly global::Saperion.Application _application;

        public ApplicationFace(global::Saperion.Application application)
        {
            _application = application;
        }

        public string UserName { get { return _application.UserName; } }
        public string Databases { get { return _application.Databases; } }

        public IUser CurrentUser
        {
            get { var user = _application.CurrentUser; return user == null ? null : new UserFace(user); }
        }

        public void Login(string user, string password, int userKind, bool multiple, string client)
        {
            _application.Login(user, password, userKind, multiple, client);
        }

        public void ShowLogin()
        {
            using (var form = new Form { Text = "Anmeldung", FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(300, 110), StartPosition = FormStartPosition.CenterScreen, MaximizeBox = false, MinimizeBox = false })
            {
                var user = new TextBox { Location = new Point(110, 12), Width = 178, Text = Environment.UserName };
                var password = new TextBox { Location = new Point(110, 42), Width = 178, UseSystemPasswordChar = true };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(213, 74) };
                form.Controls.AddRange(new Control[] { new Label { Text = "Benutzer:", Location = new Point(12, 15) }, user,
                    new Label { Text = "Kennwort:", Location = new Point(12, 45) }, password, ok });
                form.AcceptButton = ok;
                if (form.ShowDialog() == DialogResult.OK)
                    _application.Login(user.Text, password.Text, 0, false, string.Empty);
            }
        }

        public void ShowWindow(int show) { _application.ShowWindow(show); }
        public bool CreateGlobal(string name) { return _application.CreateGlobal(name); }
        public bool SetGlobal(string name, object value) { return _application.SetGlobal(name, value); }
        public string GetGlobal(string name) { return _application.GetGlobal(name); }
        public bool DeleteGlobal(string name) { return _application.DeleteGlobal(name); }
        public string ReadString(string section, string id, string defaultValue) { return _application.ReadString(section, id, defaultValue); }
        public void WriteString(string section, string id, string value, IniType iniType) { _application.WriteString(section, id, value, (int)iniType); }
        public string SelectDoc(string table, string mask) { return _application.SelectDoc(table, mask); }
        public IDocument CreateDoc() { return new DocumentFace(_application.CreateDoc()); }

        public ICursor SelectSQL(string table, string statement)
        {
            var cursor = _application.SelectSQL(table, statement);
            return cursor == null ? null : new CursorFace(cursor);
        }

        public ICursor SelectFolder(string file)
        {
            var document = _application.CreateDoc();
            try
            {
                document.Load(new FileInfo(file).Directory.Name);
            }
            catch (ArgumentException)
            {
                return new CursorFace();
            }
            return new CursorFace(new DocumentFace(document));
        }

        public IGroup SearchGroup(string name)
        {
            var group = _application.SearchGroup(name);
            return group == null ? null : new GroupFace(group);
        }

        public IProfile SearchProfile(string name)
        {
            var profile = _application.SearchProfile(name);
            return profile == null ? null : new ProfileFace(profile);
        }

        /// <summary>
        /// Runs a script of the archive client. DMSNotizen!EditIndexNote (a document's UID) opens the
        /// note document's index fields and its note text (BEMERKUNG) in an edit window and stores
        /// the changed ones on OK; ELM!OpenMail (a hex UID) fetches the mail document's element and
        /// opens it as EditImage does.
        /// </summary>
        public void RunScript(string script, string parameter)
        {
            var document = _application.CreateDoc();
            switch (script)
            {
                case "DMSNotizen!EditIndexNote":
                    document.Load(parameter);
                    EditIndexNote(document);
                    break;
                case "ELM!OpenMail":
                    document.Load(parameter);
                    new DocumentFace(document).EditImage();
                    break;
                default:
                    throw new NotSupportedException("The archive client script " + script + " is not part of the archive stand-in.");
            }
        }

        private void EditIndexNote(global::Saperion.Document document)
        {
            var fields = _application.DDCFields(document.Dbname);
            var indexFields = Enumerable.Range(1, fields.Count).Select(i => ((global::Saperion.DdcField)fields.Item(i)).Name.ToUpperInvariant()).ToList();
            using (var form = new Form { Text = "Notiz " + document.Dbname, FormBorderStyle = FormBorderStyle.FixedDialog, ClientSize = new Size(480, 360), StartPosition = FormStartPosition.CenterScreen, MaximizeBox = false, MinimizeBox = false })
            {
                var grid = new DataGridView { Location = new Point(12, 12), Size = new Size(456, 300), AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
                grid.Columns.Add("Feld", "Feld");
                grid.Columns.Add("Wert", "Wert");
                grid.Columns[0].ReadOnly = true;
                // The note text: an index field where the table has one, else a named property.
                foreach (string name in indexFields.Contains("BEMERKUNG") ? indexFields : indexFields.Concat(new[] { "BEMERKUNG" }))
                    grid.Rows.Add(name, document.GetProperty(name));
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(312, 325) };
                var cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel, Location = new Point(393, 325) };
                form.Controls.AddRange(new Control[] { grid, ok, cancel });
                form.CancelButton = cancel;
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                grid.EndEdit();
                foreach (DataGridViewRow row in grid.Rows)
                {
                    string name = (string)row.Cells[0].Value, value = Convert.ToString(row.Cells[1].Value);
                    if (value == document.GetProperty(name))
                        continue;
                    if (indexFields.Contains(name))
                        document.SetProperty(name, value);
                    else
                        document.AddProperty(name, true, value);
                }
                if (!document.Store())
                    throw new InvalidOperationException(document.LastErrorMsg);
            }
        }
    }
}
