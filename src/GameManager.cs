/*
 * Clears placed bets and exits the game through static per-game-type lists of bet buttons.
 * clrAction picks the list for the current UIManager game type and calls each button's clear. It
 * then sums what GameController.seatBetDict still holds for those buttons' seats. When nothing
 * remains, it turns off the clear and double buttons. Exit logs out over SFSConnect and then
 * either quits the application, closes the triple-chance screen or hides the claim popup,
 * depending on which screen is showing.
 */
using Galnevio;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// These lists are static and shared by every GameManager, so buttons can add themselves before
    /// any instance runs Start. clrAction and DisablePlay iterate them in place.
    /// </summary>
    public static List<UISetup> clearbtn = new List<UISetup>();
    public static List<ButtonLC12> clearbtnLC = new List<ButtonLC12>();
    public static List<GroupBtnLC> clearbtnGLC = new List<GroupBtnLC>();
    public static List<ButtonJJ> clearbtnJJ = new List<ButtonJJ>();
    public static List<GroupButtonJJ> clearbtnCJJ = new List<GroupButtonJJ>();
    public static List<BetButton> clearBtn = new List<BetButton>();
    public static List<ButtonConnecter> clearBtnC = new List<ButtonConnecter>();
    public GameObject AlertBox;
    // Use this for initialization
    void Start () {
        AlertBox.SetActive(false);
	}

    /// <summary>
    /// timeOver is forwarded to the GameJJ and LC12 button clears, and it decides whether the INFO
    /// button ends up enabled.
    /// </summary>
    public void clrAction(bool timeOver=false)
    {
        int sum=0;
        GameController gameController;
        gameController = GameController.Instance;
        switch (UIManager.Instance.gameType)
        {
            // Every game type except GameJJ and LC12 lands here and uses the UISetup list, then
            // also clears the left and right random selections.
            default:
                foreach (UISetup btn in clearbtn)
                {
                    btn.clear();
                    if (gameController.seatBetDict.ContainsKey(btn.seat))
                    {
                        // The sum counts only amounts still stored for the cleared seats after
                        // clear runs. For example, remaining entries of 10 and 0 give 10, so the
                        // clear and double buttons stay as they are.
                        sum += gameController.seatBetDict[btn.seat];
                    }
                }
                UIManager.Instance.OnClearLeftRandom();
                UIManager.Instance.OnClearRightRandom();

                if (sum <= 0)
                {
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                    // The BET button is disabled only for the listed types; other types in this
                    // branch keep their BET state.
                    switch (UIManager.Instance.gameType)
                    {
                        case UIManager.GameType.JEETO:
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                            UIManager.Instance.SwitchDouble(false);
                            break;
                        case UIManager.GameType.RT3:
                        case UIManager.GameType.RT1:
                        case UIManager.GameType.GameS2W_P:
                        case UIManager.GameType.GameS2W2_P:
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                            break;
                        case UIManager.GameType.DOUBLE_CHANCE_P:
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
                            break;
                    }
                }
                break;
            // GameJJ keeps single buttons and group buttons in separate lists, and both feed the
            // same sum.
            case UIManager.GameType.GameJJ:
                foreach (ButtonJJ btn in clearbtnJJ)
                {
                    
                    btn.clear(timeOver);
                    if (gameController.seatBetDict.ContainsKey(btn.seat))
                    {
                        sum += gameController.seatBetDict[btn.seat];
                    }
                }
                foreach (GroupButtonJJ btn in clearbtnCJJ)
                {
                    btn.clear(timeOver);
                    if (gameController.seatBetDict.ContainsKey(btn.seat))
                    {
                        sum += gameController.seatBetDict[btn.seat];
                    }
                }
                
                if (sum <= 0)
                {
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                }
                break;
            case UIManager.GameType.LC12:
                foreach (ButtonLC12 btn in clearbtnLC)
                {
                    btn.clear(timeOver);
                    if (gameController.seatBetDict.ContainsKey(btn.seat))
                    {
                        sum += gameController.seatBetDict[btn.seat];
                    }
                }

                if (sum <= 0)
                {
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
                    UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
                }
                break;
        }
        // A timed-out clear leaves INFO disabled; a manual clear re-enables it.
        if (timeOver)
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, false);
        }
        else
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.INFO, true);
        }

    }
    public void closeGameRequest()
    {
        Exit();
    }
    public void closeGO(GameObject other)
    {
        other.SetActive(false);
    }
    
    /// <summary>
    /// Only GameJJ and LC12 buttons are affected; for any other game type this does nothing.
    /// </summary>
    public void DisablePlay(bool enable)
    {
        GameController gameController = GameController.Instance;
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.GameJJ:
                foreach (ButtonJJ btn in clearbtnJJ)
                {
                    btn.clearPlay(enable);
                }
                foreach (GroupButtonJJ btn in clearbtnCJJ)
                {
                    btn.clearPlay(enable);
                }
                break;
            case UIManager.GameType.LC12:
                foreach(ButtonLC12 btn in clearbtnLC)
                {
                    btn.clearPlay(enable);
                }
                break;
        }
    }
    /// <summary>
    /// The alert box is hidden first in every branch. The branches are tried in order: login
    /// screen, then lobby, then any other screen.
    /// </summary>
    public void Exit()
    {
        AlertBox.SetActive(false);

        
            // From the login screen, the app logs out, clears history, detaches GameController
            // listeners, runs SFSConnect's quit handling and then quits the application.
            if (UIManager.Instance.login.activeSelf)
            {
                SFSConnect.Instance.SendLogoutRequest();

                GameObject.Find("Main Camera").GetComponent<GameController>().ClearHistory();
                GameObject.Find("Main Camera").GetComponent<GameController>().RemoveListener();

                SFSConnect.Instance.OnApplicationQuit();
                Application.Quit();
            }
            else if(UIManager.Instance.lobby.activeInHierarchy)
            {
                
                // From the lobby, the app logs out and the header closes the triple-chance view
                // without quitting.
                SFSConnect.Instance.SendLogoutRequest();
                UIManager.Instance.header.GetComponent<Header>().CloseTripleChance();
            }
            else
            {
                // From inside a game, the claim popup is hidden before the logout request is sent.
                UIManager.Instance.header.GetComponent<Header>().ClaimPopup.SetActive(false);
                SFSConnect.Instance.SendLogoutRequest();
            }
        
        
    }

}
