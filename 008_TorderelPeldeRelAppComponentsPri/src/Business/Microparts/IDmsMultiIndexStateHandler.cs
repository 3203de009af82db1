/*
 * The state of one multi-index dialog: the request, the offered fields and the values set so far,
 * in groups.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Threading;
    using Torderel.Framework.PlugInModel;
    using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
    using Torderel.PeldeRel.Shared.Interfaces;

    /// <summary>
    /// Contract for the state of one multi-index dialog. Callers set the request data and the
    /// offered fields. Value fields are held in named groups and are also exposed through a
    /// dictionary keyed by string.
    /// </summary>
    public interface IDmsMultiIndexStateHandler
    {
        MultiIndexRequestData RequestData { get; set; }

        IReadOnlyCollection<MultiIndexField> FieldsCollection { get; set; }

        IReadOnlyCollection<MultiIndexValueFieldGroup> ValueFieldGroups { get; }

        /// <summary>
        /// The field handler interfaces take an IReadOnlyDictionary of the same type, so this
        /// dictionary can be handed straight to them.
        /// </summary>
        IReadOnlyDictionary<string, MultiIndexValueField> ValueFieldDictionary { get; }

        void AddMultiIndexValueFieldGroup(MultiIndexValueFieldGroup valueFieldGroup);

        /// <summary>
        /// Returns a bool for the removal from the named group; silent defaults to false.
        /// </summary>
        bool RemoveMultiIndexValueField(string groupName, MultiIndexValueField valueField, bool silent = false);

        /// <summary>
        /// Looks up the name of the group that holds the given value field, for use with
        /// RemoveMultiIndexValueField.
        /// </summary>
        string GetGroupNameForField(MultiIndexValueField valueField);

        void Reset();
    }
}
