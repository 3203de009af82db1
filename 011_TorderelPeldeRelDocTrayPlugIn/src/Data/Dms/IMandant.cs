/*
 * Describes a client for ReadMandant and ReadAlleMandanten. Number is sorted first with
 * NumericalStringComparer and searched by prefix. Description is sorted second and searched by
 * substring.
 */
using System;
using System.ComponentModel;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    public interface IMandant
    {
        string ID { get; }
        [DmsListDropDownInfo(Visible = true, Position = 1, Sort = true, SortPosition = 1, SearchStrategy = DmsDropDownSearchStrategy.StartsWith, SortComparer = DmsSortComparer.NumericalStringComparer)]
        [DisplayName("Nummer")]
        string Number { get; }
        [DmsListDropDownInfo(Visible = true, Position = 2, Sort = true, SortPosition = 2, SearchStrategy = DmsDropDownSearchStrategy.Contains)]
        [DisplayName("Bezeichnung")]
        string Description { get; }
        /// <summary>
        /// ID and Responsibility carry no drop-down settings.
        /// </summary>
        string Responsibility { get; }
    }
}
