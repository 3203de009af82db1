// Stand-in for the OCR host's contracts: one OCR request (file, options, save targets) and its
// results, handed to the engine by reference and copied to and from the worker process.
using System;
using System.Collections.Generic;

namespace PeldeRel.Ocr
{
    [Serializable]
    public struct OCRInfos
    {
        public string OCR_FileName;
        public int OCR_Typ;
        public int OCR_Speed;
        public int OCR_Page;
        public int OCR_OutFormat;
        public int OCR_Language;
        public string OCR_Sonderzeichen;
        public int OCR_SaveOCRToMemory;
        public int OCR_SaveOCRToFile;
        public string OCR_SaveOCRFileName;
        public int OCR_SaveOCRImage;
        public string OCR_SaveOCRImageFileName;
        public int OCR_SaveConverter;
        public int OCR_SaveConverterType;
        public string OCR_SaveConverterFileName;
        public int OCR_SaveBMPFile;
        public string OCR_SaveBMPFileName;
        public int OCR_Frame_Left;
        public int OCR_Frame_Top;
        public int OCR_Frame_Width;
        public int OCR_Frame_Height;
        public string OCR_Password;

        public int OCR_RC;
        public string OCR_Result;
        public int OCR_PageCount;
        public int OCR_WordCount;
        public int OCR_Count;
        public string OCR_EngineName;
        public int OCR_EngineVersion;
        public List<OcrPageInfos> OCR_OCRPageInfos;
    }
}
