// Stand-in for Torderel.Framework (presentation model): writes a presentation's values to a target.
namespace Torderel.Framework.PresentationModel
{
    public interface IPresentationAdapter
    {
        string Key { get; }

        object Element { get; set; }

        IPresentation Presentation { get; set; }

        void Bind();

        void Unbind();
    }
}
