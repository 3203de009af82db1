namespace Torderel.PeldeRel.Shared.Interfaces
{
    /// <summary>
    /// Liste aller DMS-Datenzugriffs-Fehler-meldungen inkl. Message Id
    /// </summary>
    public static class DmsDataProviderExceptionMessageIds
    {
        /// <summary>
        /// Allgemeiner Fehlertext des Datenzugriffs für den Anwender ohne Angabe von Ort/Code
        /// </summary>
        public const string DefaultErrorMessage = "DMS99000";

        /// <summary>Der Ordnerindex-Eintrag ist exklusiv verdrahtet und kann nicht von mehreren Registern verwendet werden.</summary>
        public const string Dms99001 = "DMS99001";
        
        /// <summary>Es gibt mehr als eine Beziehung zwischen den Mandanten und Online-Registern.</summary>
        public const string Dms99002 = "DMS99002";
    }
}
