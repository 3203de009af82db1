/*
 * Collects what a master-data transfer should cover: an on/off flag for each kind of record plus
 * one filter object per kind, each created on first read so the filter getters never return null.
 * The flags, and the client, order and case-file filters, report changes through PropertyChanged.
 * A change inside one of those three filters is forwarded as a change of the filter property
 * itself, so a view bound only to this object still notices it. SetFilterSpecificClientGuid
 * narrows clients and orders to one client in a single call.
 */
using System;
using System.ComponentModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
 public class DataTransferOptions : INotifyPropertyChanged
 {
  private bool _companiesAndStructures;
  private bool _clients;
  private bool _pfb;
  private bool _orders;
  private bool _caseFiles;
  private FilterCompaniesAndStructures _filterCompaniesAndStructures;
  private FilterClients _filterClients;
  private FilterOrders _filterOrders;
  private FilterCaseFiles _filterCaseFiles;
  private FilterUnits _filterUnits;


  public bool SingleMasterDataTransfer { get; set; }

  public bool DisableParentWorkspaceOnTransfer { get; set; }

  /// <summary>
  /// All five kind flags follow one pattern: an unchanged value returns early, so PropertyChanged
  /// fires only on a real change, naming the property by a string literal that must be kept in step
  /// with the property name.
  /// </summary>
  public bool CompaniesAndStructures
  {
   get
   {
    return _companiesAndStructures;
   }
   set
   {
    if (_companiesAndStructures == value)
     return;
    _companiesAndStructures = value;
    OnPropertyChanged("CompaniesAndStructures");
   }
  }

  public bool Clients
  {
   get
   {
    return _clients;
   }
   set
   {
    if (_clients == value)
     return;
    _clients = value;
    OnPropertyChanged("Clients");
   }
  }

  public bool Pfb
  {
   get
   {
    return _pfb;
   }
   set
   {
    if (_pfb == value)
     return;
    _pfb = value;
    OnPropertyChanged("Pfb");
   }
  }

  public bool Orders
  {
   get
   {
    return _orders;
   }
   set
   {
    if (_orders == value)
     return;
    _orders = value;
    OnPropertyChanged("Orders");
   }
  }

  public bool CaseFiles
  {
   get
   {
    return _caseFiles;
   }
   set
   {
    if (_caseFiles == value)
     return;
    _caseFiles = value;
    OnPropertyChanged("CaseFiles");
   }
  }

  /// <summary>
  /// Always non-null on read; assigning replaces the instance without notification, since this
  /// filter type raises no change events to forward.
  /// </summary>
  public FilterCompaniesAndStructures FilterCompaniesAndStructures
  {
   get
   {
    return _filterCompaniesAndStructures ?? (_filterCompaniesAndStructures = new FilterCompaniesAndStructures());
   }
   set
   {
    _filterCompaniesAndStructures = value;
   }
  }

  /// <summary>
  /// Compared by reference: the handler is detached from the old filter first so it stops
  /// forwarding, the change is raised, then the new filter is attached; assigning the same instance
  /// returns early and so never subscribes twice.
  /// </summary>
  public FilterClients FilterClients
  {
   get
   {
    return _filterClients ?? (_filterClients = new FilterClients());
   }
   set
   {
    if (_filterClients == value)
     return;
    if (_filterClients != null)
     _filterClients.PropertyChanged -= FilterClients_PropertyChanged;
    _filterClients = value;
    OnPropertyChanged("FilterClients");
    if (_filterClients != null)
     _filterClients.PropertyChanged += FilterClients_PropertyChanged;
   }
  }

  public FilterOrders FilterOrders
  {
   get
   {
    return _filterOrders ?? (_filterOrders = new FilterOrders());
   }
   set
   {
    if (_filterOrders == value)
     return;
    if (_filterOrders != null)
     _filterOrders.PropertyChanged -= FilterOrders_PropertyChanged;
    _filterOrders = value;
    OnPropertyChanged("FilterOrders");
    if (_filterOrders != null)
     _filterOrders.PropertyChanged += FilterOrders_PropertyChanged;
   }
  }

  public FilterCaseFiles FilterCaseFiles
  {
   get
   {
    return _filterCaseFiles ?? (_filterCaseFiles = new FilterCaseFiles());
   }
   set
   {
    if (_filterCaseFiles == value)
     return;
    if (_filterCaseFiles != null)
     _filterCaseFiles.PropertyChanged -= FilterCaseFiles_PropertyChanged;
    _filterCaseFiles = value;
    OnPropertyChanged("FilterCaseFiles");
    if (_filterCaseFiles != null)
     _filterCaseFiles.PropertyChanged += FilterCaseFiles_PropertyChanged;
   }
  }

  public FilterUnits FilterUnits
  {
   get
   {
    return _filterUnits ?? (_filterUnits = new FilterUnits());
   }
   set
   {
    _filterUnits = value;
   }
  }

   public bool RefreshReferencedDataFromDataProvider { get; set; }

  /// <summary>
  /// Reading the three filter properties here creates their instances through the getters and
  /// subscribes to them; the kind flags all start false.
  /// </summary>
  public DataTransferOptions()
  {
   DisableParentWorkspaceOnTransfer = true;
   SingleMasterDataTransfer = false;
   FilterClients.PropertyChanged += FilterClients_PropertyChanged;
   FilterOrders.PropertyChanged += FilterOrders_PropertyChanged;
   FilterCaseFiles.PropertyChanged += FilterCaseFiles_PropertyChanged;
  }

  /// <summary>
  /// The inner property name is dropped; listeners only learn that something inside FilterClients
  /// changed.
  /// </summary>
  private void FilterClients_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
   OnPropertyChanged("FilterClients");
  }

  private void FilterOrders_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
   OnPropertyChanged("FilterOrders");
  }

  private void FilterCaseFiles_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
   OnPropertyChanged("FilterCaseFiles");
  }

  #region INotifyPropertyChanged members

  public event PropertyChangedEventHandler PropertyChanged;

  private void OnPropertyChanged(string propertyName)
  {
   var handler = PropertyChanged;
   if (handler != null)
    handler(this, new PropertyChangedEventArgs(propertyName));
  }

  #endregion INotifyPropertyChanged members

  /// <summary>
  /// Example: for client G the client filter gets SpecificClient true with SearchClientGuid G, and
  /// the order filter gets ReferencingClient true with SearchClientGuid G; each raises
  /// FilterClients or FilterOrders here only if its flag was still false, and other flags such as
  /// NoFilter keep their values.
  /// </summary>
  public void SetFilterSpecificClientGuid(Guid clientGuid, bool refreshReferencedDataFromDataProvider)
  {
   RefreshReferencedDataFromDataProvider = refreshReferencedDataFromDataProvider;
   FilterClients.SetFilterSpecificClientGuid(clientGuid);
   FilterOrders.SetFilterReferencingClient(clientGuid);
  }
 }
}
