/*
 * Holds the criteria for choosing orders: an optional order year, changed since the last transfer,
 * links to a case file, and restrictions to one or several clients or to one or several orders by
 * year number. All switches and the year notify only on a real change, while the search values
 * never notify. The client and order restrictions can only be switched on through their SetFilter
 * methods, which always store the matching search value as well.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
 public class FilterOrders : INotifyPropertyChanged
 {
  private bool _noFilter;
  private int? _filterOrderYear;
  private bool _changesSinceLastTransfer;
  private bool _referencingCaseFile;
  private bool _referencingSelectedCaseFile;
  private bool _referencingClient;
  private bool _referencingClientList;
  private bool _specificOrder;
  private bool _specificOrderList;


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

  /// <summary>
  /// Nullable year compared with lifted equality, so assigning null while already null, or the same
  /// number again, raises nothing.
  /// </summary>
  public int? FilterOrderYear
  {
   get
   {
    return _filterOrderYear;
   }
   set
   {
    if (_filterOrderYear == value)
     return;
    _filterOrderYear = value;
    OnPropertyChanged("FilterOrderYear");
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

  public bool ReferencingCaseFile
  {
   get
   {
    return _referencingCaseFile;
   }
   set
   {
    if (_referencingCaseFile == value)
     return;
    _referencingCaseFile = value;
    OnPropertyChanged("ReferencingCaseFile");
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
  /// Turned on by SetFilterReferencingClient, which DataTransferOptions.SetFilterSpecificClientGuid
  /// calls; nothing in this class turns it off.
  /// </summary>
  public bool ReferencingClient
  {
   get
   {
    return _referencingClient;
   }

   private set
   {
    if (_referencingClient == value)
     return;
    _referencingClient = value;
    OnPropertyChanged("ReferencingClient");
   }
  }

  public bool ReferencingClientList
  {
   get
   {
    return _referencingClientList;
   }

   private set
   {
    if (_referencingClientList == value)
     return;
    _referencingClientList = value;
    OnPropertyChanged("ReferencingClientList");
   }
  }

  public bool SpecificOrder
  {
   get
   {
    return _specificOrder;
   }

   private set
   {
    if (_specificOrder == value)
     return;
    _specificOrder = value;
    OnPropertyChanged("SpecificOrder");
   }
  }

  public bool SpecificOrderList
  {
   get
   {
    return _specificOrderList;
   }

   private set
   {
    if (_specificOrderList == value)
     return;
    _specificOrderList = value;
    OnPropertyChanged("SpecificOrderList");
   }
  }

  /// <summary>
  /// Search values backing the restriction flags; assigning them directly sets no flag.
  /// </summary>
  public Guid SearchClientGuid { get; set; }
  public IEnumerable<Guid> SearchClientGuidList { get; set; }
  public string SearchYearNumber { get; set; }
  public IEnumerable<string> SearchYearNumberList { get; set; }

  public event PropertyChangedEventHandler PropertyChanged;

  private void OnPropertyChanged(string propertyName)
  {
   var handler = PropertyChanged;
   if (handler != null)
    handler(this, new PropertyChangedEventArgs(propertyName));
  }

  /// <summary>
  /// The flag is raised before SearchYearNumber is stored, so listeners see the old value during
  /// the notification.
  /// </summary>
  public void SetFilterSpecificYearNumber(string yearNumber)
  {
   SpecificOrder = true;
   SearchYearNumber = yearNumber;
  }

  public void SetFilterSpecificYearNumber(IEnumerable<string> yearNumberList)
  {
   SpecificOrderList = true;
   SearchYearNumberList = yearNumberList;
  }

  /// <summary>
  /// Single client and client list use separate flags and fields; both can be on at once, since
  /// neither method clears the other.
  /// </summary>
  public void SetFilterReferencingClient(Guid clientGuid)
  {
   ReferencingClient = true;
   SearchClientGuid = clientGuid;
  }

  public void SetFilterReferencingClient(IEnumerable<Guid> clientGuidList)
  {
   ReferencingClientList = true;
   SearchClientGuidList = clientGuidList;
  }
 }
}
