// Stand-in for PeldeRel.ConvertService (print and convert service): gives PDFsharp the TrueType
// fonts installed on this machine (the usual font folders), by family and style.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace PeldeRel.ConvertService.Services
{
    internal class SystemFontResolver : IFontResolver
    {
        private static readonly string[] Folders =
        {
            "/usr/share/fonts", "/usr/local/share/fonts",
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Fonts")
        };

        private readonly List<string> _files = Folders.Where(Directory.Exists)
            .SelectMany(f => Directory.GetFiles(f, "*.ttf", SearchOption.AllDirectories)).ToList();

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            string family = familyName.Replace(" ", string.Empty);
            string style = bold && italic ? "-BoldOblique" : bold ? "-Bold" : italic ? "-Oblique" : string.Empty;
            string file = _files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(family + style, StringComparison.OrdinalIgnoreCase))
                ?? _files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(family, StringComparison.OrdinalIgnoreCase))
                ?? _files.FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals("DejaVuSans", StringComparison.OrdinalIgnoreCase))
                ?? _files.FirstOrDefault();
            return file == null ? null : new FontResolverInfo(file);
        }

        public byte[] GetFont(string faceName)
        {
            return File.ReadAllBytes(faceName);
        }
    }
}
