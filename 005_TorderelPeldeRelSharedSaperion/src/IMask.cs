/*
 * Open mask over a database, either an index or a query mask as MaskType tells. It exposes its
 * document, controls and cursor, reads fields by name with an optional limit and lookup field, and
 * writes them by name or by id. Searches either run in place or return an ICursor. Ok, Cancel,
 * Ignore and Forward finish or pass on the current work.
 */
using System;

namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IMask : IDisposable
    {
        string Acl { get; }
        MaskType Type { get; }
        string DbName { get; }
        IDocument Document { get; }
        string Name { get; }
        ISaperionCollection Controls { get; }
        string Selected { get; }
        ICursor Cursor { get; }
        void Cancel();
        void Enable(int fieldId, bool enabled);
        string Field(string fieldName);
        string Field(string fieldName, int limit);
        string Field(string fieldName, int limit, string lookupField);
        string Field(string fieldName, string lookupField);
        int FieldId(string fieldName);
        /// <summary>
        /// FieldId takes a FieldLimits value, while Field and SetField take the limit as a plain
        /// int.
        /// </summary>
        int FieldId(string fieldName, FieldLimits limit);
        void Forward(BasketType basket, string user);
        void Ignore();
        void LoadTemplate(string template);
        void Ocr();
        void Ok();
        void PushButton(int buttonId);
        void Recalc(int fieldId);
        void RefreshList();
        void RefreshList(bool all);
        void SaveTemplate(string template);
        ICursor SearchCursor();
        void SearchSql(string query, bool useField);
        ICursor SearchSqlCursor(string query);
        ICursor SearchSqlCursor(string query, bool useField);
        void SelectTemplate(bool forSave);
        void SetField(string fieldName, string content);
        void SetField(string fieldName, string content, int limit);
        void SetFocus();
        void SetString(int fieldId, string value);
        void Search();
        void SaveAsXml();
    }
}
