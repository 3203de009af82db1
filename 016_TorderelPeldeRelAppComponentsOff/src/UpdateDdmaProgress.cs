namespace Torderel.PeldeRel.AppComponents.Office.Extension
{
    /// <summary>
    ///     Vereinfachende Deklaration der Ereignis-Methode für den Ladefortschritt
    /// </summary>
    public delegate void UpdateDdmaProgress(string message);
}
