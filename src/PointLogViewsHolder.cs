/*
 * Holds the UI references for one point log grid cell, which PointLogGridAdapter fills for each
 * item.
 */
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using frame8.Logic.Misc.Other.Extensions;
using UnityEngine;
using UnityEngine.UI;

public class PointLogViewsHolder : CellViewsHolder
{
    public Text TicketID;
    public Text GameName;
    public Text PrevBal;
    public Text AddPoint;
    public Text MinusPoint;
    public Text NewBal;
    public Text DnT;
    public Text TicketAdjType;
    public Image BackgroundImage;

    // Retrieving the views from the item's root GameObject
    public override void CollectViews()
    {
        // The base call runs first so that views refers to the item's root before the lookups
        // below.
        base.CollectViews();

        // Each lookup uses the child's path under the root, so these strings must match the cell
        // prefab's child names.
        views.GetComponentAtPath("TicketID", out TicketID);
        views.GetComponentAtPath("GameName", out GameName);
        views.GetComponentAtPath("PrevBal", out PrevBal);
        views.GetComponentAtPath("AddPoint", out AddPoint);
        views.GetComponentAtPath("MinusPoint", out MinusPoint);
        views.GetComponentAtPath("NewBal", out NewBal);
        views.GetComponentAtPath("DnT", out DnT);
        views.GetComponentAtPath("TicketAdjType", out TicketAdjType);
        views.GetComponentAtPath("BackgroundImage", out BackgroundImage);
    }
}
