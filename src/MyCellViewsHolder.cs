/*
 * Holds the views of one draw-time cell. CollectViews finds the toggle, label and background by
 * child name under views. UpdateViews and UpdateColor paint those views from a DrawTimeList model,
 * using the selected colour whenever IsSelected is true.
 */
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using static Models.DrawTimeList_Response;
using UnityEngine;
using UnityEngine.UI;

public class MyCellViewsHolder : CellViewsHolder
{
    // Retrieve the views from the prefab
    public Text DrawTime;
    public Toggle Selected;
    public Image background;
    private Color colorRow = new Color(0, .5f, .3f, 1);
    private Color colorSelected = new Color(.5f, .05f, 0, 1);

    public override void CollectViews()
    {
        base.CollectViews();

        // The prefab needs children with exactly these names; if one is missing, Find returns null
        // and GetComponent throws.
        Selected = views.Find("Selected").GetComponent<Toggle>();
        DrawTime = views.Find("DrawTime").GetComponent<Text>();
        background = views.Find("background").GetComponent<Image>();
    }

    public void UpdateViews(DrawTimeList model)
    {
        // This gives 12-hour time with an AM/PM designator, for example 14:05 becomes "02:05 PM".
        DrawTime.text = model.DrawTime.ToString("hh:mm tt");
        Selected.isOn = model.IsSelected;
        background.color = model.IsSelected ? colorSelected : colorRow;
    }

    public void UpdateColor(DrawTimeList model)
    {
        background.color = model.IsSelected ? colorSelected : colorRow;
    }
}
