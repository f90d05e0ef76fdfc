/*
 * Forwards a click on a day cell to the controller, passing the text of the cell's child label as
 * the day.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalendarDateItem : MonoBehaviour
{
    public CalendarController _calendarInstance;

    public void OnDateItemClick()
    {
        _calendarInstance.OnDateItemClick(gameObject.GetComponentInChildren<Text>().text);
    }
}
