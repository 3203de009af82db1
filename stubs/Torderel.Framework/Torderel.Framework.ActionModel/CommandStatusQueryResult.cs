// Stand-in for Torderel.Framework (action model): the answer of an action's status method.
namespace Torderel.Framework.ActionModel
{
    public class CommandStatusQueryResult
    {
        public bool Executable { get; set; }
    }
}
