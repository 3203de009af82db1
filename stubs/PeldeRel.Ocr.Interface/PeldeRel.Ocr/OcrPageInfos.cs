// Stand-in for the OCR host's contracts: what the engine reports about one recognised page.
using System;

namespace PeldeRel.Ocr
{
    [Serializable]
    public struct OcrPageInfos
    {
        public int OCR_Img_Format;
        public int OCR_Orientation;
        public int OCR_Slope;
        public int DPI_ORIG_X;
        public int DPI_ORIG_Y;
        public int DPI_OCR_X;
        public int DPI_OCR_Y;
        public int PageWidth;
        public int PageHeight;
        public int OCR_Stat_Rec_Chars;
        public int OCR_Stat_Rec_Words;
        public int OCR_Stat_Reject_Chars;
        public int OCR_Stat_Suspect_Words;
        public int OCR_Stat_Zones;
        public int OCR_Stat_Tables;
        public int OCR_Stat_Grafics;
        public int OCR_Stat_ImageLoadTime;
        public int OCR_Stat_PreProcessTime;
        public int OCR_Stat_DecomposeTime;
        public int OCR_Stat_RecognizeTime;
        public int OCR_Stat_FullRecogTime;
    }
}
