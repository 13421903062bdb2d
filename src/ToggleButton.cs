using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An on/off switch. It flips on pointer down, so components that read it on pointer up see the
/// new state; a switch that is not interactable does not flip.
/// </summary>
public class ToggleButton : MonoBehaviour, IPointerDownHandler
{
    public bool IsOn { get; set; }

    public bool Interactable { get; set; } = true;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Interactable)
        {
            IsOn = !IsOn;
        }
    }
}
