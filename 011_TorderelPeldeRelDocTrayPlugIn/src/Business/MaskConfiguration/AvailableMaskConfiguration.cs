/*
 * A named configuration of the controls of one program part (mask part); the default one of a
 * part applies when no other is asked for.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;

    [Serializable]
    public class AvailableMaskConfiguration : IAvailableMaskConfiguration
    {
        public string Id { get; set; }

        public bool DefaultConfiguration { get; set; }

        public string Name { get; set; }

        public string ProgramPart { get; set; }

        public List<MaskControlConfiguration> Controls { get; set; } = new List<MaskControlConfiguration>();

        public List<string> Containers { get; set; } = new List<string>();

        [XmlIgnore]
        public IDictionary<string, IMaskControlConfiguration> ControlConfiguration
        {
            get { return Controls.ToDictionary(c => c.Name, c => (IMaskControlConfiguration)c); }
        }

        [XmlIgnore]
        public IList<string> ControlContainer
        {
            get { return Containers; }
        }
    }
}
