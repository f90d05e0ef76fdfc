/*
 * Receives UI pointer enter and exit events through empty handlers, so attaching it changes
 * nothing on hover.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HandCursorButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    Vector2 hotSpot;
    // Use this for initialization
    void Start()
    {
    }

    #region IPointerEnterHandler implementation

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    #endregion

    #region IPointerExitHandler implementation

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    #endregion
}
