/*
 * Manages ten triple-number bet panels and their ten header tabs. Switch and panSwitcher show one
 * panel, mark its header selected, and mark each other header as bet or unselected. A header
 * counts as bet when IsBetExists finds a positive amount in GameController's seatBetDict for that
 * panel's key block. The chosen index is stored in GameController.tripleBetTabIndex, which Reset
 * later reads to redraw the headers. ChangeTabSprite sets the sprite, vertical offset and the Tab
 * flags that control hover highlighting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Galnevio;

public class tripleNumberPanelSwitch : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{    
    public GameObject[] tripleNumberPan;
    public Button[] tripleBetTabHeader;
    public Sprite enableSprite;
    public Sprite disableSprite;
    public Sprite betSprite;
    public Sprite highlightedSprite;
    
    public void Switch(int panNo)
    {

        // Both arrays must hold at least ten entries, or indexing throws. Each panel is hidden
        // first and only the chosen one is shown again.
        for (int i = 0; i < 10; i++)
        {
            tripleNumberPan[i].SetActive(false);
            if (i == panNo)
            {
                ChangeTabSprite(i, TabState.SELECTED);
                tripleNumberPan[panNo].SetActive(true);
            }
            else
            {
                if (IsBetExists(i))
                {
                    ChangeTabSprite(i, TabState.BET);
                }
                else
                {
                    ChangeTabSprite(i, TabState.UNSELECTED);
                }
            }
        }

        // Reset reads this stored index to decide which header to draw as selected.
        GameController.Instance.tripleBetTabIndex = panNo;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        
    }

    public void OnPointerExit(PointerEventData eventData)
    {

    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("click");
    }

    public void panSwitcher(int panNo)
    {

        // Apart from this button sound, the body matches Switch step for step.
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);

        for (int i = 0; i < 10; i++)
        {
            tripleNumberPan[i].SetActive(false);
            if (i == panNo)
            {
                ChangeTabSprite(i, TabState.SELECTED);
                tripleNumberPan[panNo].SetActive(true);
            }
            else
            {
                if (IsBetExists(i))
                {
                    ChangeTabSprite(i, TabState.BET);
                }
                else
                {
                    ChangeTabSprite(i, TabState.UNSELECTED);
                }
            }
        }

        GameController.Instance.tripleBetTabIndex = panNo;
    }

    public GameObject GetTabById(int panelIndex)
    {
        for (int i = 0; i < 10; i++)
           
        {
            if (i == panelIndex)
            {
                return tripleNumberPan[i];
            }           

           
        }

        // Only indices 0 to 9 match a panel; any other value returns null.
        return null;
    }

    public bool IsBetExists(int panelIndex)
    {

        // Each panel owns a block of 100 three-digit keys: panel 3 checks "300" to "399", and
        // panel 0 checks "000" to "099" because D3 pads with zeros. A key counts only if its
        // amount is above zero, and the first match ends the scan.
        int startValue = panelIndex * 100;
        int endValue = startValue + 100;
        bool ifBetExists = false;
        GameController instance = GameController.Instance;
        for (int i = startValue; i < endValue; i++)
        {
            string index = i.ToString("D3");
            if (instance.seatBetDict.ContainsKey(index))
            {
                int betAmount = instance.seatBetDict[index];
                if (betAmount > 0)
                {
                    ifBetExists = true;
                    break;
                }
            }
        }
        return ifBetExists;
    }

    public  enum TabState
    {
        HIGHLIGHTED,
        SELECTED,
        UNSELECTED,
        BET
    }

    public void ChangeTabSprite(int tabIndex, TabState tabState)
    {
        RectTransform rectTransform = tripleBetTabHeader[tabIndex].GetComponent<RectTransform>();
        Image tabImageCompoent = tripleBetTabHeader[tabIndex].GetComponent<Image>();
        Tab tab = tripleBetTabHeader[tabIndex].GetComponent<Tab>();
        // HIGHLIGHTED has no case, so passing it leaves the sprite, position and flags unchanged.
        // Unselected headers sit at y 2, while selected and bet headers sit at y 1.
        switch (tabState)
        {            
            case TabState.BET:
                tabImageCompoent.sprite = betSprite;               
                rectTransform.localPosition = new Vector2(rectTransform.localPosition.x, 1);
                tab.isSelected = false;
                tab.isBet = true;
                break;
            case TabState.SELECTED:
                tabImageCompoent.sprite = enableSprite;                
                tab.isSelected = true;
                tab.isBet = false;
                rectTransform.localPosition = new Vector2(rectTransform.localPosition.x, 1);
                break;            
            case TabState.UNSELECTED:
                tabImageCompoent.sprite = disableSprite;
                rectTransform.localPosition = new Vector2(rectTransform.localPosition.x, 2);
                tab.isSelected = false;
                tab.isBet = false;
                break;
        }
    }

    public void Reset()
    {

       
        // Redraws every header from the stored index and marks all the others unselected, whatever
        // bets exist; panels are not shown or hidden here.
        for (int i = 0; i < 10; i++)
        {
            if (GameController.Instance.tripleBetTabIndex == i)
            {
                ChangeTabSprite(i, TabState.SELECTED);
            }
            else
            {
                ChangeTabSprite(i, TabState.UNSELECTED);
                
            }


        }
    }

    public void ResetTabs()
    {
        for(int i = 0; i <10; i++)
        {
            Tab tabUnit = tripleBetTabHeader[i].GetComponent<Tab>();
            TabState tempState = tabUnit.tabState;
            // Only the tabState field is written: header 0 becomes SELECTED and the rest
            // UNSELECTED, while sprites, positions and panels stay as they were.
            if (i == 0)
            {
                tripleBetTabHeader[i].GetComponent<Tab>().tabState = TabState.SELECTED;
            }
            else
            {
                tripleBetTabHeader[i].GetComponent<Tab>().tabState = TabState.UNSELECTED;
            }
        }

    }
}
