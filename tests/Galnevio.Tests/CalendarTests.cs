/*
 * Builds a calendar by hand and checks that picking a day sets the controller's date and the
 * target label. The root carries a CalendarController with a panel, Text children for year, month
 * and current date, and one item under the panel holding a CalendarDateItem and a Text label. One
 * engine frame then runs, after which the panel must be hidden. The test opens the calendar for a
 * target Text, steps back a month and clicks the item showing 15.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Galnevio.Tests
{
    [Collection("engine")]
    public class CalendarTests
    {
        /// <summary>
        /// Creates a named GameObject, parents it under parent with SetParent's default
        /// worldPositionStays, adds a T and returns it.
        /// </summary>
        static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        [Fact]
        public void ClickingADaySetsTheDateAndTheTargetLabel()
        {
            // The engine's state is static and shared by all tests in the collection, so the test
            // starts from a reset engine.
            Engine.Reset();
            var root = new GameObject("Calendar");
            var calendar = root.AddComponent<CalendarController>();
            calendar._calendarPanel = new GameObject("Panel");
            calendar._calendarPanel.transform.SetParent(root.transform);
            calendar._yearNumText = Child<Text>(root, "Year");
            calendar._monthNumText = Child<Text>(root, "Month");
            calendar._currentDate = Child<Text>(root, "Current");
            var item = new GameObject("Item1");
            item.transform.SetParent(calendar._calendarPanel.transform);
            item.AddComponent<CalendarDateItem>();
            Child<Text>(item, "Label");
            calendar._item = item;
            var target = Child<Text>(root, "From");
            Engine.RunFrame(0.02f);

            // The single Item1 under the panel is all the test provides, yet after one frame
            // _dateItems must hold 42 entries.
            Assert.Equal(42, calendar._dateItems.Count);
            Assert.False(calendar._calendarPanel.activeSelf);
            calendar.ShowCalendar(target);
            calendar.MonthPrev();
            var month = DateTime.Now.AddMonths(-1);
            // Only active items are searched, so an inactive item whose label also reads 15 can't
            // be chosen.
            var day = calendar._dateItems.Find(d => d.activeSelf && d.GetComponentInChildren<Text>().text == "15");
            day.GetComponent<CalendarDateItem>().OnDateItemClick();

            // The subtraction yields a TimeSpan counted from 1970-01-01, taken at midnight of day
            // 15. For example, 19,797 whole days give 1,710,460,800,000 ms, and "####" prints that
            // integer with no separators.
            var expected = new DateTime(month.Year, month.Month, 15) - new DateTime(1970, 1, 1);
            Assert.Equal(expected.TotalMilliseconds.ToString("####"), calendar.date);
            // Day, month and year are joined with slashes and no zero padding, e.g. "15/3/"
            // followed by the year.
            Assert.Equal("15/" + month.Month + "/" + month.Year, target.text);
            Assert.False(calendar._calendarPanel.activeSelf);
        }
    }
}
