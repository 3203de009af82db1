// Stand-in for Torderel.Framework (presentation model): the presentations of an application, by key.
// A presentation's text comes from the resources named by UpdatePresentations (the key's "<key>_Text"
// entry, else its own entry, in the first resource that holds it, then in the resource sets of the loaded
// assemblies; the key's last dotted part when none does); its image is the "<key>_Image" entry found the same way.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Torderel.Framework.WorkItemModel;

namespace Torderel.Framework.PresentationModel
{
    public class PresentationManager : IPresentationManager
    {
        private readonly Dictionary<string, Presentation> _presentations = new Dictionary<string, Presentation>();
        private readonly List<ResourceManager> _resources = new List<ResourceManager>();
        private readonly List<ResourceManager> _loadedResources = new List<ResourceManager>();
        private readonly HashSet<System.Reflection.Assembly> _seenAssemblies = new HashSet<System.Reflection.Assembly>();

        public IEnumerable<IPresentation> Presentations
        {
            get { return _presentations.Values; }
        }

        public IPresentation GetPresentation(string key, WorkItem workItem)
        {
            Presentation presentation;
            if (!_presentations.TryGetValue(key, out presentation))
            {
                _presentations[key] = presentation = new Presentation(key, this);
                presentation.Text = TextOf(key);
                presentation.Image = ImageOf(key);
            }
            return presentation;
        }

        public void UpdatePresentations(string resourceName)
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .FirstOrDefault(a => a.GetManifestResourceNames().Contains(resourceName + ".resources"));
            if (assembly != null)
                _resources.Add(new ResourceManager(resourceName, assembly));
            foreach (var presentation in _presentations.Values)
            {
                presentation.Text = TextOf(presentation.Key);
                presentation.Image = ImageOf(presentation.Key);
                presentation.Update();
            }
        }

        /// <summary>
        /// The named resources, then those of the loaded assemblies; each resource set of an assembly gets
        /// one resource manager, made when the assembly is first seen, so its texts are read once.
        /// </summary>
        private IEnumerable<ResourceManager> Resources()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && _seenAssemblies.Add(a)))
            {
                _loadedResources.AddRange(assembly.GetManifestResourceNames().Where(n => n.EndsWith(".resources", StringComparison.Ordinal))
                    .Select(n => new ResourceManager(n.Substring(0, n.Length - ".resources".Length), assembly)));
            }
            return _resources.Concat(_loadedResources);
        }

        private System.Drawing.Image ImageOf(string key)
        {
            return Resources().Select(r => r.GetObject(key + "_Image") as System.Drawing.Image).FirstOrDefault(i => i != null);
        }

        private string TextOf(string key)
        {
            foreach (var resource in Resources())
            {
                var text = resource.GetString(key + "_Text") ?? resource.GetString(key);
                if (text != null)
                    return text;
            }
            var dot = key.LastIndexOf('.');
            return dot < 0 ? key : key.Substring(dot + 1);
        }
    }
}
