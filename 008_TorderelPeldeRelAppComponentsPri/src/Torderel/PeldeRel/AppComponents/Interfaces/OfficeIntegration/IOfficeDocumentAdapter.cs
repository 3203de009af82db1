/*
 * An open Office document (or mail): its file, its state, saving and closing, properties, fields,
 * links and caption.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Wraps one open document of an Office application behind a common contract, linked back to
    /// its application adapter and holding the native object. Callers read its state (path, name,
    /// modified, read-only, macros), save or close it, read properties and fields, manage
    /// hyperlinks as IOfficeDocumentLinkAdapter items, and write DMS properties into it as
    /// properties or document variables.
    /// </summary>
    public interface IOfficeDocumentAdapter : IDisposable
    {
        event EventHandler Disposed;

        IOfficeApplicationAdapter ApplicationAdapter { get; set; }

        object NativeDocument { get; set; }

        string FullPath { get; }

        string Name { get; }

        string FullFileName { get; }

        bool Modified { get; set; }

        bool ReadOnly { get; }

        bool HasMacros { get; }

        /// <summary>
        /// beAwareOfMacros defaults to false, so a plain SaveAs call passes false.
        /// </summary>
        void SaveAs(string saveFullName, bool beAwareOfMacros = false);

        void Save();

        void Close();

        string GetDocumentSaveExtension();

        void ToggleEvents(bool enableEvents);

        string GetProperty(string propertyName, out bool propertyProcessed);

        string GetField(string fieldName, out bool fieldProcessed);

        void CreateDocumentLink(string displayName, string address, string tooTipText);

        /// <summary>
        /// Returns only the links for which the predicate yields true.
        /// </summary>
        IReadOnlyCollection<IOfficeDocumentLinkAdapter> GetDocumentLinks(Func<IOfficeDocumentLinkAdapter, bool> predicate);

        void UpdateDocumentLinks(IReadOnlyCollection<IOfficeDocumentLinkAdapter> documentLinks);

        void SetCaption(string caption);

        void SetDocumentProperties(IReadOnlyDictionary<string, OiDocumentProperty> officeProperties, bool useDocumentVariables);

        void UpdateDocumentPropertyFields();

        void Delete();
    }
}
