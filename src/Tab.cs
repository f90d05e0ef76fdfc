/*
 * Gives a tab header button a hover highlight: pointer enter swaps in the owning switch's
 * highlighted sprite and pointer exit restores its disable sprite. Both do this only while the
 * flags written by ChangeTabSprite show the tab is neither selected nor holding a bet.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Tab : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public tripleNumberPanelSwitch.TabState tabState;
    [HideInInspector]
    public bool isSelected { get; set; }
    [HideInInspector]
    public bool isBet { get; set; }
    private Button button;
    private Sprite highlightSprite;
    private Sprite normalSprite;
    // Start is called before the first frame update
    void Start()
    {
        button = GetComponent<Button>();
        // Both sprites are read from the component two levels up, so the tab must sit under that
        // panel switch in the hierarchy.
        highlightSprite = transform.parent.parent.GetComponent<tripleNumberPanelSwitch>().highlightedSprite;
        normalSprite = transform.parent.parent.GetComponent<tripleNumberPanelSwitch>().disableSprite;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!isSelected && !isBet)
        {
            button.image.sprite = highlightSprite;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
         if(!isSelected && !isBet)
        {
            button.image.sprite = normalSprite;
        }   
    }
}
