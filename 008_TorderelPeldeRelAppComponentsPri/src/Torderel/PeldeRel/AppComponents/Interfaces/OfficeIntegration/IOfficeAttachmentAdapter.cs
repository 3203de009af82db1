/*
 * An attachment of a mail, saved to a file before it is filed.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    using System;

    public interface IOfficeAttachmentAdapter : IDisposable
    {
        object NativeAttachment { get; set; }

        string DisplayName { get; }

        string FileName { get; }

        string PathName { get; }

        string FullFileName { get; set; }

        void SaveAsFile(string pathName);
    }
}
