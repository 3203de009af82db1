/*
 * A hyperlink inside an Office document.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    using System;

    /// <summary>
    /// Holds a document hyperlink as settable values, with a Modified flag beside display name,
    /// address, tooltip and worksheet name.
    /// </summary>
    public interface IOfficeDocumentLinkAdapter : IDisposable
    {
        string DisplayName { get; set; }

        string Address { get; set; }

        string ToolTipText { get; set; }

        bool Modified { get; set; }

        string WorkSheetName { get; set; }
    }
}
