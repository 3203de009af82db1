/*
 * How a tree of values is shown: the caption and a hint with its image.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    using System.Drawing;

    public class MultiIndexHierarchicalDataPresentationInfo
    {
        public string Caption { get; set; }

        public string HintText { get; set; }

        public Bitmap HintSeverity { get; set; }
    }
}
