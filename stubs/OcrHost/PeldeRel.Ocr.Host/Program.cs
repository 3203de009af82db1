// Stand-in for the OCR host. Usage: OcrHost <request file>. The file holds "name=value" lines:
// Engine (assembly of the engine plug-in, found beside the host) and the fields of the OCR request
// (OCR_FileName, OCR_Typ, OCR_Speed, ...). The host builds the plug-in in its work item with the
// object builder, connects it (the plug-in registers with the host's OCR service), hands the
// request to the registered engine, prints the result, and disconnects. Exit code: the result code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using PeldeRel.Ocr;
using PeldeRel.Ocr.Interface;
using Torderel.Framework.Environment;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Ocr.Host
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: OcrHost <request file>");
                return 2;
            }
            var request = ReadRequest(args[0], out string engine);

            var workItem = new WorkItem();
            workItem.Services.Add<IEnvironmentManager>(new EnvironmentManager());
            workItem.Services.Add<IOcrEngine>(new OcrEngineService());

            var folder = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            var plugIns = PlugInLoader.Load(workItem, Assembly.LoadFrom(Path.Combine(folder, engine + ".dll")));
            foreach (var plugIn in plugIns)
                plugIn.Connect();
            try
            {
                var engines = workItem.Services.Get<IOcrEngine>(true).Engines;
                if (engines.Count == 0)
                {
                    Console.Error.WriteLine("No OCR engine registered.");
                    return 2;
                }
                var ocrEngine = engines[0];
                Console.WriteLine("Engine: " + ocrEngine.DVBSOCR_GetEngineName());
                int rc = ocrEngine.DVBSOCR_DoOCR_CS(ref request);
                Console.WriteLine("RC " + rc.ToString(CultureInfo.InvariantCulture) + ": " + ocrEngine.DVBSOCR_GetErrorText_CS(rc));
                if (!string.IsNullOrEmpty(request.OCR_Result))
                    Console.WriteLine("Result: " + request.OCR_Result);
                return rc;
            }
            finally
            {
                foreach (var plugIn in plugIns)
                    plugIn.Disconnect();
            }
        }

        private static OCRInfos ReadRequest(string fileName, out string engine)
        {
            object request = new OCRInfos { OCR_OCRPageInfos = new List<OcrPageInfos>() };
            engine = null;
            foreach (var line in File.ReadAllLines(fileName))
            {
                int p = line.IndexOf('=');
                if (line.Trim().Length == 0 || line.StartsWith("#") || p < 0)
                    continue;
                string name = line.Substring(0, p).Trim(), value = line.Substring(p + 1).Trim();
                if (name == "Engine")
                {
                    engine = value;
                    continue;
                }
                var field = typeof(OCRInfos).GetField(name);
                if (field == null)
                    throw new ArgumentException("Unknown request field " + name);
                field.SetValue(request, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
            }
            if (engine == null)
                throw new ArgumentException("The request names no Engine.");
            return (OCRInfos)request;
        }
    }
}
