/*
 * Fills a recycling grid of recent draw results whose layout depends on the selected game type.
 * BindDataToGrid swaps in a new result list and notifies the base adapter, which calls
 * UpdateCellViewsHolder with each visible row's index. That method reads
 * Static_RuntimeVariable.SelectedGameType on every call: G100D fills all hundred R_ texts, G220
 * writes one combined string into R_00, and any other type writes only the result. The draw time
 * is blank for RouletteSpin and a 12-hour clock time otherwise.
 */
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.Core;
using Com.TheFallenGames.OSA.DataHelpers;
using System;
using System.Collections.Generic;
using Static;

/// <summary>
/// Cells are ResultHistViewsHolder instances, so the cell prefab's child names must match the paths
/// that holder looks up.
/// </summary>
public class ResultHistGridAdapter : GridAdapter<GridParams, ResultHistViewsHolder>
{
    /// <summary>
    /// Owns the list behind the grid; entry i of Data.List is the row shown by the cell whose
    /// ItemIndex is i.
    /// </summary>
    public SimpleDataHelper<Models.GetRecentResult_Response.RecentResultList> Data { get; private set; }


    // Override the Start method to setup the adapter
    protected override void Start()
    {
        // Initialize data helper
        Data = new SimpleDataHelper<Models.GetRecentResult_Response.RecentResultList>(this);


        // Data must exist before base.Start, because BindDataToGrid and the cell updates read it.
        base.Start();
    }

    /// <summary>
    /// Runs for new and recycled cells alike, so any text a branch does not set keeps whatever an
    /// earlier row put there.
    /// </summary>
    protected override void UpdateCellViewsHolder(ResultHistViewsHolder newOrRecycled)
    {
        Models.GetRecentResult_Response.RecentResultList item = Data[newOrRecycled.ItemIndex];

        //Draw Time
        if(Static_RuntimeVariable.SelectedGameType == GameType.RouletteSpin)
        {
            newOrRecycled.DrawTime.text = string.Empty;
        }
        else
        {
            // "hh:mm tt" gives a 12-hour time with an AM/PM marker, so in an English culture a
            // 14:05 draw shows as 02:05 PM.
            newOrRecycled.DrawTime.text = Convert.ToDateTime(item.DrawTime).ToString("hh:mm tt");
        }

        // In G100D each text R_00 to R_99 takes the item field of the same name.
        if (Static_RuntimeVariable.SelectedGameType == GameType.G100D)
        {
            newOrRecycled.R_00.text = item.R_00.ToString();
            newOrRecycled.R_01.text = item.R_01.ToString();
            newOrRecycled.R_02.text = item.R_02.ToString();
            newOrRecycled.R_03.text = item.R_03.ToString();
            newOrRecycled.R_04.text = item.R_04.ToString();
            newOrRecycled.R_05.text = item.R_05.ToString();
            newOrRecycled.R_06.text = item.R_06.ToString();
            newOrRecycled.R_07.text = item.R_07.ToString();
            newOrRecycled.R_08.text = item.R_08.ToString();
            newOrRecycled.R_09.text = item.R_09.ToString();
            newOrRecycled.R_10.text = item.R_10.ToString();
            newOrRecycled.R_11.text = item.R_11.ToString();
            newOrRecycled.R_12.text = item.R_12.ToString();
            newOrRecycled.R_13.text = item.R_13.ToString();
            newOrRecycled.R_14.text = item.R_14.ToString();
            newOrRecycled.R_15.text = item.R_15.ToString();
            newOrRecycled.R_16.text = item.R_16.ToString();
            newOrRecycled.R_17.text = item.R_17.ToString();
            newOrRecycled.R_18.text = item.R_18.ToString();
            newOrRecycled.R_19.text = item.R_19.ToString();
            newOrRecycled.R_20.text = item.R_20.ToString();
            newOrRecycled.R_21.text = item.R_21.ToString();
            newOrRecycled.R_22.text = item.R_22.ToString();
            newOrRecycled.R_23.text = item.R_23.ToString();
            newOrRecycled.R_24.text = item.R_24.ToString();
            newOrRecycled.R_25.text = item.R_25.ToString();
            newOrRecycled.R_26.text = item.R_26.ToString();
            newOrRecycled.R_27.text = item.R_27.ToString();
            newOrRecycled.R_28.text = item.R_28.ToString();
            newOrRecycled.R_29.text = item.R_29.ToString();
            newOrRecycled.R_30.text = item.R_30.ToString();
            newOrRecycled.R_31.text = item.R_31.ToString();
            newOrRecycled.R_32.text = item.R_32.ToString();
            newOrRecycled.R_33.text = item.R_33.ToString();
            newOrRecycled.R_34.text = item.R_34.ToString();
            newOrRecycled.R_35.text = item.R_35.ToString();
            newOrRecycled.R_36.text = item.R_36.ToString();
            newOrRecycled.R_37.text = item.R_37.ToString();
            newOrRecycled.R_38.text = item.R_38.ToString();
            newOrRecycled.R_39.text = item.R_39.ToString();
            newOrRecycled.R_40.text = item.R_40.ToString();
            newOrRecycled.R_41.text = item.R_41.ToString();
            newOrRecycled.R_42.text = item.R_42.ToString();
            newOrRecycled.R_43.text = item.R_43.ToString();
            newOrRecycled.R_44.text = item.R_44.ToString();
            newOrRecycled.R_45.text = item.R_45.ToString();
            newOrRecycled.R_46.text = item.R_46.ToString();
            newOrRecycled.R_47.text = item.R_47.ToString();
            newOrRecycled.R_48.text = item.R_48.ToString();
            newOrRecycled.R_49.text = item.R_49.ToString();
            newOrRecycled.R_50.text = item.R_50.ToString();
            newOrRecycled.R_51.text = item.R_51.ToString();
            newOrRecycled.R_52.text = item.R_52.ToString();
            newOrRecycled.R_53.text = item.R_53.ToString();
            newOrRecycled.R_54.text = item.R_54.ToString();
            newOrRecycled.R_55.text = item.R_55.ToString();
            newOrRecycled.R_56.text = item.R_56.ToString();
            newOrRecycled.R_57.text = item.R_57.ToString();
            newOrRecycled.R_58.text = item.R_58.ToString();
            newOrRecycled.R_59.text = item.R_59.ToString();
            newOrRecycled.R_60.text = item.R_60.ToString();
            newOrRecycled.R_61.text = item.R_61.ToString();
            newOrRecycled.R_62.text = item.R_62.ToString();
            newOrRecycled.R_63.text = item.R_63.ToString();
            newOrRecycled.R_64.text = item.R_64.ToString();
            newOrRecycled.R_65.text = item.R_65.ToString();
            newOrRecycled.R_66.text = item.R_66.ToString();
            newOrRecycled.R_67.text = item.R_67.ToString();
            newOrRecycled.R_68.text = item.R_68.ToString();
            newOrRecycled.R_69.text = item.R_69.ToString();
            newOrRecycled.R_70.text = item.R_70.ToString();
            newOrRecycled.R_71.text = item.R_71.ToString();
            newOrRecycled.R_72.text = item.R_72.ToString();
            newOrRecycled.R_73.text = item.R_73.ToString();
            newOrRecycled.R_74.text = item.R_74.ToString();
            newOrRecycled.R_75.text = item.R_75.ToString();
            newOrRecycled.R_76.text = item.R_76.ToString();
            newOrRecycled.R_77.text = item.R_77.ToString();
            newOrRecycled.R_78.text = item.R_78.ToString();
            newOrRecycled.R_79.text = item.R_79.ToString();
            newOrRecycled.R_80.text = item.R_80.ToString();
            newOrRecycled.R_81.text = item.R_81.ToString();
            newOrRecycled.R_82.text = item.R_82.ToString();
            newOrRecycled.R_83.text = item.R_83.ToString();
            newOrRecycled.R_84.text = item.R_84.ToString();
            newOrRecycled.R_85.text = item.R_85.ToString();
            newOrRecycled.R_86.text = item.R_86.ToString();
            newOrRecycled.R_87.text = item.R_87.ToString();
            newOrRecycled.R_88.text = item.R_88.ToString();
            newOrRecycled.R_89.text = item.R_89.ToString();
            newOrRecycled.R_90.text = item.R_90.ToString();
            newOrRecycled.R_91.text = item.R_91.ToString();
            newOrRecycled.R_92.text = item.R_92.ToString();
            newOrRecycled.R_93.text = item.R_93.ToString();
            newOrRecycled.R_94.text = item.R_94.ToString();
            newOrRecycled.R_95.text = item.R_95.ToString();
            newOrRecycled.R_96.text = item.R_96.ToString();
            newOrRecycled.R_97.text = item.R_97.ToString();
            newOrRecycled.R_98.text = item.R_98.ToString();
            // R_99 is the last of the hundred; a new slot would need a matching item field, holder
            // field, prefab child and line here.
            newOrRecycled.R_99.text = item.R_99.ToString();
        }
        else if(Static_RuntimeVariable.SelectedGameType == GameType.G220)
        {
            // G220 writes Result, a "|" separator and GetFigureFromPatti(Result, true) into R_00
            // alone; R_01 to R_99 are not touched.
            newOrRecycled.R_00.text = item.Result + "|" + Static_Function.GetFigureFromPatti(item.Result, true);
            return;
        }
        else
        {
            // Any other game type, RouletteSpin included, shows only Result in R_00.
            newOrRecycled.R_00.text = item.Result.ToString();
            return;
        }
    }

    /// <summary>
    /// Replaces the list wholesale (clear, add newItems in order, then NotifyListChangedExternally
    /// so the adapter recounts and redraws); calls before Start are ignored because Data is still
    /// null.
    /// </summary>
    public void BindDataToGrid(List<Models.GetRecentResult_Response.RecentResultList> newItems)
    {
	    if (Data == null)
		    return;

	    // Clear followed by AddRange keeps the same list instance the helper was built around.
	    Data.List.Clear();
	    Data.List.AddRange(newItems);
        Data.NotifyListChangedExternally();
    }
}
