// Stand-in for the archive's typed interop (TORDEREL.DMS.Saperion): entry point to the running
// archive client, the same archive stand-in that "Saperion.Application" reaches late bound.
namespace TORDEREL.DMS.Saperion
{
    public static class DMS
    {
        public static IApplication Application
        {
            get { return new ApplicationFace(new global::Saperion.Application()); }
        }
    }
}
