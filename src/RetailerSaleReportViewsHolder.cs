/*
 * Binds the six text views of a sale report cell by child path, for ReportGridAdapter to fill with
 * one row.
 */
using Com.TheFallenGames.OSA.CustomAdapters.GridView;

using frame8.Logic.Misc.Other.Extensions;

using UnityEngine.UI;

public class RetailerSaleReportViewsHolder : CellViewsHolder
{
	public Text	SaleDate;
	public Text	SalePoint;
    public Text ClaimPoint;
    public Text Commi;
    public Text BONUS;
    public Text NTP;

    // Retrieving the views from the root CellGroup's views. 
    public override void CollectViews()
	{
		// Each path equals its field name, so the cell prefab needs children with exactly these
		// names.
		base.CollectViews();

		views.GetComponentAtPath("SaleDate", out SaleDate);
        views.GetComponentAtPath("SalePoint", out SalePoint);
        views.GetComponentAtPath("ClaimPoint", out ClaimPoint);
        views.GetComponentAtPath("Commi", out Commi);
        views.GetComponentAtPath("BONUS", out BONUS);
        views.GetComponentAtPath("NTP", out NTP);
    }

	
}
