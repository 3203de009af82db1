/*
 * Answers which products of the installation are present and whether the user concept is active.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IEnvironmentService
    {
        bool IsEoInstalled();

        bool IsEoComfortOrEoComfortProInstalled();

        bool IsAnwaltDatenBasisInstalled();

        bool IsUnternehmensstrukturenInstalled();

        bool IsPostFristenUndBescheideInstalled();

        bool IsIndividuelleTabellenInstalled();

        bool NukoActive();

        bool IsNukoAdminOrSuperAdmin();
    }
}
