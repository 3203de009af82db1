/*
 * What the association index mask binds to when a tray document is filed.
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
    /// The archive data view binds each of its combos to one list here and writes selections back
    /// through its own bindingSource. PropertyChanged is also how a new SelectedTopicRule value
    /// reaches the topic-rule combo.
    /// </summary>
    public interface IAssociationMaskPresentation : IExtendable, INotifyPropertyChanged
    {
        IList<IMandant> Clients { get; }

        IList<IBereich> Bereich { get; }

        /// <summary>
        /// Ordner and Register are BindingLists, so their ListChanged events flow through the
        /// view's combo BindingSources. There they trigger a sort refresh of the drop-down grid,
        /// which the plain IList members do not get.
        /// </summary>
        BindingList<IOrdner> Ordner { get; }

        BindingList<IRegister> Register { get; }

        IList<IBetreff> Topics { get; }

        /// <summary>
        /// This is a string because the view stores the selected ID with ToString, so 42 becomes
        /// "42", and a null selection clears it. Raising PropertyChanged with this name sets the
        /// topic-rule combo's selection.
        /// </summary>
        string SelectedTopicRule { get; set; }

        /// <summary>
        /// Only a Reset of this list makes the view autosize the topic-rule drop-down columns;
        /// adding or removing a single row keeps the current widths.
        /// </summary>
        BindingList<IBetreffKnigge> TopicRulesFiltered { get; }

        IList<IDocumentStatus> DocumentStatus { get; }

        IList<IBenutzer> DmsAuthors { get; }

        /// <summary>
        /// This list feeds the responsible combo and DmsAuthors feeds the author combo. Both
        /// display and search on Longname.
        /// </summary>
        BindingList<IBenutzer> DmsUsersFiltered { get; }

        IList<IPerson> Persons { get; }

        IList<ILehrgang> CoursesOfLectures { get; }

        IList<IEreignis> Occasions { get; }

        IList<IFundstelle> PlacesOfFindings { get; }

        IList<IPrioritaet> Priorities { get; }

        string IndexDataFormConfigurationKey { get; }

        bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue);

        IEnumerable<TExtender> GetActiveExtenders<TExtender>() where TExtender : class, IExtender;

        void BrowseAblageRahmenInfo();

        void BrowseCourseOfLecture();

        void BrowseMultipleUsers();

        void BrowseOccassion();

        void BrowsePerson();

        void BrowseReferenceNumber();

        void BrowseTopicRule();

        void DeleteReferenceNumber();
    }
}
