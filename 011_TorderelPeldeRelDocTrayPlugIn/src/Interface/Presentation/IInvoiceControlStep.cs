/*
 * One step of the invoice control process (a check that a named user confirms); the step view
 * binds its check box, user list and archive text to it.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    using System.ComponentModel;
    using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;

    public interface IInvoiceControlStep
    {
        string Key { get; }

        bool StepChecked { get; set; }

        BindingList<IBenutzer> ControlUsers { get; }
    }
}
