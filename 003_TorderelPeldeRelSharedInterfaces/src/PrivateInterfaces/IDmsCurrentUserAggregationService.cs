/*
 * Gathers what is known about the signed-in user: names, id, groups and effective ids.
 */
namespace Torderel.PeldeRel.Shared.PrivateInterfaces
{
    using System.Collections.Generic;

    public interface IDmsCurrentUserAggregationService
    {
        string FullName { get; }

        string LoginName { get; }

        string LongName { get; }

        int UserId { get; }

        IEnumerable<string> MemberGroups { get; }

        bool IsInAdministratorGroup { get; }

        IEnumerable<int> EffectiveUserIds { get; }
    }
}
