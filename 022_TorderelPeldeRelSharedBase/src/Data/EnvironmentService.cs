/*
 * Answers which products are installed from the components of the configuration database, and
 * whether the user concept (NUKO) is active and the signed-in user is one of its administrators,
 * from the user's row of the archive users (XSUSR_Schema).
 */
namespace Torderel.PeldeRel.Shared.Base.Data
{
    using System;
    using Torderel.PeldeRel.Shared.Interfaces;
    using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces.Services;

    /// <summary>
    /// Registered as the IEnvironmentService. Each product check asks DmsConfigDb whether a named
    /// component is installed. The admin check reads the archive user through
    /// IUserSchemaPersistenceService.
    /// </summary>
    [DmsService(typeof(IEnvironmentService))]
    public sealed class EnvironmentService : IEnvironmentService
    {
        /// <summary>
        /// These are the component names passed to DmsConfigDb.IsComponentInstalled. Each check
        /// below tests one of them, except the comfort check, which tests two.
        /// </summary>
        public const string EoComponent = "EO";
        public const string EoComfortComponent = "EOCOMFORT";
        public const string EoComfortProComponent = "EOCOMFORTPRO";
        public const string AnwaltDatenBasisComponent = "ANWALTDATENBASIS";
        public const string UnternehmensstrukturenComponent = "UNTERNEHMENSSTRUKTUREN";
        public const string PostFristenUndBescheideComponent = "POSTFRISTENUNDBESCHEIDE";
        public const string IndividuelleTabellenComponent = "INDIVIDUELLETABELLEN";
        public const string NukoComponent = "NUKO";

        public bool IsEoInstalled()
        {
            return DmsConfigDb.IsComponentInstalled(EoComponent);
        }

        /// <summary>
        /// True when either comfort component is installed. Because of ||, the second component is
        /// not queried when the first one is already found.
        /// </summary>
        public bool IsEoComfortOrEoComfortProInstalled()
        {
            return DmsConfigDb.IsComponentInstalled(EoComfortComponent) || DmsConfigDb.IsComponentInstalled(EoComfortProComponent);
        }

        public bool IsAnwaltDatenBasisInstalled()
        {
            return DmsConfigDb.IsComponentInstalled(AnwaltDatenBasisComponent);
        }

        public bool IsUnternehmensstrukturenInstalled()
        {
            return DmsConfigDb.IsComponentInstalled(UnternehmensstrukturenComponent);
        }

        public bool IsPostFristenUndBescheideInstalled()
        {
            return DmsConfigDb.IsComponentInstalled(PostFristenUndBescheideComponent);
        }

        public bool IsIndividuelleTabellenInstalled()
        {
            return DmsConfigDb.IsComponentInstalled(IndividuelleTabellenComponent);
        }

        /// <summary>
        /// Active means only that the NUKO component is installed; no further setting of the user
        /// concept is read.
        /// </summary>
        public bool NukoActive()
        {
            return DmsConfigDb.IsComponentInstalled(NukoComponent);
        }

        /// <summary>
        /// The account name of the running process (Environment.UserName) is compared with
        /// LoginName of the archive users, ignoring case. GetUser goes through ReadSingle, so the
        /// filter is expected to match one user.
        /// </summary>
        public bool IsNukoAdminOrSuperAdmin()
        {
            string loginName = Environment.UserName;
            IUserSchema user = DmsServiceProvider.GetService<IUserSchemaPersistenceService>()
                .GetUser(candidate => string.Equals(candidate.LoginName, loginName, StringComparison.OrdinalIgnoreCase));
            // If no user matches, the result is false. Otherwise Nuko must equal "Admin" or
            // "SuperAdmin", ignoring case: "admin" passes, while "Administrator" or a null Nuko
            // gives false.
            return user != null && (string.Equals(user.Nuko, "Admin", StringComparison.OrdinalIgnoreCase) || string.Equals(user.Nuko, "SuperAdmin", StringComparison.OrdinalIgnoreCase));
        }
    }
}
