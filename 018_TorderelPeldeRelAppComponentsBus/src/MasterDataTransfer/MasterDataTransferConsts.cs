namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
  /// <summary>
  /// Constants zur Überprüfung in der Datenbank, wurden diese schon in die DocuWareEntitäten übernommen? (KeyextId != null)
  /// </summary>
  public static class MasterDataTransferConsts
  {
    /// <summary>
    /// USER_NAME für Transferroutine aus Anwendung anstoßen
    /// </summary>
    public const string UserNameTransfer = "transfer";

    /// <summary>
    /// USER_NAME für Transferroutine über XML-Schnittstelle anstoßen
    /// </summary>
    public const string UserNameTransferXml = "transferxml";

    /// <summary>
    /// USER_NAME für Transferroutine GuidIdTrafo anstoßen
    /// </summary>
    public const string UserNameTrafoGuidId = "trafoguidid";

    /// <summary>
    /// Defaultwert für SYS_INDEX_STATE
    /// </summary>
    public const int SysIndexStateDefault = 0;

    /// <summary>
    /// Defaultwert für Packungsgröße Mandanten-Transfer-XML
    /// </summary>
    public const int DefaultClientPackSizeXml = 10000;

    /// <summary>
    /// Defaultwert für TransferClientXml
    /// </summary>
    public const int TransferClientXmlDefault = 1;

    /// <summary>
    /// Mittelwert für Einträge der Tabelle CASEFILE in Plan-CO-Umgebungen
    /// </summary>
    public const int AverageCaseFilePackSize = 50000;

    /// <summary>
    /// Defaultwert für Paketgröße des CASEFILE-Transfers
    /// </summary>
    public const int DefaultCaseFilePackSizeXml = 10000;

    /// <summary>
    /// Defaultwert für TransferCaseFileXml
    /// </summary>
    public const int TransferCaseFileXmlDefault = 1;

    /// <summary>
    /// Defaultwert für Packungsgröße Aufträge-Transfer-XML
    /// </summary>
    public const int DefaultOrderPackSizeXml = 10000;

    /// <summary>
    /// Defaultwert für TransferOrderXml
    /// </summary>
    public const int TransferOrderXmlDefault = 1;
  }
}
