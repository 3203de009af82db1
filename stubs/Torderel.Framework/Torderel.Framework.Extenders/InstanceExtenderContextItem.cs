// Stand-in for Torderel.Framework (extenders): an extender context item that carries one object.
namespace Torderel.Framework.Extenders
{
    public class InstanceExtenderContextItem : IExtenderContextItem
    {
        public InstanceExtenderContextItem(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
