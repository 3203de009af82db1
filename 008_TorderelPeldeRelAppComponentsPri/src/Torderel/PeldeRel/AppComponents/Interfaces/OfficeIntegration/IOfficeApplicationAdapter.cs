/*
 * An Office application (Word, Excel, PowerPoint, Outlook) as the office integration sees it: its
 * identity, its events, and the commands the ribbon starts.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    using System;

    public interface IOfficeApplicationAdapter : IDisposable
    {
        object NativeApplication { get; set; }

        string ApplicationName { get; }

        OiApplication Application { get; }

        void SubscribeOfficeIntegrationEvents();

        void UnsubscribeOfficeIntegrationEvents();

        string GetDefaultSaveExtension();

        string GetMacroSaveExtension();

        void ToggleEvents(bool enableEvents);

        bool IsFileSupported(string fullFileName);

        void OpenDocument(string fullFileName);

        string GetInitialStartupString(string name);

        void QueryDocument();

        void ArchiveActiveDocument();

        void ArchiveNewDocument();

        void AddToDocument();

        void InsertLink();

        object GetSaveFormatFromExtension(string saveAsFullFileName);

        IDisposable GuardLongRunningActions();

        void SetCaption(string caption);
    }
}
