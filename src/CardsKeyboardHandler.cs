using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A board cell or a row/column input that the keyboard can focus; its object's name is its place
/// in the keyboard grid.
/// </summary>
public class CardsKeyboardHandler : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    public bool IsRowOrCol;

    public bool IsFocused { get; private set; }

    /// <summary>
    /// The number typed so far into a row or column input.
    /// </summary>
    public int TempQnty { get; set; }

    public string RowColName => gameObject.name;

    public void SetFocus(bool value)
    {
        IsFocused = value;
        var input = GetComponentInChildren<InputField>();
        if (value && input != null)
        {
            input.ActivateInputField();
        }
    }

    /// <summary>
    /// A click moves the keyboard position to this cell.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        var keyboard = FindObjectOfType<GameKeyboardController>();
        if (keyboard != null)
        {
            keyboard.MouseClickPositionChanged_External(RowColName, IsRowOrCol ? 1 : 0);
        }
    }
}
