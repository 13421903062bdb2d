using Assets.scripts.Games;
using Static;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A column (C) or row (R) series of the 100-number game. Its button makes the series active, so
/// the board shows series CR; its toggle adds the series to the ones played together.
/// </summary>
public class SeriesSelector : MonoBehaviour
{
    public enum SeriesToggleType
    {
        Row,
        Column
    }

    [SerializeField]
    public SeriesToggleType toggleType;
    [SerializeField]
    public int SeriesIndex;
    [SerializeField]
    private Toggle toggleSelect;

    private GameController100D controller;

    private void Awake()
    {
        controller = FindObjectOfType<GameController100D>();
    }

    /// <summary>
    /// Makes this series active; a click by the user is ignored while input is locked.
    /// </summary>
    public void ButtonClicked(bool isUserClick)
    {
        if (isUserClick && Static_RuntimeVariable.LockUserInput)
            return;

        if (toggleType == SeriesToggleType.Row)
            Static_RuntimeVariable.G100D.ActiveSeriesR = SeriesIndex;
        else
            Static_RuntimeVariable.G100D.ActiveSeriesC = SeriesIndex;

        controller.TogglePageChanged();
    }

    /// <summary>
    /// Adds or removes this series from the selection, keeping the selection as it was before.
    /// </summary>
    public void Toggle_Changed(bool isOn)
    {
        var series = Static_RuntimeVariable.G100D;
        series.LastSelectedSeriesCnR = series.SelectedSeriesCnR;
        var list = toggleType == SeriesToggleType.Row ? series.SelectedSeriesR : series.SelectedSeriesC;
        if (isOn && !list.Contains(SeriesIndex))
            list.Add(SeriesIndex);
        if (!isOn)
            list.Remove(SeriesIndex);

        controller.ToggleCountChanged();
    }

    public void ClearToggle()
    {
        if (toggleSelect != null)
            toggleSelect.SetIsOnWithoutNotify(false);
    }
}
