// Stand-in for Torderel.Framework (item selector micro part): what the item selector shows and allows.
using System;

namespace Torderel.Framework.MicroParts.ItemSelector
{
    [Flags]
    public enum ItemSelectorOptions
    {
        None = 0,
        ShowSourceHeader = 1 << 0,
        ShowTargetHeader = 1 << 1,
        EnabledSearch = 1 << 2,
        AllowSearch = 1 << 3,
        ShowFilterField = 1 << 4,
        ShowItemSelect = 1 << 5,
        ShowItemUnselect = 1 << 6,
        AlwaysEnableMultiselect = 1 << 7,
        AlwaysKeepSelection = 1 << 8,
        ShowMoveAllItemsButton = 1 << 9,
        ShowRemoveAllItemsButton = 1 << 10,
        ShowMoveSelectedItemsButton = 1 << 11,
        ShowRemoveSelectedItemsButton = 1 << 12,
        ShowMoveAllSearchResultItemsButton = 1 << 13,
        ShowSearchField = 1 << 14,
        ShowTargetSearchField = 1 << 15,
        ShowSearchSynchronizationButton = 1 << 16,
        ShowFilterDialogButton = 1 << 17,
        DisplayPlaceholderOnSearchEmpty = 1 << 18,
        AllowFilter = 1 << 19,
        ShowCounters = 1 << 20,
        AllowColumnsProportionalResize = 1 << 21,
        ShowSearch = 1 << 22,
        AutomaticResearch = 1 << 23,
        LimitTargetAtOne = 1 << 24,
        ShowSearchAsDddropDown = 1 << 25,
        ShowSearchAsDgheader = 1 << 26,
        AddFilterStringColumnOnSearch = 1 << 27
    }
}
