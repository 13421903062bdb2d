using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using frame8.Logic.Misc.Other.Extensions;
using Models;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Grid adapter that shows the lines of one ticket, one cell per RetailerTicketDetails entry.
/// </summary>
public class TicketItemGridAdapter : GridAdapter<GridParams, TicketChildItemViewsHolder>
{
    public SimpleDataHelper<RetailerTicketDetails_Response.RetailerTicketDetails> Data { get; private set; }

    protected override void Start()
    {
        // Data must exist before base.Start(), because the base start-up may already ask for the
        // item count and cell contents.
        Data = new SimpleDataHelper<RetailerTicketDetails_Response.RetailerTicketDetails>(this);
        // Calling this initializes internal data and prepares the adapter to handle item count changes
        base.Start();
    }

    // This is called anytime a previously invisible item become visible, or after it's created,
    // or when anything that requires a refresh happens
    // Here you bind the data from the model to the item's views
    protected override void UpdateCellViewsHolder(TicketChildItemViewsHolder newOrRecycled)
    {
        // In this callback, "newOrRecycled.ItemIndex" is guaranteed to always reflect the
        // index the item should have in the context of the list, including any changes that occured in the model
        // (like inserts, removals, moves, etc.)
        var model = Data[newOrRecycled.ItemIndex];

        newOrRecycled.Item.text = model.Item;
        // Point is written with the default ToString, so its format follows the device culture.
        newOrRecycled.Count.text = model.Point.ToString();
        newOrRecycled.ChanceType.text = model.PlayType;
       
    }


    public void BindDataToGrid(List<RetailerTicketDetails_Response.RetailerTicketDetails> newItems)
    {
        // BindDataToGrid called before Start has run finds Data null and drops the items without
        // any message.
        if (Data == null)
            return;

        // Modify the data
        Data.List.Clear();
        // The old list is cleared before the add, so each call replaces the rows instead of
        // appending; a null newItems throws here after the clear.
        Data.List.AddRange(newItems);

        // Now tell the helper to notify us about the changes
        Data.NotifyListChangedExternally(false);
    }


}

/// <summary>
/// Cell holder; the child names below must match the object names in the cell prefab exactly.
/// </summary>
public class TicketChildItemViewsHolder : CellViewsHolder
{
    public Text Item;
    public Text Count;
    public Text ChanceType;
    public Image backgroundImage;

    // Retrieving the views from the item's root GameObject
    public override void CollectViews()
    {
        // base.CollectViews must run first because it sets up the views root that the path lookups
        // below search in.
        base.CollectViews();
        views.GetComponentAtPath("Item", out Item);
        views.GetComponentAtPath("Count", out Count);
        views.GetComponentAtPath("ChanceType", out ChanceType);
        views.GetComponentAtPath("BackgroundImage", out backgroundImage);
    }
}
