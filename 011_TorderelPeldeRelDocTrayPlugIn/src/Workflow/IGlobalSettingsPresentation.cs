/*
 * The global settings page binds to it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    using System.ComponentModel;

    public interface IGlobalSettingsPresentation : INotifyPropertyChanged
    {
        void Save();
    }
}
