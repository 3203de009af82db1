/*
 * String keys naming mask initialization strategies, grouped in a nested static class. As const
 * fields, their values are compiled into the calling code.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Presentation
{
    using System;

    public static class PresentationGlobals
    {
        public static class MaskInitializationStrategy
        {
            public const String ResponsibleEmployee     = "ResponsibleEmployee";
            public const String ExternalInformation     = "ExternalInformation";
            public const String InitializeMissingValues = "InitializeMissingValues";
        }
    }
}
