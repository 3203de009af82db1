/*
 * Exposes the signed-in user's names, id, groups, effective ids and administrator membership by
 * forwarding every property read to an aggregation service. That service is looked up on first
 * access and then cached. The object stores no user values itself, so each read returns whatever
 * the service reports at that moment.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.PrivateInterfaces;

namespace Torderel.PeldeRel.Shared.Saperion.Data
{
  /// <summary>
  /// Stellt die Werte des aktuellen Benutzers bereit.
  /// </summary>
  [DmsDto(typeof(ICurrentUserInformation))]
  public class CurrentUserInformation : DmsBaseDto, ICurrentUserInformation
  {
    /// <summary>
    /// Cached service instance; it stays null until the first property read.
    /// </summary>
    private IDmsCurrentUserAggregationService _systemAdministrationService;

    /// <summary>
    /// Repräsentiert einen Dienst, der die Benutzersystemverwaltung für die Anwendung aggregiert.
    /// </summary>
    private IDmsCurrentUserAggregationService CurrentUserAggregationService
    {
      // The lookup runs only while the field is null, so if it yields null nothing is cached and
      // the next read tries again, while the forwarding property that asked throws a
      // NullReferenceException.
      get { return _systemAdministrationService ?? (_systemAdministrationService = DmsServiceProvider.GetService<IDmsCurrentUserAggregationService>()); }
    }

    /// <summary>
    /// Gibt einem Benutzer den Vor- und Oberfamiliennamen an.
    /// </summary>
    public string FullName { get { return CurrentUserAggregationService.FullName; } }

    /// <summary>
    /// Gibt den Benutzernamen an.
    /// </summary>
    public string LoginName { get { return CurrentUserAggregationService.LoginName; } }

    /// <summary>
    /// Gibt einem Benutzer den vollständigen Namen an.
    /// </summary>
    public string LongName { get { return CurrentUserAggregationService.LongName; } }

    /// <summary>
    /// Gibt den Identifizierer des aktuellen Benutzers an.
    /// </summary>
    public int UserId { get { return CurrentUserAggregationService.UserId; } }

    /// <summary>
    /// Fragt alle Gruppen ab, in welchen das Element Mitglied ist (rekursiv).
    /// </summary>
    public IEnumerable<string> MemberGroups { get { return CurrentUserAggregationService.MemberGroups; } }

    /// <summary>
    /// Pürft, ob der aktuell angemeldeten Benutzers in der Administratorengruppe ist.
    /// </summary>
    public bool IsInAdministratorGroup { get { return CurrentUserAggregationService.IsInAdministratorGroup; } }

    /// <summary>
    /// Stellt die effektiven Benutzerkennungen für den aktuellen Benuzter bereit.
    /// </summary>
    public IEnumerable<int> EffectiveUserIds { get { return CurrentUserAggregationService.EffectiveUserIds; } }
  }
}
