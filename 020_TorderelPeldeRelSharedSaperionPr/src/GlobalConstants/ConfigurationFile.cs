// ReSharper disable InconsistentNaming
namespace Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants
{
    /// <summary>
    /// Section, key and default names for the placeholder client and order entries of the model
    /// section.
    /// </summary>
    public static class ConfigurationFile
    {
        public static class Sections
        {
            public const string Model = "PELDEREL-Modell";
        }

        public static class Keys
        {
            public const string PlaceholderClient = "PH_MANDANT";

            public const string PlaceHolderOrder = "PH_AUFTRAG";
        }

        public static class Defaults
        {
            /// <summary>
            /// Paired with PlaceholderClient; it has three '@'-separated parts, while the order
            /// default has two.
            /// </summary>
            public const string DefaultPlaceholderClient = "999999999@999999999@Phantasy-Mandant";

            public const string DefaultPlaceholderOrder = "333333@Phantasy-Akte";
        }
    }
}
