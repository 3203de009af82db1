/*
 * The association mask extender that copies or links a filed document to extra persons or courses.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    using Torderel.PeldeRel.DocTrayPlugIn.Presentation;

    public interface IMultiIndexingDataExtender : IIndexMaskPresentationExtender
    {
        void MultiSelectedPersons();

        void MultiSelectedCourseOfLectures();

        void DeletePersons();

        void DeleteSelectedCourseOfLectures();
    }
}
