// Stand-in for the OCR host's OCR service: keeps the engines that registered with it, in order.
using System.Collections.Generic;

namespace PeldeRel.Ocr.Interface
{
    public class OcrEngineService : IOcrEngine
    {
        private readonly List<IOcrEngineStarter> engines = new List<IOcrEngineStarter>();

        public void AddEngine(IOcrEngineStarter engine)
        {
            engines.Add(engine);
        }

        public IList<IOcrEngineStarter> Engines
        {
            get { return engines.AsReadOnly(); }
        }
    }
}
