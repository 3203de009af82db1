/*
 * What the company index mask binds to when a tray document is filed.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    using Torderel.PeldeRel.DocTrayPlugIn.Business;
    using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
    using Torderel.PeldeRel.DocTrayPlugIn.Data;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Torderel.Framework.Extenders;

    /// <summary>
    /// The section extenders of the company mask, such as accounting, contracts and products,
    /// extend IIndexMaskPresentationExtender. INotifyPropertyChanged lets a bound view follow
    /// settable members such as SelectedDmsUser and Note.
    /// </summary>
    public interface ICompanyMaskPresentation : IExtendable, INotifyPropertyChanged
    {
        IList<IMandant> Companies { get; }

        IList<IBereich> Bereich { get; }

        BindingList<IOrdner> Ordner { get; }

        BindingList<IRegister> Register { get; }

        IList<IBetreff> Topics { get; }

        IList<IDocumentStatus> DocumentStatus { get; }

        IList<IMonthOfAssessment> MonthOfAssessment { get; }

        IList<IBenutzer> DmsUsers { get; }

        /// <summary>
        /// This list only has a getter, so RefreshSelectedNoticeUsers is the member that takes a
        /// new selection.
        /// </summary>
        List<string> SelectedNoticeUsers { get; }

        /// <summary>
        /// BusinessPartnerTypes and BusinessPartners are BindingLists, so adds, removals and resets
        /// raise ListChanged for bound controls.
        /// </summary>
        BindingList<IBusinessPartnerType> BusinessPartnerTypes { get; }

        BindingList<IDmsBaseField> BusinessPartners { get; }

        string IndexDataFormConfigurationKey { get; }

        string SelectedDmsUser { get; set; }

        string Note { get; set; }

        /// <summary>
        /// documentGuid is nullable, so callers may pass null. The archive data comes back as
        /// string keys mapped to string values.
        /// </summary>
        Dictionary<string, string> BuildCompanyArchiveData(Guid? documentGuid);

        bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue);

        /// <summary>
        /// TExtender is limited to reference types that implement IExtender. The result is a
        /// sequence, so it may hold none or several extenders.
        /// </summary>
        IEnumerable<TExtender> GetActiveExtenders<TExtender>() where TExtender : class, IExtender;

        void RefreshSelectedNoticeUsers(IList<string> selectedUsers);

        void SelectBusinessPartnerByBrowsing();
    }
}
