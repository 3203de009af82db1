using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    /// <summary>
    /// Defines a provider for use with the <see cref="IMaskConfigurationManager"/>
    /// </summary>
    public interface IConfigurableMaskPart
    {
        /// <summary>
        /// Gets a collection of AvailableConfigurations in the current program part.
        /// </summary>
        BindingList<IAvailableMaskConfiguration> Configurations { get; }

        /// <summary>
        /// Gets the programm part type.
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Gets the programm part name.
        /// </summary>
        [DisplayName("Bezeichnung")]
        string Name { get; }
    }

    /// <summary>
    /// Defines a MaskPart configuration.
    /// </summary>
    public interface IAvailableMaskConfiguration
    {
        /// <summary>
        /// Gets the Id.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets a value indicating whether this is the default configuration.
        /// </summary>
        [DisplayName("Standard")]
        bool DefaultConfiguration { get; set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        [DisplayName("Bezeichnung")]
        string Name { get; set; }

        /// <summary>
        /// Gets a collection of instances of IMaskControlConfiguration 
        /// </summary>
        IDictionary<string, IMaskControlConfiguration> ControlConfiguration { get; }

        /// <summary>
        /// Gets a collection of control containers
        /// </summary>
        IList<string> ControlContainer { get; }

        /// <summary>
        /// Gets a program part
        /// </summary>
        string ProgramPart { get; }
    }

    /// <summary>
    /// Defines an interface for the control configuration.
    /// </summary>
    public interface IMaskControlConfiguration
    {
        /// <summary>
        /// Gets the pathvalue
        /// </summary>
        [DisplayName("Bezeichnung")]
        string Name { get; }

        /// <summary>
        /// Gets the position in the tab order
        /// </summary>
        int Position { get; set; }

        /// <summary>
        /// Gets a value indicating whether the control is mandatory.
        /// </summary>
        [DisplayName("Pflichtfeld")]
        bool Mandatory { get; set; }

        /// <summary>
        /// Gets a value indicating whether the control is changeable.
        /// </summary>
        bool MandatoryChangeable { get; }

        /// <summary>
        /// Gets a value indicating whether the control is sticky.
        /// </summary>
        [DisplayName("Schleppfeld")]
        bool Sticky { get; set; }

        /// <summary>
        /// Gets a value indicating whether the control is changeable.
        /// </summary>
        bool StickyChangeable { get; }

        /// <summary>
        /// Gets a value indicating whether the control is visible.
        /// </summary>
        [DisplayName("Sichtbar")]
        bool Visible { get; set; }

        /// <summary>
        /// Gets a value indicating whether the control is changeable.
        /// </summary>
        bool VisibleChangeable { get; }

        /// <summary>
        /// Gets the assosicated Control.
        /// </summary>
        string AssociatedControl { get; }

        /// <summary>
        /// Gets a last item in the path ie the name of the Control
        /// </summary>
        string Parent { get; }
    }

    /// <summary>
    /// Defines a presentation interface for mask configuration, so a view can bind data to it.
    /// </summary>
    public interface IMaskPresentation
    {
        /// <summary>
        /// Gets or sets the current configuration.
        /// </summary>
        IAvailableMaskConfiguration CurrentConfiguration { get; set; }

        /// <summary>
        /// Gets or sets the current MaskPart.
        /// </summary>
        IConfigurableMaskPart MaskPart { get; set; }

        /// <summary>
        /// Gets a list of currenty available mask configurations
        /// </summary>
        BindingList<IAvailableMaskConfiguration> AvailableMaskConfigurations { get; }

        /// <summary>
        /// Gets a list of currently available control configurations for the current configuration
        /// </summary>
        BindingList<IMaskControlConfiguration> ControlsConfiguration { get; }

        /// <summary>
        /// Gets a value indicating whether a mask is selected
        /// </summary>
        bool MaskSelected { get; }

        /// <summary>
        /// Gets a value indicating whether a configuration is selected
        /// </summary>
        bool ConfigurationSelected { get; }

        /// <summary>
        /// Gets the type of the mask owner. One of (Folder, Registe, Company)
        /// </summary>
        string OwnerType { get; set; }

        /// <summary>
        /// Gets the id of the owner
        /// </summary>
        int? Owner { get; set; }

        /// <summary>
        /// Gets a value indicating whether the presentation is editable, ie. a configuration exists
        /// </summary>
        bool IsEditable { get; }
    }
}
