using System.Collections.Generic;
using UnityEngine.UI;
using Com.TheFallenGames.OSA.Core;
using Com.TheFallenGames.OSA.DataHelpers;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Models;

/// <summary>
/// Class that extends <see cref="GridAdapter{TParams, TItemViewsHolder}"/>, which itself extends <see cref="OSA{TParams, TViewsHolder}"/>. 
/// Inherited classes must implement at least <see cref="OSA{TParams, TViewsHolder}.ChangeItemCountTo(int)"/> and <see cref="OSA{TParams, TViewsHolder}.UpdateViewsHolder(TViewsHolder)"/>
/// </summary>
public class PointLogGridAdapter : GridAdapter<GridParams, PointLogViewsHolder>
{
    public SimpleDataHelper<PointLogList_Response.RetailerPointLogList> Data { get; private set; }

    /// <summary>
    /// Data is created before base.Start so it exists once the adapter initialises.
    /// </summary>
    protected override void Start()
    {
        Data = new SimpleDataHelper<PointLogList_Response.RetailerPointLogList>(this, enableGetItemRectHandling: true);
        base.Start();
    }

    #region implemented abstract members
    /// <summary>
    /// Called when a new item is requested to be displayed or when a recycled instance needs to feed its views with a new model item
    /// </summary>
    /// <param name="newOrRecycled"></param>
    protected override void UpdateCellViewsHolder(PointLogViewsHolder newOrRecycled)
    {
        // Before being displayed, an item must be linked with its corresponding data item
        PointLogList_Response.RetailerPointLogList data = Data[newOrRecycled.ItemIndex];

        // Reaching here, the newOrRecycled is guaranteed to be visible, so do its job (feed the views)
        newOrRecycled.TicketID.text = data.TicketID.ToString();
        newOrRecycled.GameName.text = data.GameName;
        newOrRecycled.PrevBal.text = data.PrevBal.ToString();
        newOrRecycled.AddPoint.text = data.AddPoint.ToString();
        newOrRecycled.MinusPoint.text = data.MinusPoint.ToString();
        newOrRecycled.NewBal.text = data.NewBal.ToString();
        newOrRecycled.DnT.text = data.DnT.ToString("hh:mm tt");
        newOrRecycled.TicketAdjType.text = data.TicketAdjType;
        // Rows that add points are green; all others, including zero, are red.
        if (data.AddPoint > 0)
        {
            newOrRecycled.BackgroundImage.color = new UnityEngine.Color32(30, 157, 68, 255);
        }
        else
        {
            newOrRecycled.BackgroundImage.color = new UnityEngine.Color32(197, 35, 39, 255);
        }
    }
    #endregion

    /// <summary>
    /// Replaces all rows; the call is dropped if it comes before Start has created Data.
    /// </summary>
    public void BindDataToGrid(List<PointLogList_Response.RetailerPointLogList> newItems)
    {
        if (Data == null)
            return;

        Data.List.Clear();
        Data.List.AddRange(newItems);
        // initIfNeeded false, so the list is not set up from this call.
        Data.NotifyListChangedExternally(initIfNeeded: false);
    }
}
