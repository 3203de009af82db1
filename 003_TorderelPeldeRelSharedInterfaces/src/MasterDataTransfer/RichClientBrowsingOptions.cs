/*
 * Plain settable options passed to each method of IRichClientMasterDataTransferService. They hold
 * boolean filters named Inaktive*, two short counts, the strings AuftragAj and AuftragVj, a batch
 * flag, a progress title and two name-format flags. Nothing here checks the values.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.MasterDataTransfer
{
    public class RichClientBrowsingOptions
    {
        public bool InaktiveMdt { get; set; }

        public short MdtenDerLetztenNTage { get; set; }

        #region Aufträge

        public bool ErledigteAuftraegeUebernehmen { get; set; }

        public short AuftrDerLetztenNTage { get; set; }

        public string AuftragAj { get; set; }

        public string AuftragVj { get; set; }

        #endregion

        public bool InaktiveUnt { get; set; }

        public bool InaktiveNl { get; set; }

        public bool InaktiveKst { get; set; }

        public bool InaktiveSg { get; set; }

        public bool Batch { get; set; }

        public string TitleProgress { get; set; }

        public bool ReihenfolgeAuftragVerantwNachnameVorname { get; set; }

        public bool MitarbeiterNameZweiBlanks { get; set; }
    }
}
