/*
 * Marks a profile property that must not be empty. With sub types given, only profiles of those
 * types must fill it; without, every profile must.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.MetaData
{
    using System;
    using System.Collections.Generic;

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class MandatoryFieldAttribute : Attribute
    {
        public MandatoryFieldAttribute(params Type[] appliedSubTypes)
        {
            AppliedSubTypes = appliedSubTypes ?? new Type[0];
        }

        public IReadOnlyCollection<Type> AppliedSubTypes { get; private set; }
    }
}
