// Stand-in for Torderel.Framework (extenders): an object that adds to an extendable object.
namespace Torderel.Framework.Extenders
{
    public interface IExtender
    {
        bool IsActive { get; set; }

        bool CanExtend(object extendee, IExtenderContext extenderContext);
    }
}
