// Stand-in for Torderel.Framework (presentation model): a presentation joined to one adapter.
namespace Torderel.Framework.PresentationModel
{
    public interface IPresentationBinding
    {
        string Key { get; }

        IPresentationAdapter PresentationAdapter { get; }
    }
}
