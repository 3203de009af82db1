using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb
{
    /// <summary>
    /// Entry contract for the specifically required declarative PFB data.
    /// </summary>
    public interface IPfbDataAccess
    {
        /// <summary>
        /// Returns all months of assessment
        /// </summary>
        /// <returns>
        /// If there are no possiblties for selection -> NULL
        /// </returns>
        IList<IMonthOfAssessment> ReadMonthOfAssessment();
    }
}
