// Stand-in for the Goal framework: marks a class as the extension of one extension point.
using System;

namespace TORDEREL.Framework.Interop.Office.Goal.Extension
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExtensionPointAttribute : Attribute
    {
        public ExtensionPointAttribute(ExtensionContext context)
        {
            Context = context;
        }

        public ExtensionContext Context { get; private set; }
    }
}
