/*
 * The mask configuration page binds to it: the configured controls of one mask.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
    using Torderel.PeldeRel.DocTrayPlugIn.Business;
    using System.Collections.Generic;
    using System.ComponentModel;

    public interface IMaskConfigurationPresentation : INotifyPropertyChanged
    {
        BindingList<IMaskControlConfiguration> ControlConfiguration { get; set; }

        void RefreshControlConfiguration();

        BindingList<IConfigurableMaskPart> MaskParts { get; }

        IAvailableMaskConfiguration SelectedConfiguration { get; set; }

        bool IsDirty { get; }
    }
}
