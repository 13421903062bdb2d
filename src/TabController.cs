using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Tab pages of which one is shown; the tab buttons call ButtonMouseClick with their index.
/// </summary>
public class TabController : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> TabPages;

    /// <summary>
    /// Raised after a tab was selected.
    /// </summary>
    [SerializeField]
    public UnityEvent TabChanged;

    public int selectedIndex { get; private set; }

    public int TabPageCount => TabPages.Count;

    private void Start()
    {
        ButtonMouseClick(0);
    }

    public void ButtonMouseClick(int index)
    {
        selectedIndex = index;
        for (int i = 0; i < TabPages.Count; i++)
        {
            TabPages[i].SetActive(i == index);
        }
        TabChanged.Invoke();
    }
}
