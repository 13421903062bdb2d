/*
 * Shows retailer sale report rows in a recycling grid. BindDataToGrid replaces the whole list and
 * notifies the base adapter, which calls UpdateCellViewsHolder for each visible cell to fill its
 * six texts from the matching row.
 */
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.Core;
using Com.TheFallenGames.OSA.DataHelpers;

using System.Collections.Generic;

public class ReportGridAdapter : GridAdapter<GridParams, RetailerSaleReportViewsHolder>
{
    public SimpleDataHelper<Models.RetailerSaleReport_Response.RetailerSaleReport> Data { get; private set; }


    // Override the Start method to setup the adapter
    protected override void Start()
    {
        // Initialize data helper
        Data = new SimpleDataHelper<Models.RetailerSaleReport_Response.RetailerSaleReport>(this);


        // Data is created before base.Start, so it exists before the base adapter starts.
        base.Start();
    }

    protected override void UpdateCellViewsHolder(RetailerSaleReportViewsHolder newOrRecycled)
    {
        Models.RetailerSaleReport_Response.RetailerSaleReport item = Data[newOrRecycled.ItemIndex];

        // The date is shown as two-digit day, two-digit month and four-digit year joined by
        // dashes.
        newOrRecycled.SaleDate.text = item.Date.ToString("dd-MM-yyyy");
        newOrRecycled.SalePoint.text = item.SalePoint.ToString();
        newOrRecycled.ClaimPoint.text = item.ClaimPoint.ToString();
        newOrRecycled.Commi.text = item.Commi.ToString();
        newOrRecycled.BONUS.text = item.BONUS.ToString();
        newOrRecycled.NTP.text = item.NTP.ToString();
    }

    public void BindDataToGrid(List<Models.RetailerSaleReport_Response.RetailerSaleReport> newItems)
    {
	    // Before Start has run, Data is null and the new items are dropped, not kept for later.
	    if (Data == null)
		    return;

	    Data.List.Clear();
	    Data.List.AddRange(newItems);
	    Data.NotifyListChangedExternally();
    }
}
