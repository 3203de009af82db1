/*
 * The window of the multi-index dialog: a field, its value (typed, chosen from the list its
 * handler offers, or, for a field whose handler browses, picked with "..." in the data browse
 * dialog) and "Übernehmen", which checks the value and adds it with the fields that change with
 * it (a typed value of a field with a list must be one of its entries); the values set so far;
 * "Indizieren", which re-indexes the documents and lists the outcome per document.
 */
namespace Torderel.PeldeRel.AppComponents.Presentation.MultiIndexDialog
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Torderel.Framework.Collections;
    using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
    using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;

    /// <summary>
    /// The dialog serves as the processing service's observer. Because the service's continuations
    /// use the synchronization context of the thread that started indexing, these callbacks
    /// normally arrive on the UI thread.
    /// </summary>
    public class MultiIndexDialogView : Form, IDmsMultiIndexObserver
    {
        private readonly IDmsMultiIndexStateHandler _state;
        private readonly IDmsMultiIndexFieldHandlerManager _fieldHandlers;
        private readonly IDmsMultiIndexProcessingService _processing;
        private readonly ITypeCatalog _typeCatalog;
        private readonly ComboBox _fields = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Left, Width = 220, DisplayMember = "DisplayName" };
        private readonly ComboBox _value = new ComboBox { Dock = DockStyle.Fill };
        private readonly Button _browse = new Button { Text = "...", Dock = DockStyle.Right, Width = 32, Enabled = false };
        private readonly ListView _values = new ListView { View = View.Details, Dock = DockStyle.Fill, FullRowSelect = true };
        private readonly Label _status = new Label { Dock = DockStyle.Bottom, Height = 40 };
        /// <summary>
        /// This is the editing data of the list now offered for the selected field. It is replaced
        /// by every ShowList.
        /// </summary>
        private MultiIndexFieldEditingInfo _editing;

        public MultiIndexDialogView(IDmsMultiIndexStateHandler state, IDmsMultiIndexFieldHandlerManager fieldHandlers, IDmsMultiIndexProcessingService processing, ITypeCatalog typeCatalog)
        {
            _state = state;
            _fieldHandlers = fieldHandlers;
            _processing = processing;
            _typeCatalog = typeCatalog;
            Text = "Mehrfachindizierung";
            ClientSize = new Size(640, 420);
            StartPosition = FormStartPosition.CenterScreen;
            _values.Columns.Add("Feld", 200);
            _values.Columns.Add("Wert", 400);
            var take = new Button { Text = "Übernehmen", Dock = DockStyle.Right, Width = 96 };
            take.Click += (sender, e) => TakeValue();
            _browse.Click += (sender, e) => BrowseValue();
            var editor = new Panel { Dock = DockStyle.Top, Height = 26 };
            // _value is added first, so it fills whatever width the field list, "..." and
            // "Übernehmen" leave in the panel.
            editor.Controls.Add(_value);
            editor.Controls.Add(_fields);
            editor.Controls.Add(_browse);
            editor.Controls.Add(take);
            var index = new Button { Text = "Indizieren", Dock = DockStyle.Right, Width = 96 };
            // Every value in the state's dictionary is sent, including hidden fields that the list
            // view leaves out. In background mode the click returns at once, and the outcome comes
            // back through OnRanToCompletion, OnCancelled or OnError.
            index.Click += (sender, e) => _processing.ExecuteMultiIndexing(_state.ValueFieldDictionary.Values.ToList());
            var close = new Button { Text = "Schließen", Dock = DockStyle.Right, Width = 96, DialogResult = DialogResult.Cancel };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
            buttons.Controls.Add(index);
            buttons.Controls.Add(close);
            Controls.Add(_values);
            Controls.Add(editor);
            Controls.Add(_status);
            Controls.Add(buttons);
            CancelButton = close;
            // Fields whose PhysicalName is "$EMPTY$" are never offered for selection.
            _fields.Items.AddRange(state.FieldsCollection.Where(field => field.PhysicalName != "$EMPTY$").Cast<object>().ToArray());
            _fields.SelectedIndexChanged += (sender, e) => ShowValues();
            _status.Text = string.Format("{0} Dokument(e) im Archiv {1}", state.RequestData.SelectedDocumentsCount, state.RequestData.ArchiveName);
            // Registering here means that every later run of this processing service reports to
            // this dialog.
            processing.MultiIndexObserver = this;
        }

        /// <summary>
        /// This is true only after a completed run in which no result document has a Failure action
        /// result.
        /// </summary>
        public bool Indexed { get; private set; }

        private MultiIndexField Field => _fields.SelectedItem as MultiIndexField;

        private void ShowValues()
        {
            // A field without a selected item or without a handler keeps "..." disabled. Otherwise
            // the registered type for the handler's TypeKeyRef must implement
            // IMultiIndexBrowsableFieldHandler.
            var handlerType = Field == null || Field.FieldHandler == null ? null : _typeCatalog.GetRegisteredType(Field.FieldHandler.TypeKeyRef);
            _browse.Enabled = handlerType != null && typeof(IMultiIndexBrowsableFieldHandler).IsAssignableFrom(handlerType);
            ShowList(Field == null ? null : _fieldHandlers.RequestInitialEditingData(Field));
        }

        private void ShowList(MultiIndexFieldEditingInfo editing)
        {
            _editing = editing;
            // The old list and text are cleared first, so a field that has no list starts with an
            // empty value.
            _value.DataSource = null;
            _value.Text = string.Empty;
            // Only the first table of the editing data is shown, with its DisplayMember column as
            // the text.
            if (_editing != null && _editing.ListSet && _editing.ListOfValues.Tables.Count > 0)
            {
                _value.DisplayMember = _editing.DisplayMember;
                _value.DataSource = _editing.ListOfValues.Tables[0];
            }
        }

        /// <summary>
        /// Lets the field's handler browse for the value; its list then holds the row picked there,
        /// or, when nothing was picked, the field's list as before.
        /// </summary>
        private void BrowseValue()
        {
            var editing = _fieldHandlers.RequestInitialEditingDataByBrowsing(Field);
            // The browse counts as a pick only if some row has non-empty text in the display
            // column. Rows that are all empty, or no table at all, make the field's list reset.
            var rows = editing.ListSet && editing.ListOfValues.Tables.Count > 0 ? editing.ListOfValues.Tables[0].Rows.Cast<DataRow>() : Enumerable.Empty<DataRow>();
            if (!rows.Any(row => !string.IsNullOrEmpty(Convert.ToString(row[editing.DisplayMember]))))
            {
                editing = _fieldHandlers.RequestResetInitialEditingData(Field);
            }

            ShowList(editing);
            // When exactly one row remains, it is preselected, so "Übernehmen" can take it
            // directly.
            if (_value.Items.Count == 1)
            {
                _value.SelectedIndex = 0;
            }
        }

        private void TakeValue()
        {
            if (Field == null)
            {
                return;
            }

            // Items of a list bound to a DataTable are DataRowViews. A typed value has none, and
            // text edited after a pick no longer matches its item.
            var row = _value.SelectedItem as DataRowView;
            if (_value.DataSource != null && (row == null || _value.GetItemText(row) != _value.Text))
            {
                // A typed value of a field with a list is taken as the entry it names.
                int index = _value.FindStringExact(_value.Text);
                // FindStringExact ignores case, so typing "abc" matches the entry "ABC". The
                // stored Value is still the text as typed.
                row = index < 0 ? null : (DataRowView)_value.Items[index];
                if (row == null)
                {
                    _status.Text = string.Format("Der Wert '{0}' ist für {1} nicht gültig.", _value.Text, Field.DisplayName);
                    return;
                }
            }

            // With a picked row, DataObject and ValueObject both hold its DataRow. Without one,
            // DataObject is null and ValueObject is the text.
            var valueField = new MultiIndexValueField(Field) { Value = _value.Text, DataObject = row == null ? null : row.Row, ValueObject = row == null ? (object)_value.Text : row.Row };
            // The handler check runs only for fields marked ValidateOnLeave. A rejected value is
            // not added.
            if (Field.ValidateOnLeave && !_fieldHandlers.ValidateFieldValueForField(Field, valueField.Value))
            {
                _status.Text = string.Format("Der Wert '{0}' ist für {1} nicht gültig.", valueField.Value, Field.DisplayName);
                return;
            }

            // The group holds this value together with the fields that change with it. After it is
            // added, the list view is rebuilt from the whole dictionary, without hidden fields.
            _state.AddMultiIndexValueFieldGroup(_fieldHandlers.RequestFieldGroupForField(valueField));
            _values.Items.Clear();
            foreach (var field in _state.ValueFieldDictionary.Values.Where(field => !field.Hidden))
            {
                _values.Items.Add(new ListViewItem(new[] { field.DisplayName, field.Value }));
            }
        }

        public void OnRanToCompletion(IReadOnlyCollection<MultiIndexResultDocument> resultDocuments)
        {
            Report(() =>
            {
                // The processing hands back the documents it could not change.
                Indexed = resultDocuments.All(document => document.ActionResult != DmsActionResult.Failure);
                // The success message takes its count from the request data, not from the results.
                // The failure message puts each document number with its error description on a
                // line of its own.
                _status.Text = Indexed ? string.Format("{0} Dokument(e) indiziert", _state.RequestData.SelectedDocumentsCount)
                    : string.Join(Environment.NewLine, resultDocuments.Select(document => document.DocumentNumber + ": " + document.ErrorDescription));
            });
        }

        public void OnError(AggregateException exception)
        {
            // The task wraps what the backend threw, so its inner exception's message is shown
            // when there is one.
            Report(() => _status.Text = exception.InnerException != null ? exception.InnerException.Message : exception.Message);
        }

        public void OnCancelled()
        {
            Report(() => _status.Text = "Abgebrochen");
        }

        private void Report(Action show)
        {
            // Calls from another thread go through BeginInvoke, which queues the update on the
            // form's thread and returns without waiting for it.
            if (InvokeRequired)
            {
                BeginInvoke(show);
            }
            else
            {
                show();
            }
        }
    }
}
