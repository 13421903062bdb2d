using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A button that stays checked or unchecked; each click flips it.
/// </summary>
public class CheckButton : MonoBehaviour, IPointerClickHandler
{
    public bool IsChecked { get; set; }

    public void OnPointerClick(PointerEventData eventData)
    {
        IsChecked = !IsChecked;
    }
}
