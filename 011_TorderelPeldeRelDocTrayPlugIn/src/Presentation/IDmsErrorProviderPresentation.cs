/*
 * Shows validation results on a parent control through three Windows Forms ErrorProvider instances
 * that an owner supplies, one each for errors, warnings and information.
 */
using System.Windows.Forms;
using Torderel.Framework.Validation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
    public interface IDmsErrorProviderPresentation
    {
        void ShowErrors(IErrorProviderOwner errorProviderOwner, Control parentControl, IValidationResultCollection validationResults);
    }

    public interface IErrorProviderOwner
    {
        ErrorProvider ErrorProvider { get; }
        
        ErrorProvider WarningProvider { get; }
        
        ErrorProvider InformationProvider { get; }
    }
}
