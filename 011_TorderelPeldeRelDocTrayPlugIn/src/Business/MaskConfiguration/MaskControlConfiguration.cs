/*
 * The configuration of one control of a mask: whether it is shown, mandatory or sticky, and
 * whether an administrator may change that.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    using System;

    [Serializable]
    public class MaskControlConfiguration : IMaskControlConfiguration, IMaskControlConfigurationSerializable
    {
        public string Name { get; set; }

        public int Position { get; set; }

        public bool Mandatory { get; set; }

        public bool MandatoryChangeable { get; set; } = true;

        public bool Sticky { get; set; }

        public bool StickyChangeable { get; set; } = true;

        public bool Visible { get; set; } = true;

        public bool VisibleChangeable { get; set; } = true;

        public string AssociatedControl { get; set; }

        public string Parent { get; set; }

        public IMaskControlConfiguration SerializeCopy()
        {
            return (IMaskControlConfiguration)MemberwiseClone();
        }
    }
}
