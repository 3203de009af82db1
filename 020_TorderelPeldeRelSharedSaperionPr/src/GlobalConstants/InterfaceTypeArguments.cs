/*
 * Holds one string key per mask semantic area, each formed from the area name followed by
 * _MaskSemantic, so keys differ only in their prefix.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants
{
    public static class InterfaceTypeArguments
    {
        public static class MaskSemantics
        {
            public const string Client = "Client_MaskSemantic";

            public const string Order = "Order_MaskSemantic";

            public const string Lawfile = "Lawfile_MaskSemantic";

            public const string CompanyStructure = "CompanyStructure_MaskSemantic";

            public const string ExtendedTopic = "ExtendedTopic_MaskSemantic";

            public const string Area = "Area_MaskSemantic";

            public const string Folder = "Folder_MaskSemantic";

            public const string Register = "Register_MaskSemantic";

            public const string InboundCommunication = "InboundCommunication_MaskSemantic";

            public const string OutboundCommunication = "OutboundCommunication_MaskSemantic";

            public const string OutboundType = "OutboundType_MaskSemantic";

            /// <summary>
            /// Kept apart from ExtendedTopic, even though extended topic records carry the format
            /// rules read when a subject is built.
            /// </summary>
            public const string FormatRule = "FormatRule_MaskSemantic";
        }
    }
}
