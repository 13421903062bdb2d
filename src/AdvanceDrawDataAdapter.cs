/*
 * Shows draw times in a grid where the user can tick entries, with a cap on how many can be ticked
 * at once. Data is created in Start, BindDataToGrid replaces its contents, each new cell routes
 * its toggle changes to OnSelectionChanged, and UpdateCellViewsHolder paints a cell from the model
 * at its index. The selection state lives in the IsSelected flag of each DrawTimeList model, so
 * SetSelection and ClearSelection rewrite those flags and then notify the helper so the visible
 * cells are redrawn.
 */
using System.Collections.Generic;
using System.Linq;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Com.TheFallenGames.OSA.DataHelpers;
using static Models.DrawTimeList_Response;
using UnityEngine;

public class AdvanceDrawDataAdapter : GridAdapter<GridParams, MyCellViewsHolder>
{
    [SerializeField] public UnityEngine.Events.UnityEvent SelectionChanged;

    public SimpleDataHelper<DrawTimeList> Data { get; private set; }

    public int MaxSelectCount = 20;

    public void BindDataToGrid(List<DrawTimeList> newItems)
    {
        // Data stays null until Start runs, so items passed in before then are dropped without any
        // error.
        if (Data == null)
            return;

        Data.List.Clear();
        Data.List.AddRange(newItems);
        Data.NotifyListChangedExternally();
    }

    protected override void Start()
    {
        Data = new SimpleDataHelper<DrawTimeList>(this, true);
        // Calling this initializes internal data and prepares the adapter to handle item count changes
        base.Start();
    }

    protected override void OnCellViewsHolderCreated(MyCellViewsHolder cellVH, CellGroupViewsHolder<MyCellViewsHolder> cellGroup)
    {
        base.OnCellViewsHolderCreated(cellVH, cellGroup);

        // Setting Toggle.isOn fires onValueChanged, so this listener also runs when UpdateViews
        // binds a recycled cell. In that case the toggle already matches its model, and the flag
        // is left as it was.
        cellVH.Selected.onValueChanged.AddListener((_) => { OnSelectionChanged(cellVH); });
    }

    protected override void UpdateCellViewsHolder(MyCellViewsHolder viewsHolder)
    {
        var model = this.Data[viewsHolder.ItemIndex];
        viewsHolder.UpdateViews(model);
    }

    private void OnSelectionChanged(MyCellViewsHolder cellVH)
    {
        var model = this.Data[cellVH.ItemIndex];

        if (cellVH.Selected.isOn)
        {
            // The cap is counted over the whole list, not only the visible cells. Example: with
            // MaxSelectCount 20 and 20 ticked, ticking a 21st unticked model turns its toggle back
            // off. That re-enters this method through the else branch, which clears a flag that is
            // already false.
            if (this.Data.List.Where(x => x.IsSelected).ToList().Count >= MaxSelectCount)
            {
                if (!model.IsSelected)
                    cellVH.Selected.isOn = false;
            }
            else
            {
                model.IsSelected = true;
            }
        }
        else
        {
            model.IsSelected = false;
        }

        // This event is raised even when a tick was refused by the cap.
        if (SelectionChanged != null)
            SelectionChanged.Invoke();
        //on selected / unselected change color
        cellVH.UpdateColor(model);
    }

    public void SetSelection(int count)
    {
        var selectedItem = Data.Where(x => x.IsSelected).ToList();
        foreach (var item in selectedItem)
            item.IsSelected = false;

        // The first size items in list order are ticked, whatever MaxSelectCount is. Example:
        // count 5 with 3 items ticks all 3, and a negative count ticks none.
        var size = Mathf.Clamp(count, 0, Data.Count);

        for (int i = 0; i < size; i++)
            Data[i].IsSelected = true;

        Data.NotifyListChangedExternally();
    }

    public void ClearSelection()
    {
        var selectedItem = Data.Where(x => x.IsSelected).ToList();
        foreach (var item in selectedItem)
            item.IsSelected = false;

        Data.NotifyListChangedExternally();
    }
}
