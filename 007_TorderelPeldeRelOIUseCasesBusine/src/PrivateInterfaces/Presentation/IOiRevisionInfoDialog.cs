/*
 * Asks the user for the comment of a new revision.
 */
namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation
{
    using System;
    using AppComponents.Interfaces.OfficeIntegration;
    using Business;

    public interface IOiRevisionInfoDialog : IDisposable
    {
        OiMessageResult ShowRevisionInfoDialog(OiRevisionInfo revisionInfo);

        OiRevisionInfo GetRevisionInfo();
    }
}
