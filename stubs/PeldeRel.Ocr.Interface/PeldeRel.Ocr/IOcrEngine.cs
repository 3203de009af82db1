// Stand-in for the OCR host's contracts: the host's OCR service, with which engine plug-ins
// register themselves when they connect.
using System.Collections.Generic;

namespace PeldeRel.Ocr
{
    public interface IOcrEngine
    {
        void AddEngine(IOcrEngineStarter engine);
        IList<IOcrEngineStarter> Engines { get; }
    }
}
