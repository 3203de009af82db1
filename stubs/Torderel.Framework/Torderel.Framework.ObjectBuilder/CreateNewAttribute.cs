// Stand-in for Torderel.Framework (object builder): a parameter or property filled with a newly
// built object of its type, added to the work item.
using System;

namespace Torderel.Framework.ObjectBuilder
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property)]
    public sealed class CreateNewAttribute : Attribute
    {
    }
}
