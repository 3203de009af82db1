/*
 * Creates the follow-up task of a filed document.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface ITaskManager
    {
        void CreateTask(ITaskInformation taskInformation);
    }
}
