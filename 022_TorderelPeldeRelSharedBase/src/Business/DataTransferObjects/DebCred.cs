/*
 * Declares two sealed records: DebCred for rows of N_DEBKRED and DebCredCheck for rows of
 * N_DEBKRED_CHECK. A DebCred reaches its check entry through CheckRelation, keyed on
 * DEBKRED_SATZART, the same column RecordType maps. The related object sits in a private field,
 * filled either by the setter or, on first read, from DmsServiceProvider.
 */
using System;
using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces;
using DmsModel = Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects
{
  [DmsDtoAttribute(typeof(DmsModel.IDebCred))]
  [DmsDataModelTableNameAttribute("N_DEBKRED")]
  public sealed class DebCred : DmsBaseDto, DmsModel.IDebCred
  {
    /// <summary>
    /// Backing store for CheckRelation. Null means nothing is loaded yet or the value was cleared,
    /// so the getter will fetch again.
    /// </summary>
    private DmsModel.IDebCredCheck _checkRelation;

    #region DB Tabellenfelder

    [DmsDataModelMappingAttribute("DEBKRED_ID")]
    public String Identifier { get; set; }

    [DmsDataModelMappingAttribute("DEBKRED_BEZ")]
    public String Name { get; set; }

    [DmsDataModelMappingAttribute("DEBKRED_MANDANTNR")]
    public String ClientNumber { get; set; }

    [DmsDataModelMappingAttribute("DEBKRED_NR")]
    public String Number { get; set; }

    [DmsDataModelMappingAttribute("DEBKRED_ORT")]
    public String City { get; set; }

    [DmsDataModelMappingAttribute("DEBKRED_PLZ")]
    public String ZipCode { get; set; }

    [DmsDataModelMappingAttribute("DEBKRED_STR")]
    public String Street { get; set; }

    [DmsDataModelMappingAttribute("DEBKRED_VERANTW")]
    public String Responsibility { get; set; }

    [DmsDataModelMappingAttribute("DEBKRED_ABW_NR")]
    public String DifferingNumber { get; set; }

    [DmsDataModelMappingAttribute("DEBKRED_SATZART")]
    public String RecordType { get; set; }

    [DmsDataModelMappingAttribute("SYSTIMESTAMP")]
    public DateTime SysTimeStamp { get; set; }

    [DmsDataModelMappingAttribute("SYSMODIFYUSER")]
    public string SysModifyUser { get; set; }

    [DmsDataModelMappingAttribute("SYSINDEXSTATE")]
    public Int32 SysIndexState { get; set; }

    /// <summary>
    /// Names DEBKRED_SATZART both as the mapped column and as the foreign key.
    /// </summary>
    [DmsDataModelMappingsAttribute(new[]{ "DEBKRED_SATZART" }, ForeignKeys=new[]{ "DEBKRED_SATZART"})]
    public DmsModel.IDebCredCheck CheckRelation
    {
      // While the field is null, each read calls GetDto with a null string and stores the result.
      // Once the field is non-null, it is returned with no further call, so a null result leads to
      // another call on the next read.
      get { return _checkRelation ?? (_checkRelation = DmsServiceProvider.GetDto<DmsModel.IDebCredCheck>((string)null)); }
      // Assigning null makes the next read fetch from DmsServiceProvider again.
      set { _checkRelation = value; }
    }
    #endregion
  }

  [DmsDtoAttribute(typeof(DmsModel.IDebCredCheck))]
  [DmsDataModelTableNameAttribute("N_DEBKRED_CHECK")]
  public sealed class DebCredCheck : DmsBaseDto, DmsModel.IDebCredCheck
  {
    #region DB Tabellenfelder

    [DmsDataModelMappingAttribute("DEBKRED_CHECK")]
    public String Check { get; set; }

    [DmsDataModelMappingAttribute("DEBKRED_BEZ")]
    public String Name { get; set; }

    [DmsDataModelMappingAttribute("SYSTIMESTAMP")]
    public DateTime SysTimeStamp { get; set; }

    [DmsDataModelMappingAttribute("SYSINDEXSTATE")]
    public Int32 SysIndexState { get; set; }

    [DmsDataModelMappingAttribute("SYSROWID")]
    public String SysRowId { get; set; }
    #endregion
  }
}
