// Stand-in for Torderel.DocumentViewer (WPF viewer plug-in): names a file to show and its type.
using System;
using Torderel.DocumentViewer.Contracts.Enums;

namespace Torderel.DocumentViewer.Contracts
{
    public class FileDefinition
    {
        public FileSourceType FileSourceType { get; set; }
        public Uri FileUrl { get; set; }
        public FileType FileType { get; set; }
    }
}
