using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
    /// <summary>
    /// This interface allows to overwrite fixed preset definitions of the SaperionLibrary.xml Configuration file
    /// typically by defining the fixed presets file from code.
    /// This may seem like poor code, but other approaches are to be rejected as even worse.
    /// </summary>
    public interface IFixedFieldCollectionProvider
    {
        /// <summary>
        /// Gets the fixed property collection.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The fixed document properties for the context.</returns>
        IEnumerable<DmsDocumentProperty> GetFixedPropertyCollection(string context);
    }
}
