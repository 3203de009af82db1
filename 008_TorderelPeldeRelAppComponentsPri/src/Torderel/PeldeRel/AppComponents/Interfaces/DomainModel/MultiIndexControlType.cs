/*
 * The control that edits a multi-index field.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public enum MultiIndexControlType
    {
        TextBox,
        ComboBox
    }
}
