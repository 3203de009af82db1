using TORDEREL.Framework.Interop.Office.Goal.ComponentInterface;

namespace Torderel.PeldeRel.AppComponents.Office.Extension
{
    /// <summary>
    ///     Diese Klasse ist die Einstiegsklasse der Office-Erweiterung "PELDEREL Anwendung" und ist für das Laden und das
    ///     Abmelden der Erweiterung verantwortlich.
    /// </summary>
    public sealed class DdmaExtension : IExtension
    {
        /// <summary>
        ///     Anmeldung der Erweiterung bei einer Office-Anwendung
        /// </summary>
        /// <param name="officeContext">Objekt des Office-Hosts, auf dem die Erweiterung geladen wurde</param>
        /// <param name="reason">Grund für die Anmeldung. Dies hat nur Relevanz für die Office-Frameworkes</param>
        public void Connect(object officeContext, ExtensionExecuteMode reason)
        {
        }

        /// <summary>
        ///     Abmeldung der Erweiterung von der Office-Anwendung
        /// </summary>
        public void Disconnect()
        {
        }
    }
}
