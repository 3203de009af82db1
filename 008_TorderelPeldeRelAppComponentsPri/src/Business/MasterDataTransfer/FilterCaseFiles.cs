/*
 * Holds the criteria for choosing case files: switches such as active-only or changed since the
 * last transfer, and a specific case file addressed by register number, by Guid or by a list of
 * Guids. Switches notify only on a real change; the search values never notify.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
 public class FilterCaseFiles : INotifyPropertyChanged
 {
  private bool _noFilter;
  private bool _onlyActiveCaseFiles;
  private bool _changesSinceLastTransfer;
  private bool _specificCaseFile;
  private bool _specificCaseFileList;

  public bool NoFilter
  {
   get
   {
    return _noFilter;
   }
   set
   {
    if (_noFilter == value)
     return;
    _noFilter = value;
    OnPropertyChanged("NoFilter");
   }
  }

  public bool OnlyActiveCaseFiles
  {
   get
   {
    return _onlyActiveCaseFiles;
   }
   set
   {
    if (_onlyActiveCaseFiles == value)
     return;
    _onlyActiveCaseFiles = value;
    OnPropertyChanged("OnlyActiveCaseFiles");
   }
  }

  public bool ChangesSinceLastTransfer
  {
   get
   {
    return _changesSinceLastTransfer;
   }
   set
   {
    if (_changesSinceLastTransfer == value)
     return;

    _changesSinceLastTransfer = value;
    OnPropertyChanged("ChangesSinceLastTransfer");
   }
  }

  /// <summary>
  /// Private setter: only the SetFilterSpecific methods turn it on, and nothing here turns it off.
  /// </summary>
  public bool SpecificCaseFile
  {
   get
   {
    return _specificCaseFile;
   }

   private set
   {
    if (_specificCaseFile == value)
     return;
    _specificCaseFile = value;
    OnPropertyChanged("SpecificCaseFile");
   }
  }

  public bool SpecificCaseFileList
  {
   get
   {
    return _specificCaseFileList;
   }

   private set
   {
    if (_specificCaseFileList == value)
     return;
    _specificCaseFileList = value;
    OnPropertyChanged("SpecificCaseFileList");
   }
  }

  public string SearchRegisterNr { get; set; }
  public Guid SearchGuid { get; set; }
  public IEnumerable<Guid> SearchGuidList { get; set; }

  public event PropertyChangedEventHandler PropertyChanged;

  private void OnPropertyChanged(string propertyName)
  {
   var handler = PropertyChanged;
   if (handler != null)
    handler(this, new PropertyChangedEventArgs(propertyName));
  }

  /// <summary>
  /// Register number and single Guid share SpecificCaseFile, each filling only its own search
  /// field; the flag notification comes before the value is stored.
  /// </summary>
  public void SetFilterSpecificRegisterNumber(string registerNumber)
  {
   SpecificCaseFile = true;
   SearchRegisterNr = registerNumber;
  }

  public void SetFilterSpecificGuid(Guid guid)
  {
   SpecificCaseFile = true;
   SearchGuid = guid;
  }

  /// <summary>
  /// The list form sets SpecificCaseFileList instead and keeps the caller's sequence reference
  /// without enumerating it.
  /// </summary>
  public void SetFilterSpecificGuid(IEnumerable<Guid> guidList)
  {
   SpecificCaseFileList = true;
   SearchGuidList = guidList;
  }
 }
}
