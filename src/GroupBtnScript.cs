/*
 * Represents a row or column group button on a number grid that covers ten seats. A left click
 * places the group bet through btnClick, and a right click undoes the last bet on each of those
 * seats. Hovering shows the summed bet amount in an info panel. Section 3 uses the "R" error box,
 * the non-"R" info panel and a left-leaning offset, while other sections use the opposite pair.
 * The static grpBtnScript remembers the last hovered button so RefreshInfoUI can update the panel
 * from outside. Seat names are built from the GameObject name, row, section and tab, and they must
 * match the keys in GameController.seatBetDict.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using Galnevio;
using Sfs2X.Entities.Data;

public class GroupBtnScript : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler,IPointerClickHandler
{
	public GameObject[] groupBtn;
	public Text BalanceChip;
	public GameObject AlertBox;
    public Text AlertMsgTxt;
	public bool DoubleNo;
	public bool row;
	public int section;
	public int tab;

    /// <summary>
    /// Assigned in Start by any instance and shared by the static RefreshInfoUI, which reads
    /// through it.
    /// </summary>
    static GameController gameController;
    /// <summary>
    /// Incremented once per instance in Start.
    /// </summary>
    static int index = 0;
    /// <summary>
    /// Recomputes the hovered button's total and writes it to WinTxt, but only while the matching
    /// info panel is active. Until some button has been hovered, grpBtnScript is null and this
    /// returns at once.
    /// </summary>
    public static void RefreshInfoUI()
    {
        if (grpBtnScript == null)   return;

        GameObject infoUI = UIManager.Instance.totalPlayInfoRUI;
        if (grpBtnScript.GetComponent<GroupBtnScript>().section == 3)
        {
            infoUI = UIManager.Instance.totalPlayInfoUI;
        }
        
        if (infoUI != null && infoUI.activeSelf)
        {
            int amt = grpBtnScript.GetComponent<GroupBtnScript>().GetTotalWinAmt();

            int section = grpBtnScript.GetComponent<GroupBtnScript>().section;
            if (gameController.betPriceMap.ContainsKey(section))
            {
                int price = gameController.betPriceMap[section];
            }
            infoUI.transform.Find("WinTxt").GetComponent<Text>().text = amt.ToString();
        }

        
    }
    /// <summary>
    /// Set in OnPointerEnter only when the section has an entry in betPriceMap.
    /// </summary>
    private static GameObject grpBtnScript;
    // Use this for initialization
    void Start () {
        gameController = GameController.Instance;
        index++;
    }

	public void btnClick ()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
        GameController gameController = GameObject.Find("Main Camera").GetComponent<GameController>();

        // Section, row, tab and the button name identify the ten seats on the controller side;
        // OnError receives failures.
        gameController.SendBetArrayRequest(section,row,tab,transform.name, OnError);
    }

    /// <summary>
    /// Only the two known exception types get a message. Any other exception shows the box with an
    /// empty text.
    /// </summary>
    public void OnError(Exception e)
    {
        string err = string.Empty;
        if (e is NotEnoughCoinsException)
        {
            err = "INSUFFICIENT BALANCE";
        }
        else if (e is MaxLimitReachedException)
        {
            err = "LIMIT EXCEEDED";
        }


        GameObject totalPlayInfoUI = UIManager.Instance.totalPlayInfoRUI;
        GameObject insuffBalanceBox = UIManager.Instance.insuffBalanceBox;

        Vector3 vector = new Vector3(.5f, .5f, 0.0f);

        // Section 3 sits on the other side of the grid, so the popup is offset to the left and the
        // mirrored boxes are used.
        if (section == 3)
        {
            vector = new Vector3(-.5f, .5f, 0.0f);
            insuffBalanceBox = UIManager.Instance.insuffBalanceBoxR;
            totalPlayInfoUI = UIManager.Instance.totalPlayInfoUI;
        }
            
        insuffBalanceBox.transform.position = this.transform.position + vector;

        insuffBalanceBox.SetActive(true);
        insuffBalanceBox.transform.GetChild(0).GetComponent<Text>().text = err;
        // The info panel is hidden so it does not cover the error box shown at the same spot.
        totalPlayInfoUI.SetActive(false);

        

        
        GameObject game = UIManager.Instance.game;
        // The status bar message and blink are shown only while the game UI object exists.
        if (game != null) // shortage popup
        {
            if (e is NotEnoughCoinsException)
            {
                UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
            }
            if (e is MaxLimitReachedException)
            {
                UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
            }
            UIManager.Instance.Blink();
        }
    }

    
    public void OnPointerClick(PointerEventData eventData)
    {
        // Left clicks are ignored here; bet placement goes through btnClick.
        if (eventData.button == PointerEventData.InputButton.Left)
            return;

        if (eventData.button == PointerEventData.InputButton.Right)
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
            // Collects one {seat, bet} object per seat that has a bet, and sends them all in a
            // single undo request.
            ISFSArray seatArrays = new SFSArray();
            string seat = null;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    // In DOUBLE_CHANCE_P only section 2 builds seats. A row button named "3" gives
                    // "30".."39"; a column button named "3" gives "03","13".."93".
                    for (var i = 0; i < 10; i++)
                    {
                        if (row)
                        {//bottom
                            if (section == 2)
                                seat = (i + (Convert.ToInt32(transform.name) * 10)).ToString("D2");
                        }
                        else
                        {//right
                            if (section == 2)
                                seat = ((i * 10) + Convert.ToInt32(transform.name)).ToString("D2");
                        }
                        if (gameController.seatBetDict.ContainsKey(seat))
                        {
                            UISetup bet = null;
                            if (GameObject.Find(seat).GetComponent<UISetup>())
                            {
                                bet = GameObject.Find(seat).GetComponent<UISetup>();
                            }

                            // The undo amount is the last entry of that seat's betHistory;
                            // LastOrDefault gives 0 when the history is empty.
                            int lastItem = bet.betHistory.LastOrDefault();

                            ISFSObject obj = new SFSObject();
                            obj.PutText("seat", seat);
                            obj.PutInt("bet", lastItem);
                            seatArrays.AddSFSObject(obj);
                        }
                    }
                    break;
                default:
                    tripleNumberPanelSwitch panelSwitch = GameObject.Find("RightPanel").GetComponent<tripleNumberPanelSwitch>();
                    for (var i = 0; i < 10; i++)
                    {
                        if (row)//bottom
                        {
                            if (section == 2)
                                seat = (i + (Convert.ToInt32(transform.name) * 10)).ToString("D2");
                            else if (section == 3)
                            {
                                // Section 3 seats have three digits, with tab * 100 as the prefix.
                                // Tab 2, a row button named "4" gives "240".."249", and tab 0
                                // gives "040".."049".
                                int tabNo = tab == 0 ? 0 : tab * 100;
                                seat = (tabNo + (i + (Convert.ToInt32(transform.name) * 10))).ToString("D3");
                            }
                        }
                        else //right
                        {
                            if (section == 2)
                                seat = ((i * 10) + Convert.ToInt32(transform.name)).ToString("D2");
                            else if (section == 3)
                            {
                                int tabNo = tab == 0 ? 0 : tab * 100;
                                seat = (tabNo + ((i * 10) + Convert.ToInt32(transform.name))).ToString("D3");
                            }
                        }
                        if (gameController.seatBetDict.ContainsKey(seat))
                        {
                            UISetup bet = null;
                            if (GameObject.Find(seat).GetComponent<UISetup>())
                            {
                                bet = GameObject.Find(seat).GetComponent<UISetup>();
                            }

                            // For three-digit seats, the UISetup found by global name is replaced
                            // by the one under "InnerFrame" in the tab whose id is the seat's
                            // first digit. For example, "245" is looked up in tab 2.
                            if (seat.Length == 3)
                            {
                                int innID = Convert.ToInt32(seat.Substring(0, 1));
                                GameObject innTab = panelSwitch.GetTabById(innID);

                                bet = innTab.transform.Find("InnerFrame/" + seat).GetComponent<UISetup>();
                            }

                            int lastItem = bet.betHistory.LastOrDefault();

                            ISFSObject obj = new SFSObject();
                            obj.PutText("seat", seat);
                            obj.PutInt("bet", lastItem);
                            seatArrays.AddSFSObject(obj);
                        }
                    }
                    break;
            }
            // The request is sent even when no seat had a bet, in which case seatArrays is empty.
            gameController.SendUndoGroupBetRequest(seatArrays);
        }
    }

    /// <summary>
    /// Places the info panel beside the button, offset half a unit up and to the right, or to the
    /// left for section 3.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        Vector3 vector = new Vector3(.5f, .5f, 0f);

        GameObject totalPlayInfoUI = UIManager.Instance.totalPlayInfoRUI;

        if (section == 3)
        {
            vector = new Vector3(-.5f, .5f, 0f);
            totalPlayInfoUI = UIManager.Instance.totalPlayInfoUI;

        }
        
        
        // While the matching insufficient-balance box is visible, the info panel stays hidden so
        // the error message remains readable.
        if ((section == 3 ? UIManager.Instance.insuffBalanceBoxR : UIManager.Instance.insuffBalanceBox).activeSelf == true)
        {
            totalPlayInfoUI.SetActive(false);
            return;
        }


        int amt = GetTotalWinAmt();
        if(totalPlayInfoUI == null) { return; }

        // The panel is shown only for sections listed in betPriceMap, and only then does this
        // button become the one RefreshInfoUI updates.
        if (gameController.betPriceMap.ContainsKey(section))
        {
            int price = gameController.betPriceMap[section];
            totalPlayInfoUI.transform.Find("WinTxt").GetComponent<Text>().text = amt.ToString();
            totalPlayInfoUI.SetActive(true);
            totalPlayInfoUI.transform.position = this.transform.position + vector;

            grpBtnScript = this.gameObject;

        }
    }
    /// <summary>
    /// Sums the seatBetDict amounts over the same ten seats the undo path builds. Seats with no
    /// entry add nothing, so with no bets the result is 0.
    /// </summary>
    public int GetTotalWinAmt()
    {
        int sum = 0;
        for (int i=0; i<10; i++)
        {
            string seat = null;
            if (row)
            {//bottom
                if (section == 2)
                {
                    seat = (i + (Convert.ToInt32(transform.name) * 10)).ToString("D2");
                }
                else if (section == 3)
                {
                    // tab 0 and the ternary give the same prefix, 0, so section 3 tab 0 seats run
                    // from "000" to "099".
                    int tabNo = tab == 0 ? 0 : tab * 100;
                    seat = (tabNo + (i + (Convert.ToInt32(transform.name) * 10))).ToString("D3");
                }
            }
            else
            {//right
                if (section == 2)
                    seat = ((i * 10) + Convert.ToInt32(transform.name)).ToString("D2");
                else if (section == 3)
                {
                    int tabNo = tab == 0 ? 0 : tab * 100;
                    seat = (tabNo + ((i * 10) + Convert.ToInt32(transform.name))).ToString("D3");
                }
            }
            if (gameController.seatBetDict.ContainsKey(seat))
            {
                sum += gameController.seatBetDict[seat];
            }
        }
        return sum;
    }

    /// <summary>
    /// Any section other than 3 uses totalPlayInfoRUI, matching OnPointerEnter.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        GameObject totalPlayInfoUI = null;
        if (section == 2)
        {
            totalPlayInfoUI = UIManager.Instance.totalPlayInfoRUI;
        }
        else if (section == 3)
        {
            totalPlayInfoUI = UIManager.Instance.totalPlayInfoUI;
        }
        else
        {
            totalPlayInfoUI = UIManager.Instance.totalPlayInfoRUI;
        }

        if(totalPlayInfoUI == null) { return; }
        totalPlayInfoUI.SetActive(false); 
        
        GameObject insuffBalanceBox = UIManager.Instance.insuffBalanceBox;

        if(section == 3)
        {
            insuffBalanceBox = UIManager.Instance.insuffBalanceBoxR;
        }

        if (insuffBalanceBox == null) { return; }

        // The error box is moved back onto the button before it is hidden.
        insuffBalanceBox.transform.position = this.transform.position;
        insuffBalanceBox.SetActive(false);
    }

}
