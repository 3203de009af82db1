// Stand-in for Torderel.Sdd (business core): the type description provider named on the generated
// data objects; it describes them by plain reflection.
using System;
using System.ComponentModel;

namespace Torderel.Sdd.BusinessCore.Interfaces.TypeDescription
{
    public class SddHyperTypeDescriptionProvider : TypeDescriptionProvider
    {
        public SddHyperTypeDescriptionProvider() : base(TypeDescriptor.GetProvider(typeof(object)))
        {
        }
    }
}
