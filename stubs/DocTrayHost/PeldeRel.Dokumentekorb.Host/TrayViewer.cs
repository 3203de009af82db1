// Stand-in for the document-tray host: the tray's document viewer, automation switch and analyser
// (PEA) as the plug-in drives them. The viewer prints what it is told to show; automation is on
// when the setting PELDEREL_DOCTRAY_AUTOMATION is 1 (the tray's switch), else off;
// the analyser reads values, custom parameters and areas from the document's analyser data.
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeRel.Dokumentekorb.Data;
using PeldeRel.Dokumentekorb.Public;
using PeldeRel.Dokumentekorb.Public.Viewer;

namespace PeldeRel.Dokumentekorb.Host
{
    internal sealed class TrayViewer : IDocTrayViewerManager, IDocTrayAutomationManager, IPeaManager
    {
        public bool IsAutomationEnabled
        {
            get { return Environment.GetEnvironmentVariable("PELDEREL_DOCTRAY_AUTOMATION") == "1"; }
        }

        public void SetTabHeader(string header)
        {
            Console.WriteLine("Viewer tab: " + header);
        }

        public void HideStatusBar()
        {
            Console.WriteLine("Viewer: status bar hidden");
        }

        public void HidePanels()
        {
            Console.WriteLine("Viewer: panels hidden");
        }

        public void HighlightAreas(IList<ViewerGeometry> areas)
        {
            foreach (var area in areas)
                Console.WriteLine("Viewer highlight: " + area.Key + " = " + area.Value + " (" + area.Confidence + ", page " + area.Page + ")");
        }

        public void ResetHighlighting()
        {
            Console.WriteLine("Viewer: highlighting reset");
        }

        public string GetAnalyserValue(string key, AnalyserData analyserData)
        {
            var alternative = BestAlternative(key, analyserData);
            return alternative == null ? null : alternative.Value;
        }

        public string GetAnalyserCustomParameter(string key, AnalyserData analyserData, string parameterName)
        {
            var alternative = BestAlternative(key, analyserData);
            var parameter = alternative == null || alternative.Parameters == null ? null : alternative.Parameters.FirstOrDefault(p => p.Key == parameterName);
            return parameter == null ? null : parameter.Value;
        }

        public IList<ViewerGeometry> GetGeometryInformationByKey(AnalyserData analyserData, string key, params string[] values)
        {
            var alternative = BestAlternative(key, analyserData);
            if (alternative == null || (values.Length > 0 && !values.Contains(alternative.Value)))
                return new List<ViewerGeometry>();
            return (alternative.Geometries ?? new List<Geometry>()).Select(g => new ViewerGeometry
            {
                Key = key,
                Value = g.Value ?? alternative.Value,
                Confidence = ViewerConfidence.Match,
                Page = g.Page,
                Location = g.Location == null ? null : new ViewerLocation(g.Location.X, g.Location.Y),
                Size = g.Size == null ? null : new ViewerSize(g.Size.Width, g.Size.Height)
            }).ToList();
        }

        public IList<ViewerGeometry> GetGeometryInformationByKey(ITrayDocument trayDocument, string key, AnalyserData analyserData, params string[] values)
        {
            return GetGeometryInformationByKey(analyserData, key, values);
        }

        private static AnalyserDataItemAlternative BestAlternative(string key, AnalyserData analyserData)
        {
            var item = analyserData == null || analyserData.Item == null ? null : analyserData.Item.FirstOrDefault(i => i.Key == key);
            return item == null || item.Alternative == null ? null : item.Alternative.FirstOrDefault();
        }
    }
}
