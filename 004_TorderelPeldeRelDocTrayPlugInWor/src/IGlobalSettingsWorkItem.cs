/*
 * The global settings page as the settings dialog drives it: its workspace, saving and refreshing
 * its content, and the notices that it became dirty or was saved.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    public interface IGlobalSettingsWorkItem
    {
        event EventHandler BecameDirty;

        event EventHandler Saved;

        void SetWorkspace(string workspaceKey);

        void SaveContent();

        void RefreshContent();
    }
}
