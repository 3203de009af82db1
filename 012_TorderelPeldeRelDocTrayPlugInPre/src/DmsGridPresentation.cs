/*
 * Hides every column of a list grid, or of the drop-down grid inside a combo box, then shows,
 * orders, sizes, formats and captions the columns from attributes on the properties of the bound
 * item type. FormatGrid and FormatGridCombo both lead to the private FormatGrid. That method
 * resolves the inner grid and the item type through GetTypFromDataSource, runs both attribute
 * setters for every attribute of every matching property, and finally passes the collected sort
 * order to SetSortedColumns. The setters fill dictionaries created fresh for each call and keyed
 * by position numbers, so the sort order follows the attribute numbers and not the order of the
 * properties.
 */
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation
{
  /// <summary>
  /// Offered as the IDmsGridPresentation service; an instance keeps only the work item and the
  /// cached resource manager, so it can format any number of grids one after another.
  /// </summary>
  [Service(typeof(IDmsGridPresentation))]
  public sealed class DmsGridPresentation : IDmsGridPresentation
  {
    private readonly WorkItem _workItem;
    private IResourceDataManager _resourceDataManager;
    internal IResourceDataManager ResourceDataManager
    {
      // Resolved on first use and then cached, so the work item's services must hold an
      // IResourceDataManager by the time the first column with a DmsLocalizationAttribute is
      // formatted.
      get { return _resourceDataManager ?? (_resourceDataManager = _workItem.Services.Get<IResourceDataManager>()); }
    }

    public DmsGridPresentation([ServiceDependency] WorkItem workItem)
    {
      _workItem = workItem;
    }

    /// <summary>
    /// Entry for plain list grids: a null grid is ignored, and column widths come only from
    /// GridColumnWidth, never from the percent settings.
    /// </summary>
    public void FormatGrid(ExtendedGrid extendedGrid)
    {
      if (extendedGrid == null)
      {
        return;
      }

      FormatGrid(extendedGrid, false);
    }

    /// <summary>
    /// Entry for combo boxes, taking either combo type as object; anything else, null included,
    /// matches none of the casts below and is left untouched.
    /// </summary>
    public void FormatGridCombo(Object extendedGridCombo)
    {
      FormatGrid(extendedGridCombo, true);
    }

    private void FormatGrid(Object extendedGridCombo, bool isGridComboBox)
    {
      ExtendedGridComboBox extendedGridComboBox = extendedGridCombo as ExtendedGridComboBox;
      XGridComboBox xGridComboBox = extendedGridCombo as XGridComboBox;
      ExtendedGrid extendedGrid = extendedGridCombo as ExtendedGrid;
      if (isGridComboBox)
      {
        extendedGrid = extendedGridCombo as ExtendedGrid;
      }
      else
      {
        extendedGridComboBox = extendedGridCombo as ExtendedGridComboBox;
        xGridComboBox = extendedGridCombo as XGridComboBox;
      }

      if (extendedGrid != null || extendedGridComboBox != null || xGridComboBox != null)
      {

        // The grid to format is the object itself or the combo's drop-down grid.
        ExtendedGrid internalExtendedGrid = extendedGrid ?? (extendedGridComboBox != null ? extendedGridComboBox.DropDownControl : xGridComboBox.DropDownControl);
        object datasource = internalExtendedGrid.DataSource;
        // Combo widths leave 5 off the control width: a 405-wide combo gives 400, from which a
        // WidthPercent of 25 yields 400/100*25 = 100; decimal keeps any fraction until the int
        // cast in the setter.
        decimal gridWidth = ((extendedGridComboBox != null) ? extendedGridComboBox.Width - 5 : (xGridComboBox != null ? xGridComboBox.Width - 5 : internalExtendedGrid.Width));
        if (internalExtendedGrid.DataSource != null)
        {
          Type type = GetTypFromDataSource(datasource, internalExtendedGrid);
          if (type != null)
          {
            var columns = internalExtendedGrid.GetColumns(0);
            var sortColumns = new SortedDictionary<int, ColumnSort>();
            var columnPosition = new SortedDictionary<int, GridColumn>();
            foreach (var column in columns)
            {
              // This way a column with no matching property or no DmsListDropDownInfoAttribute
              // stays hidden.
              column.Visible = false; //invisible per default
              // Columns are matched to public properties by exact key name; a key without such a
              // property keeps the column hidden and gives it no caption.
              PropertyInfo property = type.GetProperty(column.Key);
              if (property == null)
              {
                continue;
              }

              var attributes = property.GetCustomAttributes(true);
              if (attributes.Length > 0)
              {
                foreach (Attribute attribute in attributes)
                {
                  // Every attribute is offered to both setters and each ignores the other kind, so
                  // the order of the attributes on a property does not matter.
                  SetDmsListDropDownInfoAttribute(isGridComboBox, attribute, column, columnPosition, sortColumns, gridWidth);
                  SetDmsLocalizationAttribute(attribute, column, type);
                }
              }                
            }

            // The columns with a Position come first, in the order of their positions.
            var displayIndex = 0;
            foreach (var column in columnPosition.Values)
            {
              column.DisplayIndex = displayIndex++;
            }

            // Applied once, after all columns are done, so the whole sort order reaches the grid
            // in a single call.
            SetSortedColumns(sortColumns, internalExtendedGrid, extendedGridComboBox, xGridComboBox);
          }
        }
      }
    }

    /// <summary>
    /// Sorting reorders the rows, so afterwards the combo's private currentGridRowIndex is compared
    /// with the selected row's index and overwritten when the two differ; combos without that field
    /// or without a selected row are left alone, and nothing happens when no column asked for
    /// sorting.
    /// </summary>
    private void SetSortedColumns(SortedDictionary<int,ColumnSort> sortColumns, ExtendedGrid extendedGrid, ExtendedGridComboBox internalExtendedGridCombo, XGridComboBox internalXGridCombo)
    {
      if (sortColumns.Count > 0)
      {
        // The SortedDictionary yields its values in ascending sort position, so position 1 becomes
        // the primary sort key.
        extendedGrid.AddSortedColumns(0, new List<ColumnSort>(sortColumns.Values).ToArray());
        if (internalExtendedGridCombo != null && internalExtendedGridCombo.SelectedRow != null)
        {
          FieldInfo field = internalExtendedGridCombo.GetType().GetField("currentGridRowIndex",
                                                                         BindingFlags.Instance |
                                                                         BindingFlags.NonPublic);
          if (field != null)
          {
            var currentGridRowIndex = (int) field.GetValue(internalExtendedGridCombo);
            if (currentGridRowIndex != internalExtendedGridCombo.SelectedRow.Index)
            {
              field.SetValue(internalExtendedGridCombo, internalExtendedGridCombo.SelectedRow.Index);
            }
          }
        }
        
        if (internalXGridCombo != null && internalXGridCombo.SelectedRow != null)
        {
          FieldInfo field = internalXGridCombo.GetType().GetField("currentGridRowIndex",
                                                                         BindingFlags.Instance |
                                                                         BindingFlags.NonPublic);
          if (field != null)
          {
            var currentGridRowIndex = (int) field.GetValue(internalXGridCombo);
            if (currentGridRowIndex != internalXGridCombo.SelectedRow.Index)
            {
              field.SetValue(internalXGridCombo, internalXGridCombo.SelectedRow.Index);
            }
          }
        }
      }    
    }

    /// <summary>
    /// Follows nested BindingSources down to the object that holds the list, then takes the element
    /// type. Example: a grid bound to a BindingSource whose DataSource is a holder object and whose
    /// DataMember is Items, a List&lt;Doc&gt;, yields List&lt;Doc&gt; and then Doc.
    /// </summary>
    private Type GetTypFromDataSource(object datasource, ExtendedGrid extendedGrid)
    {
      // The walk stops at the first BindingSource that names a DataMember, after taking its
      // DataSource, because the member is read from that object below.
      while (datasource is BindingSource)
      {
        BindingSource bindingSource = datasource as BindingSource;
        datasource = bindingSource.DataSource;
        if (!String.IsNullOrEmpty(bindingSource.DataMember))
        {
          break;
        }
      }
      // If the stop left another BindingSource, its Current item serves as the object that carries
      // the member.
      if (datasource is BindingSource)
      {
        datasource = (datasource as BindingSource).Current;
      }

      Type type;
      // Only the grid's own BindingSource and the grid's DataMember choose the member that is
      // read; DataMembers of deeper BindingSources only end the walk.
      if (extendedGrid.DataSource is BindingSource)
      {
        if (!String.IsNullOrEmpty(((BindingSource) extendedGrid.DataSource).DataMember))
        {
          type = datasource.GetType().GetProperty(((BindingSource) extendedGrid.DataSource).DataMember).PropertyType;
        }
        else if (!String.IsNullOrEmpty(extendedGrid.DataMember))
        {
          type = datasource.GetType().GetProperty(extendedGrid.DataMember).PropertyType;
        }
        else
        {
          type = datasource != null ? datasource.GetType() : null;
        }
      }
      else
      {
        // A grid bound directly to a list uses the list's own type.
        type = extendedGrid.DataSource.GetType();
      }
      // A generic type is reduced to its first type argument, so List<Doc> becomes Doc; a
      // non-generic type is returned unchanged.
      if (type != null && type.IsGenericType)
      {
        type = type.GetGenericArguments()[0];
      }
      return type;
    }

    /// <summary>
    /// Applies one DmsListDropDownInfoAttribute to a column. Positions are stored in the shared
    /// dictionaries with Add, so two properties with the same Position or the same SortPosition
    /// make Add throw ArgumentException.
    /// </summary>
    private void SetDmsListDropDownInfoAttribute(bool isGridComboBox, Attribute attribute, GridColumn column, SortedDictionary<int, GridColumn> columnPosition, SortedDictionary<int,ColumnSort> sortColumns, decimal gridWidth)
    {
      var attrib = attribute as DmsListDropDownInfoAttribute;
      if (attrib != null)
      {
        column.Visible = attrib.Visible;
        if (attrib.Position > 0)
        {
          columnPosition.Add(attrib.Position, column);
        }

        if (attrib.Sort)
        {
          // Explicit sort positions are used as given. A Sort flag without a position claims slot
          // 1 only while that slot is free, so of two such columns only the first sorts, and a
          // later column with SortPosition 1 would collide with it.
          if (attrib.SortPosition > 0)
          {
            // ShowColumn mirrors the visibility set above.
            sortColumns.Add(attrib.SortPosition, new ColumnSort(column.Key, attrib.Descending) { ShowColumn = column.Visible });
          }
          else if (!sortColumns.ContainsKey(1)) //use default value '1' when sort option '1' is not used
          {
            sortColumns.Add(1, new ColumnSort(column.Key, attrib.Descending) { ShowColumn = column.Visible });
          }
        }

        if (!String.IsNullOrEmpty(attrib.Format))
        {
          column.Format = attrib.Format;
        }
        if (!String.IsNullOrEmpty(attrib.Style))
        {
          // Only the exact strings Date and Currency change the style; any other text keeps the
          // column's current style.
          switch (attrib.Style)
          {
            case "Date":
              {
                column.ColumnStyle = GridColumnStyle.Date;
              }
              break;
            case "Currency":
              {
                column.ColumnStyle = GridColumnStyle.Currency;
              }
              break;
          }
        }
        // Strategies without a case here keep the column's existing matcher.
        switch (attrib.SearchStrategy)
        {
          case DmsDropDownSearchStrategy.StartsWith:
          {
            column.GridCellTextComparer = new StartsWithGridCellTextComparer();
          }
          break;
          case DmsDropDownSearchStrategy.Contains:
          {
            column.GridCellTextComparer = new ContainsGridCellTextComparer();
          }
          break; 
          case DmsDropDownSearchStrategy.ContainsAlphanumeric:
          {
            column.GridCellTextComparer = new ContainsAlphanumericGridCellTextComparer();
          }
          break;
          case DmsDropDownSearchStrategy.Identical:
          {
            column.GridCellTextComparer = new IdenticalGridCellTextComparer();
          }
          break;
        }
        if (attrib.SortComparer != DmsSortComparer.None)
        {
          switch (attrib.SortComparer)
          {
            case DmsSortComparer.LawfileNumberInverted:
              {
                column.SortComparer = new LawfileNumberSortComparer();
              }
              break;
            case DmsSortComparer.NumericValue:
              {
                column.SortComparer = new NumericCellSortComparer();
              }
              break;
          }
        }

        // Drop-down widths are applied in the order percent, minimum, absolute, and each step can
        // override the one before. With gridWidth 400: WidthPercent 10 gives 40, MinWidth 60
        // raises it to 60, and WidthAbsolut 80 replaces both with 80.
        if (isGridComboBox)
        {
          if (attrib.WidthPercent > 0)
          {
            column.Width = (int) (gridWidth/100*attrib.WidthPercent);
          }
          if (attrib.MinWidth > 0 && column.Width < attrib.MinWidth)
          {
            column.Width = attrib.MinWidth;
          }
          if (attrib.WidthAbsolut > 0) //the original width is used when attrib.WidthAbsolut is not set
          {
            column.Width = attrib.WidthAbsolut;
          }
        }
        else
        {
          if (attrib.GridColumnWidth > 0) //the original width is used when attrib.GridColumnWidth is not set
          {
            column.Width = attrib.GridColumnWidth;
          }
        }
      }
    }

    /// <summary>
    /// Tries resource keys in a fixed order and stops at the first non-empty text; the result of
    /// the last lookup is assigned even when it is empty.
    /// </summary>
    private void SetDmsLocalizationAttribute(Attribute attribute, GridColumn column, Type type)
    {
      var attrib = attribute as DmsLocalizationAttribute;
      if (attrib != null)
      {
        // An explicit ResourceEntry is tried as it is, then with _Text appended.
        if (!String.IsNullOrEmpty(attrib.ResourceEntry))
        {
          string caption = ResourceDataManager.Get<string>(attrib.ResourceEntry, attrib.ResourceHandlerKey);
          if (string.IsNullOrEmpty(caption))
          {
            caption = ResourceDataManager.Get<string>(attrib.ResourceEntry + "_Text", attrib.ResourceHandlerKey);
          }
          column.Caption = caption;
        }
        else
        {
          // Without an entry the keys are the column key, then TypeName.Key, then
          // TypeName.Key_Text; for type Doc and column Title these are Title, Doc.Title and
          // Doc.Title_Text.
          string caption = ResourceDataManager.Get<string>(column.Key, attrib.ResourceHandlerKey);
          if (string.IsNullOrEmpty(caption))
          {
            caption = ResourceDataManager.Get<string>(String.Format("{0}.{1}", type.Name, column.Key),
                                                             attrib.ResourceHandlerKey);
          }
          if (string.IsNullOrEmpty(caption))
          {
            caption = ResourceDataManager.Get<string>(string.Format("{0}.{1}", type.Name, column.Key) + "_Text",
                                                        attrib.ResourceHandlerKey);
          }
          column.Caption = caption;
        }
      }
    }
  }
}
