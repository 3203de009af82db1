// Stand-in for Torderel.Framework (object builder): what a dependency that is not found yields.
namespace Torderel.Framework.ObjectBuilder
{
    public enum NotPresentBehavior
    {
        CreateNew,
        ReturnNull,
        Throw,
        Create
    }
}
