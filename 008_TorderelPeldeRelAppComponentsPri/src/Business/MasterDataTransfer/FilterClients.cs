/*
 * Holds the criteria for choosing which clients to transfer: boolean switches plus the search
 * values they refer to. Switches raise PropertyChanged only when their value actually changes,
 * while the search values are plain properties with no notification. The specific-client switches
 * have private setters, so the SetFilter methods are the only way to turn them on, and they always
 * set the matching search value too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
 public class FilterClients : INotifyPropertyChanged
 {
  private bool _noFilter;
  private bool _havingPerformanceLawyer;
  private bool _referencingSelectedCaseFile;
  private bool _specificClient;
  private bool _specificClientGuidList;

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

  public bool HavingPerformanceLawyer
  {
   get
   {
    return _havingPerformanceLawyer;
   }
   set
   {
    if (_havingPerformanceLawyer == value)
     return;
    _havingPerformanceLawyer = value;
    OnPropertyChanged("HavingPerformanceLawyer");
   }
  }

  public bool ReferencingSelectedCaseFile
  {
   get
   {
    return _referencingSelectedCaseFile;
   }
   set
   {
    if (_referencingSelectedCaseFile == value)
     return;
    _referencingSelectedCaseFile = value;
    OnPropertyChanged("ReferencingSelectedCaseFile");
   }
  }

  /// <summary>
  /// Once true, nothing in this class clears it, so a later call with another key keeps the flag
  /// and only swaps the search value.
  /// </summary>
  public bool SpecificClient
  {
   get
   {
    return _specificClient;
   }

   private set
   {
    if (_specificClient == value)
     return;
    _specificClient = value;
    OnPropertyChanged("SpecificClient");
   }
  }

  public bool SpecificClientGuidList
  {
   get
   {
    return _specificClientGuidList;
   }

   private set
   {
    if (_specificClientGuidList == value)
     return;
    _specificClientGuidList = value;
    OnPropertyChanged("SpecificClientGuidList");
   }
  }

  public string SearchClientNumber { get; set; }
  public Guid SearchClientGuid { get; set; }
  public IEnumerable<Guid> SearchClientGuidList { get; set; }

  public event PropertyChangedEventHandler PropertyChanged;

  private void OnPropertyChanged(string propertyName)
  {
   var handler = PropertyChanged;
   if (handler != null)
    handler(this, new PropertyChangedEventArgs(propertyName));
  }

  /// <summary>
  /// The flag is raised before the search value is stored, so a listener reacting to the change
  /// still sees the previous SearchClientNumber.
  /// </summary>
  public void SetFilterSpecificClientNumber(string clientNumber)
  {
   SpecificClient = true;
   SearchClientNumber = clientNumber;
  }

  public void SetFilterSpecificClientGuid(Guid clientGuid)
  {
   SpecificClient = true;
   SearchClientGuid = clientGuid;
  }

  /// <summary>
  /// Uses its own flag; the sequence reference is stored as given and is not enumerated here.
  /// </summary>
  public void SetFilterSpecificClientGuid(IEnumerable<Guid> clientGuidList)
  {
   SpecificClientGuidList = true;
   SearchClientGuidList = clientGuidList;
  }
 }
}
