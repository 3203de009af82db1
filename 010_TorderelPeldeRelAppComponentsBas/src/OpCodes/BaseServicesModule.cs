/*
 * Defines the trace operation codes for the base services module. Each static field is built once
 * by Create, which joins the shared domain, two fixed numbers and this module's identifier with a
 * small code number that is unique within the module.
 */
namespace Torderel.PeldeRel.AppComponents.Base.Services.OpCodes
{
    #region Usings

    using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    #endregion


    public sealed class BaseServicesModule : AppComponentsComponent
    {
        #region constants

        private const Module MODULE = Module.BaseServices;

        #endregion constants


        #region members

        public static readonly OPCode OiProfileService                  = Create(1);

        /// <summary>
        /// Codes 10 to 15 are passed to RecordScope by the settings service methods of the same
        /// names.
        /// </summary>
        public static readonly OPCode WriteOiSettings                   = Create(10);
        public static readonly OPCode GetOiSettingsWriter               = Create(11);
        public static readonly OPCode ReadOiSettings                    = Create(12);
        public static readonly OPCode GetExistingOiSettingsFileName     = Create(13);
        public static readonly OPCode GetOiSettingsReader               = Create(14);
        public static readonly OPCode GetOfficeComponent                = Create(15);

        #endregion members


        #region methods

        static OPCode Create(int code, OPCodeTags tags = OPCodeTags.NoTags)
        {
            // Only the code and tags differ between fields, so for example Create(12) differs from
            // Create(13) only in its last number.
            return new OPCode(OPDomain.CLIENT__DOT__NET__APPLICATIONS, 9, 13, (int)MODULE, code, tags);
        }

        #endregion methods
    }
}
