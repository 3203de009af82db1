// Stand-in for PeldeRel.ConvertService (print and convert service): the converter its host serves.
// PDF files are taken as they are, images (JPG, PNG, BMP, GIF, TIF) become one page per frame,
// text files (TXT, CSV, XML, HTM) and mails (EML) become pages of text; everything else cannot be
// converted.
// PDF work (pages, merging, bookmarks, passwords) is done by PDFsharp; images are read and drawn by
// System.Drawing and TIF files written by LibTiff.Net.
// A PDF cannot become a TIF here: that takes a PDF renderer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BitMiracle.LibTiff.Classic;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PeldeRel.ConvertService.PublicInterface;

namespace PeldeRel.ConvertService.Services
{
    public class Converter : IConverter
    {
        private static readonly string[] ImageExtensions = { ".JPG", ".JPEG", ".PNG", ".BMP", ".GIF", ".TIF", ".TIFF" };
        private static readonly string[] TextExtensions = { ".TXT", ".CSV", ".XML", ".HTM", ".HTML", ".EML" };
        private const int PageWidth = 827, PageHeight = 1169; // A4 at 100 dpi

        static Converter()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new SystemFontResolver();
        }

        private static bool Is(string path, string[] extensions)
        {
            return extensions.Contains((Path.GetExtension(path) ?? string.Empty).ToUpperInvariant());
        }

        private static bool IsPdf(string path)
        {
            return string.Equals(Path.GetExtension(path), ".pdf", StringComparison.OrdinalIgnoreCase);
        }

        public bool CanConvert(string sourcePath, ConvertFormat format)
        {
            return Is(sourcePath, ImageExtensions) || Is(sourcePath, TextExtensions) || (IsPdf(sourcePath) && format != ConvertFormat.Tif);
        }

        public bool ConvertToPdf(string sourcePath, string destinationPath, string password)
        {
            if (!CanConvert(sourcePath, ConvertFormat.Pdf))
                return false;
            PdfDocument document = IsPdf(sourcePath) ? Import(new[] { sourcePath }) : new PdfDocument();
            if (Is(sourcePath, ImageExtensions))
            {
                foreach (Bitmap frame in ReadFrames(sourcePath))
                    AddImagePage(document, frame);
            }
            else if (Is(sourcePath, TextExtensions))
            {
                AddTextPages(document, File.ReadAllLines(sourcePath));
            }
            return Save(document, destinationPath, password, false);
        }

        public bool ConvertToPdfa(string sourcePath, string destinationPath)
        {
            return ConvertToPdf(sourcePath, destinationPath, null) && ConvertPdfToPdfa(destinationPath, destinationPath);
        }

        public bool ConvertPdfToPdfa(string sourcePath, string destinationPath)
        {
            return Save(Import(new[] { sourcePath }), destinationPath, null, true);
        }

        public bool ConvertToTif(string sourcePath, string destinationPath)
        {
            if (!CanConvert(sourcePath, ConvertFormat.Tif))
                return false;
            List<Bitmap> pages = Is(sourcePath, ImageExtensions) ? ReadFrames(sourcePath) : TextBitmaps(File.ReadAllLines(sourcePath));
            return SaveTif(pages, destinationPath);
        }

        public bool MergePdf(string[] sourcePaths, string destinationPath, string password)
        {
            return Save(Import(sourcePaths), destinationPath, password, false);
        }

        public bool MergePdfWithBookmarks(string[] sourcePaths, PdfBookmark bookmarks, string destinationPath, string password)
        {
            PdfDocument document = Import(sourcePaths);
            // The first page of every source file, to which a bookmark naming that file points.
            var firstPages = new Dictionary<string, PdfPage>();
            int pageIndex = 0;
            foreach (string path in sourcePaths)
            {
                if (!firstPages.ContainsKey(path) && pageIndex < document.PageCount)
                    firstPages.Add(path, document.Pages[pageIndex]);
                pageIndex += PdfReader.Open(path, PdfDocumentOpenMode.Import).PageCount;
            }
            if (bookmarks != null && document.PageCount > 0)
                AddOutline(document.Outlines, bookmarks, firstPages, document.Pages[0]);
            return Save(document, destinationPath, password, false);
        }

        private static PdfPage AddOutline(PdfOutlineCollection outlines, PdfBookmark bookmark, Dictionary<string, PdfPage> firstPages, PdfPage fallback)
        {
            PdfPage page = null;
            if (bookmark.PdfFilePaths != null)
                page = bookmark.PdfFilePaths.Where(firstPages.ContainsKey).Select(p => firstPages[p]).FirstOrDefault();
            PdfOutline outline = outlines.Add(bookmark.Description ?? string.Empty, page ?? fallback, true);
            foreach (PdfBookmark child in bookmark.Children)
            {
                PdfPage childPage = AddOutline(outline.Outlines, child, firstPages, page ?? fallback);
                if (page == null && childPage != null)
                {
                    page = childPage;
                    outline.DestinationPage = page;
                }
            }
            return page;
        }

        public bool MergePdfa(string[] sourcePaths, string destinationPath)
        {
            return Save(Import(sourcePaths), destinationPath, null, true);
        }

        public bool MergeTif(string[] sourcePaths, string destinationPath)
        {
            return sourcePaths.Length > 0 && SaveTif(sourcePaths.SelectMany(ReadFrames).ToList(), destinationPath);
        }

        public bool SetPasswordToPdF(string sourcePath, string destinationPath, string password)
        {
            return Save(Import(new[] { sourcePath }), destinationPath, password, false);
        }

        private static PdfDocument Import(IEnumerable<string> sourcePaths)
        {
            var document = new PdfDocument();
            foreach (string path in sourcePaths)
            {
                PdfDocument source = PdfReader.Open(path, PdfDocumentOpenMode.Import);
                foreach (PdfPage page in source.Pages)
                    document.AddPage(page);
            }
            return document;
        }

        private static bool Save(PdfDocument document, string destinationPath, string password, bool pdfA)
        {
            if (document.PageCount == 0)
                return false;
            if (!string.IsNullOrEmpty(password))
            {
                document.SecuritySettings.UserPassword = password;
                document.SecuritySettings.OwnerPassword = password;
            }
            if (pdfA)
                document.SetPdfA();
            document.Save(destinationPath);
            return true;
        }

        private static List<Bitmap> ReadFrames(string path)
        {
            var frames = new List<Bitmap>();
            using (Image image = Image.FromFile(path))
            {
                int count = image.GetFrameCount(FrameDimension.Page);
                for (int i = 0; i < count; i++)
                {
                    image.SelectActiveFrame(FrameDimension.Page, i);
                    frames.Add(new Bitmap(image));
                }
            }
            return frames;
        }

        private static void AddImagePage(PdfDocument document, Bitmap bitmap)
        {
            var stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            XImage image = XImage.FromStream(stream);
            PdfPage page = document.AddPage();
            page.Width = XUnit.FromPoint(image.PointWidth);
            page.Height = XUnit.FromPoint(image.PointHeight);
            using (XGraphics graphics = XGraphics.FromPdfPage(page))
                graphics.DrawImage(image, 0, 0, image.PointWidth, image.PointHeight);
        }

        private static IEnumerable<string[]> Paginate(string[] lines, int linesPerPage)
        {
            for (int i = 0; i == 0 || i < lines.Length; i += linesPerPage)
                yield return lines.Skip(i).Take(linesPerPage).ToArray();
        }

        private static void AddTextPages(PdfDocument document, string[] lines)
        {
            var font = new XFont("DejaVu Sans", 10);
            foreach (string[] pageLines in Paginate(lines, 60))
            {
                PdfPage page = document.AddPage();
                using (XGraphics graphics = XGraphics.FromPdfPage(page))
                {
                    for (int i = 0; i < pageLines.Length; i++)
                        graphics.DrawString(pageLines[i], font, XBrushes.Black, 50, 60 + i * 12);
                }
            }
        }

        private static List<Bitmap> TextBitmaps(string[] lines)
        {
            var pages = new List<Bitmap>();
            using (var font = new Font(FontFamily.GenericSansSerif, 10))
            {
                foreach (string[] pageLines in Paginate(lines, 60))
                {
                    var bitmap = new Bitmap(PageWidth, PageHeight);
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.Clear(Color.White);
                        for (int i = 0; i < pageLines.Length; i++)
                            graphics.DrawString(pageLines[i], font, Brushes.Black, 60, 80 + i * 17);
                    }
                    pages.Add(bitmap);
                }
            }
            return pages;
        }

        /// <summary>
        /// Writes the pages as one multi-page TIF file (RGB, LZW), one directory a page, by
        /// LibTiff.Net: libgdiplus cannot add frames to a TIF file.
        /// </summary>
        private static bool SaveTif(List<Bitmap> pages, string destinationPath)
        {
            if (pages.Count == 0)
                return false;
            using (Tiff tif = Tiff.Open(destinationPath, "w"))
            {
                for (int number = 0; number < pages.Count; number++)
                {
                    Bitmap page = pages[number];
                    tif.SetField(TiffTag.IMAGEWIDTH, page.Width);
                    tif.SetField(TiffTag.IMAGELENGTH, page.Height);
                    tif.SetField(TiffTag.SAMPLESPERPIXEL, 3);
                    tif.SetField(TiffTag.BITSPERSAMPLE, 8);
                    tif.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
                    tif.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
                    tif.SetField(TiffTag.COMPRESSION, Compression.LZW);
                    tif.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
                    tif.SetField(TiffTag.PAGENUMBER, number, pages.Count);
                    BitmapData data = page.LockBits(new Rectangle(0, 0, page.Width, page.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    var row = new byte[page.Width * 3];
                    for (int y = 0; y < page.Height; y++)
                    {
                        Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
                        for (int x = 0; x < row.Length; x += 3)
                        {
                            byte blue = row[x];
                            row[x] = row[x + 2];
                            row[x + 2] = blue;
                        }
                        tif.WriteScanline(row, y);
                    }
                    page.UnlockBits(data);
                    tif.WriteDirectory();
                }
            }
            return true;
        }
    }
}
