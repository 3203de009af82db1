// Stand-in for Torderel.Framework (object builder): an object told when it has been built up or is torn down.
namespace Torderel.Framework.WorkItemModel
{
    public interface IBuilderAware
    {
        void OnBuiltUp(string id);

        void OnTearingDown();
    }
}
