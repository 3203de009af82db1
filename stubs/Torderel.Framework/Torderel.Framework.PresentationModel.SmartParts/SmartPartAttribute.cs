// Stand-in for Torderel.Framework (smart parts): marks a class as a smart part.
using System;

namespace Torderel.Framework.PresentationModel.SmartParts
{
    /// <summary>
    /// Registers a view as the smart part of a key, or of an interface that callers ask for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class SmartPartAttribute : Attribute
    {
        public SmartPartAttribute(string key)
        {
            Key = key;
        }

        public SmartPartAttribute(Type smartPartType)
        {
            SmartPartType = smartPartType;
            Key = smartPartType.FullName;
        }

        public string Key { get; private set; }

        public Type SmartPartType { get; private set; }
    }
}
