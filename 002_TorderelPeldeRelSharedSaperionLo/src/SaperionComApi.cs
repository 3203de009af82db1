/*
 * Provides the static entry points of the wrapper: a lazily created application singleton, plus
 * factories that wrap COM references as documents, masks or cursors.
 */
using Torderel.PeldeRel.Shared.Saperion.Interfaces;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
    public static class SaperionComApi
    {
        /// <summary>
        ///     Singleton instance of the application
        /// </summary>
        public static ISaperionApplication Application
        {
            get
            {
                var result = InternalApplication.Instance;
                // AssureValid runs on every access, not only the first, before the instance is
                // returned.
                result.AssureValid();
                return result;
            }
        }

        /// <summary>
        ///     New observer document.
        /// </summary>
        /// <returns>new instance of <see cref="IDocument" />.</returns>
        public static IDocument NewDocument()
        {
            return new Document();
        }

        /// <summary>
        ///     New observer document.
        /// </summary>
        /// <returns>new instance of <see cref="IDocument" />.</returns>
        public static IDocument CreateDocumentFromObject(object comRef)
        {
            // Unlike AttachCursor, there is no null check here: a null comRef goes straight to the
            // Document constructor.
            return new Document(comRef);
        }

        /// <summary>
        /// Creates a <see cref="Mask"/> object from a given input object
        /// </summary>
        /// <param name="comRef"></param>
        /// <returns></returns>
        public static IMask CreateMaskFromObject(object comRef)
        {
            return new Mask(comRef);
        }

        /// <summary>
        ///     Wraps the input object in an ObserVer cursor object.
        /// </summary>
        /// <param name="o">an instance of <see cref="ICursor" />.</param>
        /// <returns></returns>
        public static ICursor AttachCursor(object o)
        {
            return Cursor.CreateObject(o);
        }

        /// <summary>
        ///     Singleton thread-safe without locking
        /// </summary>
        private static class InternalApplication
        {
            internal static readonly SaperionApplication Instance;

            /// <summary>
            /// The explicit static constructor makes the CLR run the initializer exactly once, on
            /// first access to Instance, under its thread-safe type initialization. The nested
            /// class keeps other SaperionComApi members from triggering creation.
            /// </summary>
            static InternalApplication()
            {
                Instance = new SaperionApplication();
            }
        }
    }
}
