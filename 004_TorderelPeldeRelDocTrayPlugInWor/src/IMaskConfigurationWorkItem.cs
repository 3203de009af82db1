/*
 * The mask configuration pages as the settings dialog drives them: saving, restoring and resetting
 * the form configuration, besides the settings page members.
 */
using System;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    public interface IMaskConfigurationWorkItem
    {
        event EventHandler BecameDirty;

        event EventHandler Saved;

        void SetWorkspace(string workspaceKey);

        void SaveContent();

        void RefreshContent();

        void SaveFormConfiguration();

        void RestoreFormConfigurationForCurrentContext();

        bool CanResetFormConfiguration();

        void ResetFormConfiguration();
    }
}
