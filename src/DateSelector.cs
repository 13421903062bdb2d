using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A date picker: its field shows the date as yyyy-MM-dd and takes a typed date; its buttons move
/// it by a day.
/// </summary>
public class DateSelector : MonoBehaviour
{
    [SerializeField]
    private InputField txtDate;

    private DateTime _selectedDate = DateTime.Now.Date;

    public DateTime SelectedDate
    {
        get { return _selectedDate; }
        set
        {
            _selectedDate = value.Date;
            if (txtDate != null)
                txtDate.SetTextWithoutNotify(_selectedDate.ToString("yyyy-MM-dd"));
        }
    }

    private void Start()
    {
        SelectedDate = _selectedDate;
    }

    /// <summary>
    /// A typed text that is not a date leaves the selection as it was.
    /// </summary>
    public void DateText_Changed(string text)
    {
        DateTime date;
        if (DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            _selectedDate = date;
    }

    public void ButtonClick_NextDay()
    {
        SelectedDate = _selectedDate.AddDays(1);
    }

    public void ButtonClick_PreviousDay()
    {
        SelectedDate = _selectedDate.AddDays(-1);
    }
}
