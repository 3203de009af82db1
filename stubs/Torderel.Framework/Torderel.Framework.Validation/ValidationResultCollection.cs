// Stand-in for Torderel.Framework (validation): a list of validation findings.
using System.Collections.Generic;

namespace Torderel.Framework.Validation
{
    public class ValidationResultCollection : List<IValidationResult>, IValidationResultCollection
    {
    }
}
