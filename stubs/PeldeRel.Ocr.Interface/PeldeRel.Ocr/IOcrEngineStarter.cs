// Stand-in for the OCR host's contracts: an OCR engine plug-in as the host drives it.
namespace PeldeRel.Ocr
{
    public interface IOcrEngineStarter
    {
        void Connect();
        void Disconnect();
        int DVBSOCR_DoOCR_CS(ref OCRInfos recOCR);
        string DVBSOCR_GetErrorText_CS(int iErrNumber);
        string DVBSOCR_GetEngineName();
    }
}
