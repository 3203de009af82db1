// Stand-in for Torderel.Framework (presentation model): the text, hint and images shown for a key;
// Update hands them to every joined adapter again.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace Torderel.Framework.PresentationModel
{
    public class Presentation : IPresentation
    {
        private readonly List<IPresentationBinding> _bindings = new List<IPresentationBinding>();

        public Presentation(string key, IPresentationManager manager)
        {
            Key = key;
            Manager = manager;
            Text = key;
            Visible = true;
        }

        public string Key { get; private set; }

        public string Text { get; set; }

        public string Hint { get; set; }

        public Image Image { get; set; }

        public Image LargeImage { get; set; }

        public bool Visible { get; set; }

        public IPresentationManager Manager { get; private set; }

        public ReadOnlyCollection<IPresentationBinding> PresentationBindings
        {
            get { return _bindings.AsReadOnly(); }
        }

        public IPresentationBinding AddNewPresentationBinding(IPresentationAdapter presentationAdapter)
        {
            presentationAdapter.Presentation = this;
            var binding = new PresentationBinding(presentationAdapter);
            _bindings.Add(binding);
            presentationAdapter.Bind();
            return binding;
        }

        public IPresentationBinding AddNewPresentationBinding(object target, string targetPropertyName, string sourcePropertyName)
        {
            return AddNewPresentationBinding(new PropertyPresentationAdapter(target, targetPropertyName, sourcePropertyName));
        }

        public IPresentationBinding GetPresentationBinding(string key)
        {
            return _bindings.FirstOrDefault(b => b.Key == key);
        }

        public void RemovePresentationBinding(string key)
        {
            var binding = GetPresentationBinding(key);
            if (binding != null)
                RemovePresentationBinding(binding);
        }

        public void RemovePresentationBinding(IPresentationBinding presentationBinding)
        {
            presentationBinding.PresentationAdapter.Unbind();
            _bindings.Remove(presentationBinding);
        }

        public void Update()
        {
            foreach (var binding in _bindings)
                binding.PresentationAdapter.Bind();
        }

        private sealed class PresentationBinding : IPresentationBinding
        {
            public PresentationBinding(IPresentationAdapter adapter)
            {
                PresentationAdapter = adapter;
            }

            public string Key
            {
                get { return PresentationAdapter.Key; }
            }

            public IPresentationAdapter PresentationAdapter { get; private set; }
        }

        // Writes one property of the presentation (Text, Hint, Image ...) to one property of the target.
        private sealed class PropertyPresentationAdapter : IPresentationAdapter
        {
            private readonly string _targetPropertyName;
            private readonly string _sourcePropertyName;

            public PropertyPresentationAdapter(object target, string targetPropertyName, string sourcePropertyName)
            {
                Element = target;
                _targetPropertyName = targetPropertyName;
                _sourcePropertyName = sourcePropertyName;
            }

            public string Key
            {
                get { return _targetPropertyName + "<-" + _sourcePropertyName; }
            }

            public object Element { get; set; }

            public IPresentation Presentation { get; set; }

            public void Bind()
            {
                var target = Element == null ? null : Element.GetType().GetProperty(_targetPropertyName);
                var source = typeof(IPresentation).GetProperty(_sourcePropertyName);
                if (target != null && source != null && target.CanWrite)
                    target.SetValue(Element, source.GetValue(Presentation, null), null);
            }

            public void Unbind()
            {
            }
        }
    }
}
