/*
 * A clickable game tile that passes clicks to an onClick callback with its gameName and index, but
 * only for the TC1 tile; the hover handlers are empty. Awake and OnEnable reset the scale to 1,
 * and OnEnable also hides the optional text each time the tile is shown.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ImageHover : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler
{
    /// <summary>
    /// Subscribers receive gameName and index; while it is null, clicks are ignored.
    /// </summary>
    public System.Action<string, int> onClick;
    public Sprite highlightSprite;
    public Sprite normalSprite;
    public Text text;
    public string gameName;
    public int index;

    private void Awake()
    {
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void OnEnable()
    {
        transform.localScale = new Vector3(1, 1, 1);
        if (text)
            text.gameObject.SetActive(false);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    /// <summary>
    /// Maps the known game codes to a timer label by exact, case-sensitive match; any other code,
    /// null included, gives an empty string.
    /// </summary>
    string gameNameC()
    {
        if (gameName == "TC1")
        {
            return "TRIPLE CHANCE TIMER";
        }
        else if (gameName == "R")
        {
            return "ROULETTE TIMER";
        }
        else if (gameName == "DC1")
        {
            return "DOUBLE CHANCE TIMER";
        }
        else if (gameName == "STW1")
        {
            return "SPIN 2 WIN TIMER";
        }
        else if (gameName == "JJ1")
        {
            return "JEETO JOKER TIMER";
        }
        return string.Empty;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null && gameName == "TC1")
        {
            onClick(gameName, index);
        }

    }
}
