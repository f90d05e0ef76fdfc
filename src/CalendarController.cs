/*
 * Builds and runs a month-view date picker. Start clones one template cell into a 42-cell grid,
 * and CreateCalendar fills that grid for the month held in _dateTime; the year and month buttons
 * move _dateTime and refill the grid. ShowCalendar opens the panel and remembers which Text gets
 * the chosen date. A cell click takes the day from the cell's label and the year and month back
 * from the header texts, then stores the result in date and dateM.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class CalendarController : MonoBehaviour
{

    public GameObject _calendarPanel;
    public Text _yearNumText;
    public Text _monthNumText;
    public Text _currentDate;
    public GameObject _item;

    /// <summary>
    /// Six rows of seven columns is enough for a 31-day month whose first day falls in the last
    /// column, since 6 + 31 = 37 cells.
    /// </summary>
    private const int _totalDateNum = 42;
    private DateTime _dateTime;
    public static CalendarController _calendarInstance;

    private Text _target;

    public List<GameObject> _dateItems = new List<GameObject>();

    /// <summary>
    /// Holds midnight of the chosen day as whole milliseconds since 1 January 1970, built from
    /// local dates. For 2 January 1970 it holds 86400000.
    /// </summary>
    public string date;
    public string dateM;

    void Start()
    {
        _calendarInstance = this;

        Vector3 pos = _item.transform.localPosition;

        _dateItems.Clear();
        _dateItems.Add(_item);

        DateTime dtDateTime = new DateTime(1970, 1, 1);
        DateTime dayConvert = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        TimeSpan span = dayConvert - dtDateTime;
        date = span.TotalMilliseconds.ToString("####");
        dateM = DateTime.Now.Day + "/" + DateTime.Now.Month + "/" + DateTime.Now.Year;

        _item.GetComponent<CalendarDateItem>()._calendarInstance = this;

        // The template is cell 0, so the clones fill cells 1 to 41. Cell i sits in column i % 7,
        // 31 units to the right per column, and in row i / 7, 25 units down per row, so i = 8
        // lands one column right of and one row below the template.
        for (int i = 1; i < _totalDateNum; i++)
        {
            GameObject go = Instantiate(_item) as GameObject;

            go.name = "Item" + (i + 1);
            go.transform.SetParent(_item.transform.parent);
            go.transform.localScale = Vector3.one;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localPosition = new Vector3(pos.x + (i % 7) * 31, pos.y - (i / 7) * 25, pos.z);

            go.GetComponent<CalendarDateItem>()._calendarInstance = this;

            _dateItems.Add(go);
        }

        _dateTime = DateTime.Now;
        _currentDate.text = _dateTime.Day + "/" + _dateTime.Month + "/" + _dateTime.Year;

        CreateCalendar();
        _calendarPanel.SetActive(false);
    }

    /// <summary>
    /// Unity calls this each time the component is enabled. It refreshes only date and leaves dateM
    /// as it was last set.
    /// </summary>
    void OnEnable()
    {
        DateTime dtDateTime = new DateTime(1970, 1, 1);
        DateTime dayConvert = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
        TimeSpan span = dayConvert - dtDateTime;
        date = span.TotalMilliseconds.ToString("####");
    }

    private void CreateCalendar()
    {
        DateTime firstDay = _dateTime.AddDays(-(_dateTime.Day - 1));
        int index = GetDays(firstDay.DayOfWeek);

        int date = 0;

        for (int i = 0; i < _totalDateNum; i++)
        {
            Text label = _dateItems[i].GetComponentInChildren<Text>(true);

            // Every cell is hidden first. The cells from index on then show 1, 2 and so on until
            // adding days leaves the month, so a 30-day month that starts on Wednesday (index 3)
            // fills cells 3 to 32.
            _dateItems[i].SetActive(false);

            if (i >= index)
            {
                if (firstDay.AddDays(date).Month == firstDay.Month)
                {
                    _dateItems[i].SetActive(true);
                    label.text = (date + 1).ToString();
                    date++;
                }
            }
        }

    // OnDateItemClick parses these header texts back into numbers, so they must stay plain
    // integers.
    _yearNumText.text = _dateTime.Year.ToString();
        _monthNumText.text = _dateTime.Month.ToString();
    }

    int GetDays(DayOfWeek day)
    {
        switch (day)
        {
            case DayOfWeek.Monday: return 1;
            case DayOfWeek.Tuesday: return 2;
            case DayOfWeek.Wednesday: return 3;
            case DayOfWeek.Thursday: return 4;
            case DayOfWeek.Friday: return 5;
            case DayOfWeek.Saturday: return 6;
            case DayOfWeek.Sunday: return 0;
        }

        return 0;
    }

    public void YearPrev()
    {
        _dateTime = _dateTime.AddYears(-1);
        CreateCalendar();
    }

    public void YearNext()
    {
        _dateTime = _dateTime.AddYears(1);
        CreateCalendar();
    }

    public void MonthPrev()
    {
        // AddMonths clamps the day, so 31 January moves to the last day of February. Only the year
        // and month matter when the grid is filled.
        _dateTime = _dateTime.AddMonths(-1);
        CreateCalendar();
    }

    public void MonthNext()
    {
        _dateTime = _dateTime.AddMonths(1);
        CreateCalendar();
    }

    /// <summary>
    /// Toggles the panel. The target is stored only when the panel opens, and OnDateItemClick
    /// writes into the last stored target.
    /// </summary>
    public void ShowCalendar(Text target)
    {
        if (_calendarPanel.activeSelf)
        {
            Debug.Log("not active");
            _calendarPanel.SetActive(false);
        }
        else
        {
            Debug.Log("active");
            _calendarPanel.SetActive(true);
            _target = target;
        }
    }

    int parseStrin(string data)
    {
        int id = 0;
        int.TryParse(data, out id);
        return id;
    }

	public void Reset() {
		var current = DateTime.Now;

		_currentDate.text = current.Day + "/" + current.Month + "/" + current.Year;

		DateTime dtDateTime = new DateTime(1970, 1, 1);

		var span = current.Date - dtDateTime;

		date = span.TotalMilliseconds.ToString("####");
		dateM = current.Day + "/" + current.Month + "/" + current.Year;
	}

    public void OnDateItemClick(string day)
    {
        DateTime dtDateTime = new DateTime(1970, 1, 1);
        // The day comes from the clicked label, and CreateCalendar fills labels only with days
        // that lie inside the shown month.
        DateTime dayConvert = new DateTime(parseStrin(_yearNumText.text), parseStrin(_monthNumText.text), parseStrin(day));
        TimeSpan span = dayConvert - dtDateTime;
        Debug.Log( span.TotalMilliseconds.ToString("####"));
        date = span.TotalMilliseconds.ToString("####");
        dateM = day + "/" + _monthNumText.text + "/" + _yearNumText.text;
        _target.text = day + "/" + _monthNumText.text + "/" + _yearNumText.text;
        _calendarPanel.SetActive(false);
    }
}
