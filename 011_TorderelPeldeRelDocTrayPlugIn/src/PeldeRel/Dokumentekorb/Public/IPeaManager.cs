/*
 * Host contract of the document tray's analyser (PEA): reads the values, custom parameters and
 * page areas that the automatic analysis found for an index-mask key. It lives here because it
 * takes the analyser data that this assembly holds; the host hands in the implementation.
 */
using System.Collections.Generic;
using PeldeRel.Dokumentekorb.Data;
using PeldeRel.Dokumentekorb.Public.Viewer;

namespace PeldeRel.Dokumentekorb.Public
{
    public interface IPeaManager
    {
        string GetAnalyserValue(string key, AnalyserData analyserData);

        string GetAnalyserCustomParameter(string key, AnalyserData analyserData, string parameterName);

        IList<ViewerGeometry> GetGeometryInformationByKey(AnalyserData analyserData, string key, params string[] values);

        IList<ViewerGeometry> GetGeometryInformationByKey(ITrayDocument trayDocument, string key, AnalyserData analyserData, params string[] values);
    }
}
