/*
 * Hooks that let automation fill and follow the index form. It turns a tray document and property
 * list into archive data, restores analyzer data into index data, returns highlight geometries for
 * a key, and is called around archiving and document selection. The tray document arrives as
 * object, so implementations must cast it themselves.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business
{
    using System;
    using System.Collections.Generic;
    using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Business.Automation;
    using Torderel.Framework.Extenders;

    public interface IIndexMaskAutomationExtender : IExtender
    {
        IDictionary<string, string> GetArchiveData(object trayDocument, Dictionary<string, string> propertyList);
        void RestoreAnalyzerData(Dictionary<string, string> indexDataAsDictionary, string serializedAnalyzerData);
        IList<AutomationGeometry> GetHighligtingGeometriesByKey(string serializedAnalyzerData, IDictionary<string, string> indexData, string key);

        /// <summary>
        /// The hooks come in before and after pairs: archiving passes the document Guid, the tray
        /// document and its property list, while selection passes only the Guid and the tray
        /// document.
        /// </summary>
        void OnDocumentArchived(Guid documentGuid, object trayDocument, Dictionary<string, string> propertyList);
        void OnBeforeDocumentArchived(Guid documentGuid, object trayDocument, Dictionary<string, string> propertyList);
        void OnBeforeNewDocumentSelected(Guid documentGuid, object trayDocument);
        void OnAfterNewDocumentSelected(Guid documentGuid, object trayDocument);
    }
}
