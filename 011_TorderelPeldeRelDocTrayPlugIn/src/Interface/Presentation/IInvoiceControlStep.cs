/*
 * One step of the invoice control process (a check that a named user confirms); the step view
 * binds its check box, user list and archive text to it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    using System.ComponentModel;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
    using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;

    public interface IInvoiceControlStep : INotifyPropertyChanged
    {
        string Key { get; set; }

        string Caption { get; set; }

        int Number { get; set; }

        bool SetResponsible { get; set; }

        string SelectedControlUser { get; set; }

        IInvoiceProcess ActiveInvoiceProcess { get; set; }

        string ArchiveInfo { get; set; }

        void ExcludeUser(IBenutzer employee);

        void ResetUsers();

        bool StepChecked { get; set; }

        BindingList<IBenutzer> ControlUsers { get; }
    }
}
