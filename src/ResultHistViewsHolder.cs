/*
 * Holds the text views of one result-history cell: a draw time and a hundred result slots, R_00 to
 * R_99. The grid base calls CollectViews when it builds a cell, and each field is looked up by a
 * child path equal to its own name. ResultHistGridAdapter then writes into these fields each time
 * the cell shows a row. One holder type serves every game type, so the cell prefab is expected to
 * have a child at every path looked up here, even for games that use only R_00.
 */
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using frame8.Logic.Misc.Other.Extensions;
using UnityEngine.UI;

/// <summary>
/// Holders are recycled across rows, so their texts keep whatever the last row wrote until the
/// adapter overwrites them.
/// </summary>
public class ResultHistViewsHolder : CellViewsHolder
{
	/// <summary>
	/// Blank for RouletteSpin and a formatted time for other games, as set by
	/// ResultHistGridAdapter.
	/// </summary>
	public Text DrawTime;

	/// <summary>
	/// Named by two-digit suffix; G100D fills all hundred, while other game types write only R_00.
	/// </summary>
	public Text	R_00, R_01, R_02, R_03, R_04, R_05, R_06, R_07, R_08, 
                R_09, R_10, R_11, R_12, R_13, R_14, R_15, R_16, R_17, 
                R_18, R_19, R_20, R_21, R_22, R_23, R_24, R_25, R_26, 
                R_27, R_28, R_29, R_30, R_31, R_32, R_33, R_34, R_35, 
                R_36, R_37, R_38, R_39, R_40, R_41, R_42, R_43, R_44, 
                R_45, R_46, R_47, R_48, R_49, R_50, R_51, R_52, R_53, 
                R_54, R_55, R_56, R_57, R_58, R_59, R_60, R_61, R_62, 
                R_63, R_64, R_65, R_66, R_67, R_68, R_69, R_70, R_71, 
                R_72, R_73, R_74, R_75, R_76, R_77, R_78, R_79, R_80, 
                R_81, R_82, R_83, R_84, R_85, R_86, R_87, R_88, R_89, 
                R_90, R_91, R_92, R_93, R_94, R_95, R_96, R_97, R_98, 
                R_99;


	// Retrieving the views from the root CellGroup's views. 
	public override void CollectViews()
	{
		// base.CollectViews is called first; every lookup below goes through the views object it
		// prepares.
		base.CollectViews();

		// Paths are relative to views, so a child renamed in the prefab no longer matches its
		// lookup.
		views.GetComponentAtPath("DrawTime", out DrawTime);

		// Looks up R_00 through R_99 in order, each path identical to the field name; this line,
		// the field list and the adapter's G100D branch must stay in step.
		views.GetComponentAtPath("R_00", out R_00); views.GetComponentAtPath("R_01", out R_01); views.GetComponentAtPath("R_02", out R_02); views.GetComponentAtPath("R_03", out R_03); views.GetComponentAtPath("R_04", out R_04); views.GetComponentAtPath("R_05", out R_05); views.GetComponentAtPath("R_06", out R_06); views.GetComponentAtPath("R_07", out R_07); views.GetComponentAtPath("R_08", out R_08); views.GetComponentAtPath("R_09", out R_09); views.GetComponentAtPath("R_10", out R_10); views.GetComponentAtPath("R_11", out R_11); views.GetComponentAtPath("R_12", out R_12); views.GetComponentAtPath("R_13", out R_13); views.GetComponentAtPath("R_14", out R_14); views.GetComponentAtPath("R_15", out R_15); views.GetComponentAtPath("R_16", out R_16); views.GetComponentAtPath("R_17", out R_17); views.GetComponentAtPath("R_18", out R_18); views.GetComponentAtPath("R_19", out R_19); views.GetComponentAtPath("R_20", out R_20); views.GetComponentAtPath("R_21", out R_21); views.GetComponentAtPath("R_22", out R_22); views.GetComponentAtPath("R_23", out R_23); views.GetComponentAtPath("R_24", out R_24); views.GetComponentAtPath("R_25", out R_25); views.GetComponentAtPath("R_26", out R_26); views.GetComponentAtPath("R_27", out R_27); views.GetComponentAtPath("R_28", out R_28); views.GetComponentAtPath("R_29", out R_29); views.GetComponentAtPath("R_30", out R_30); views.GetComponentAtPath("R_31", out R_31); views.GetComponentAtPath("R_32", out R_32); views.GetComponentAtPath("R_33", out R_33); views.GetComponentAtPath("R_34", out R_34); views.GetComponentAtPath("R_35", out R_35); views.GetComponentAtPath("R_36", out R_36); views.GetComponentAtPath("R_37", out R_37); views.GetComponentAtPath("R_38", out R_38); views.GetComponentAtPath("R_39", out R_39); views.GetComponentAtPath("R_40", out R_40); views.GetComponentAtPath("R_41", out R_41); views.GetComponentAtPath("R_42", out R_42); views.GetComponentAtPath("R_43", out R_43); views.GetComponentAtPath("R_44", out R_44); views.GetComponentAtPath("R_45", out R_45); views.GetComponentAtPath("R_46", out R_46); views.GetComponentAtPath("R_47", out R_47); views.GetComponentAtPath("R_48", out R_48); views.GetComponentAtPath("R_49", out R_49); views.GetComponentAtPath("R_50", out R_50); views.GetComponentAtPath("R_51", out R_51); views.GetComponentAtPath("R_52", out R_52); views.GetComponentAtPath("R_53", out R_53); views.GetComponentAtPath("R_54", out R_54); views.GetComponentAtPath("R_55", out R_55); views.GetComponentAtPath("R_56", out R_56); views.GetComponentAtPath("R_57", out R_57); views.GetComponentAtPath("R_58", out R_58); views.GetComponentAtPath("R_59", out R_59); views.GetComponentAtPath("R_60", out R_60); views.GetComponentAtPath("R_61", out R_61); views.GetComponentAtPath("R_62", out R_62); views.GetComponentAtPath("R_63", out R_63); views.GetComponentAtPath("R_64", out R_64); views.GetComponentAtPath("R_65", out R_65); views.GetComponentAtPath("R_66", out R_66); views.GetComponentAtPath("R_67", out R_67); views.GetComponentAtPath("R_68", out R_68); views.GetComponentAtPath("R_69", out R_69); views.GetComponentAtPath("R_70", out R_70); views.GetComponentAtPath("R_71", out R_71); views.GetComponentAtPath("R_72", out R_72); views.GetComponentAtPath("R_73", out R_73); views.GetComponentAtPath("R_74", out R_74); views.GetComponentAtPath("R_75", out R_75); views.GetComponentAtPath("R_76", out R_76); views.GetComponentAtPath("R_77", out R_77); views.GetComponentAtPath("R_78", out R_78); views.GetComponentAtPath("R_79", out R_79); views.GetComponentAtPath("R_80", out R_80); views.GetComponentAtPath("R_81", out R_81); views.GetComponentAtPath("R_82", out R_82); views.GetComponentAtPath("R_83", out R_83); views.GetComponentAtPath("R_84", out R_84); views.GetComponentAtPath("R_85", out R_85); views.GetComponentAtPath("R_86", out R_86); views.GetComponentAtPath("R_87", out R_87); views.GetComponentAtPath("R_88", out R_88); views.GetComponentAtPath("R_89", out R_89); views.GetComponentAtPath("R_90", out R_90); views.GetComponentAtPath("R_91", out R_91); views.GetComponentAtPath("R_92", out R_92); views.GetComponentAtPath("R_93", out R_93); views.GetComponentAtPath("R_94", out R_94); views.GetComponentAtPath("R_95", out R_95); views.GetComponentAtPath("R_96", out R_96); views.GetComponentAtPath("R_97", out R_97); views.GetComponentAtPath("R_98", out R_98); views.GetComponentAtPath("R_99", out R_99);
    }

	
}
