/*
 * Placeholder IWorker in which every property, including ID, Number, MandantGuid, MandantNr and
 * SysRowId, returns an empty string, so code can carry a worker reference when none is set.
 */

namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Dms
{
    internal class EmptyWorker : IWorker
    {
        #region IWorker Member

        /// <summary>
        /// Read-only; unlike the placeholders that also implement IIdentifier, this ID has no
        /// setter.
        /// </summary>
        public string ID
        {
            get
            {
                return string.Empty;
            }
        }

        public string Number
        {
            get
            {
                return string.Empty;
            }
        }

        public string DisplayName
        {
            get { return string.Empty; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public string MandantGuid
        {
            get { return string.Empty; }

        }

        public string MandantNr
        {
            get { return string.Empty; }
        }

        public string SysRowId
        {
            get { return string.Empty; }
        }

        #endregion IWorker Member
    }
}
