// Stand-in for Torderel.Framework (presentation model): the text, hint and images shown for a key,
// and the bindings that carry them to controls.
using System.Collections.ObjectModel;
using System.Drawing;
using Torderel.Framework.Collections;

namespace Torderel.Framework.PresentationModel
{
    public interface IPresentation : IKeyedObject
    {
        string Text { get; set; }

        string Hint { get; set; }

        Image Image { get; set; }

        Image LargeImage { get; set; }

        bool Visible { get; set; }

        IPresentationManager Manager { get; }

        ReadOnlyCollection<IPresentationBinding> PresentationBindings { get; }

        IPresentationBinding AddNewPresentationBinding(IPresentationAdapter presentationAdapter);

        IPresentationBinding AddNewPresentationBinding(object target, string targetPropertyName, string sourcePropertyName);

        IPresentationBinding GetPresentationBinding(string key);

        void RemovePresentationBinding(string key);

        void RemovePresentationBinding(IPresentationBinding presentationBinding);

        void Update();
    }
}
