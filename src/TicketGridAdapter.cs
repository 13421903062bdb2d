using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using frame8.Logic.Misc.Other.Extensions;
using Models;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Grid adapter for today's tickets, one cell per RetailerTicketList row; each row's buttons act on
/// that row's ticket.
/// </summary>
public class TicketGridAdapter : GridAdapter<GridParams, TicketViewsHolder>
{
    [SerializeField]
    private TicketDetails ticketPage;

    public SimpleDataHelper<RetailerTicketList_Response.RetailerTicketList> Data { get; private set; }

    protected override void Start()
    {
        // Data must exist before base.Start, which prepares the adapter for the item count.
        Data = new SimpleDataHelper<RetailerTicketList_Response.RetailerTicketList>(this);
        base.Start();
    }

    protected override void OnCellViewsHolderCreated(TicketViewsHolder cellVH, CellGroupViewsHolder<TicketViewsHolder> cellGroup)
    {
        base.OnCellViewsHolderCreated(cellVH, cellGroup);

        // The buttons read ItemIndex when clicked, so they follow the holder to its current row.
        cellVH.PrintButton.onClick.AddListener(() => ticketPage.ButtonClick_PrintTicket(Data[cellVH.ItemIndex].TicketID));
        cellVH.DetailsButton.onClick.AddListener(() => ticketPage.ButtonClick_DetailsTicket(Data[cellVH.ItemIndex].TicketID));
        cellVH.ClaimButton.onClick.AddListener(() => ticketPage.ButtonClick_ClaimTicket(Data[cellVH.ItemIndex].TicketID));
        cellVH.CancelButton.onClick.AddListener(() => ticketPage.ButtonClick_CancelTicket(Data[cellVH.ItemIndex].TicketID));
    }

    protected override void UpdateCellViewsHolder(TicketViewsHolder newOrRecycled)
    {
        var model = Data[newOrRecycled.ItemIndex];

        newOrRecycled.TicketID.text = model.TicketID.ToString();
        newOrRecycled.GameName.text = model.GameName;
        newOrRecycled.GameID.text = model.GameID.ToString();
        newOrRecycled.DrawTime.text = model.DrawTime.ToString("hh:mm tt");
        newOrRecycled.TicketTime.text = model.TicketTime.ToString("hh:mm:ss tt");
        newOrRecycled.SalePoint.text = model.SalePoint.ToString();
        newOrRecycled.WinPoint.text = model.WinPoint.ToString();
        newOrRecycled.ClaimPoint.text = model.ClaimPoint.ToString();
        newOrRecycled.Result.text = model.Result;
    }

    public void BindDataToGrid(List<RetailerTicketList_Response.RetailerTicketList> newItems)
    {
        // A call before Start has created Data is dropped.
        if (Data == null)
            return;

        Data.List.Clear();
        Data.List.AddRange(newItems);
        Data.NotifyListChangedExternally();
    }
}

/// <summary>
/// Cell holder for a ticket row; the child names must match the object names in the cell prefab.
/// </summary>
public class TicketViewsHolder : CellViewsHolder
{
    public Text TicketID, GameName, GameID, DrawTime, TicketTime, SalePoint, WinPoint, ClaimPoint, Result;
    public Button PrintButton, DetailsButton, ClaimButton, CancelButton;

    public override void CollectViews()
    {
        base.CollectViews();
        views.GetComponentAtPath("TicketID", out TicketID);
        views.GetComponentAtPath("GameName", out GameName);
        views.GetComponentAtPath("GameID", out GameID);
        views.GetComponentAtPath("DrawTime", out DrawTime);
        views.GetComponentAtPath("TicketTime", out TicketTime);
        views.GetComponentAtPath("SalePoint", out SalePoint);
        views.GetComponentAtPath("WinPoint", out WinPoint);
        views.GetComponentAtPath("ClaimPoint", out ClaimPoint);
        views.GetComponentAtPath("Result", out Result);
        views.GetComponentAtPath("PrintButton", out PrintButton);
        views.GetComponentAtPath("DetailsButton", out DetailsButton);
        views.GetComponentAtPath("ClaimButton", out ClaimButton);
        views.GetComponentAtPath("CancelButton", out CancelButton);
    }
}
