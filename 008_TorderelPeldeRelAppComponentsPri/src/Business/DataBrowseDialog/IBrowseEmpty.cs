/*
 * Marks the placeholder row of a browse list that stands for "no selection".
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.DataBrowseDialog
{
    public interface IBrowseEmpty
    {
    }
}
