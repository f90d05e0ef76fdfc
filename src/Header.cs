/*
 * Drives the top header bar. It restyles the balance, key, username, exit and minimise controls
 * for whichever game is opened, restores the lobby look afterwards, and forwards close, logout,
 * mute and tab clicks to the server connection, UIManager and AudioManager. Awake must run before
 * SwitchGame or SwitchToLobby, because it caches the positions those methods reapply. SwitchGame
 * first hides the whole bar through its CanvasGroup, and only the LC12 branch shows it again.
 * SwitchToLobby makes the bar visible and clickable again and resets GameController's inPlay to 0.
 */
using Galnevio;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.UI;
using static UIManager;

public class Header : MonoBehaviour
{
    public Button tcTab, lobbyTab, closeGameBtn, keyBtn, exitBtn, minBtn;

    /// <summary>
    /// The balance image uses the game1 sprite for the lobby, JEETO and both spin-to-win types, and
    /// the game2 sprite for DOUBLE_CHANCE_P, GameJJ and LC12.
    /// </summary>
    public Sprite game2BalSprite, game1BalSprite, game1EnableKeySprite, game1DisableKeySprite, game2KeySprite;

    public Image welcomeImg;

    public GameObject balance;

    public Transform game1BalTrans;
    /// <summary>
    /// Filled in Awake; game1BalVector is the position JEETO and SwitchToLobby move the balance
    /// back to.
    /// </summary>
    Vector2 game1BalVector, game2BalVector;


    public Transform game1KeyTrans;
    /// <summary>
    /// Both are x = 40 with the key button's y as found in Awake, so they hold the same value.
    /// </summary>
    Vector2 game1KeyVector, game2KeyVector;

    public Text usernameTxt, balTxt, balChipTxt;
    public Text amuseTxt;

    public Toggle autoClaimCheckBox;
    public Sprite game1ExitNormalSprite, game1ExitPressedSprite, game1MinNormalSprite, game1MinPressedSprite,
                  game2ExitNormalSprite, game2ExitPressedSprite, game2MinNormalSprite, game2MinPressedSprite;

    public Button muteButton;
    public Sprite muteOn, muteOff;
    public GameObject ClaimPopup;
    public GameObject printCheckBox;
    /// <summary>
    /// This class only ever deactivates the blocker, when JEETO or a spin-to-win game opens.
    /// </summary>
    public GameObject headerButtonBlocker;

    private void Awake()
    {
        // The claim popup starts hidden and is shown only by the SwitchGame branches that activate
        // it.
        ClaimPopup.SetActive(false);
        muteButton.onClick.AddListener(Mute);
        //Images Size 
        game1BalVector = game1BalTrans.localPosition;
        // Example: if balance starts at (300, 12), game2BalVector becomes (426, 12).
        game2BalVector = new Vector2(426, balance.transform.localPosition.y);

        game1KeyVector = new Vector2(40, keyBtn.transform.localPosition.y);
        game2KeyVector = new Vector2(40, keyBtn.transform.localPosition.y);
    }

    /// <summary>
    /// Hides the claim popup on the header that UIManager holds, then sends a close_game extension
    /// request whose payload repeats the command under the key cmd; no other header control is
    /// reset here.
    /// </summary>
    public void CloseTripleChance()
    {
        ISFSObject sfsObject = new SFSObject();
        UIManager.Instance.header.GetComponent<Header>().ClaimPopup.SetActive(false);
        sfsObject.PutUtfString("cmd", "close_game");
        SFSConnect.Instance.SendExtensionRequest("close_game", sfsObject);
    }

    /// <summary>
    /// Asks the SmartFox connection wrapper to log out; no UI is changed here.
    /// </summary>
    public void CloseLobby()
    {
        SFSConnect.Instance.SendLogoutRequest();
    }

    /// <summary>
    /// True while sound is muted, because Mute writes the old value into each AudioSource's enabled
    /// flag before flipping it.
    /// </summary>
    public bool muteB;
    /// <summary>
    /// Example: from muteB false, every AudioSource on an active object is disabled, muteB becomes
    /// true, the button shows muteOn and AudioManager gets Mute(true); a second press re-enables
    /// them and shows muteOff. Sources that appear after the click keep their own state.
    /// </summary>
    public void Mute()
    {
        AudioSource[] audioSources = FindObjectsOfType<AudioSource>();
        foreach (var source in audioSources) { source.enabled = muteB; }
        muteB = !muteB;
        if (muteB)
        {
            muteButton.GetComponent<Image>().sprite = muteOn;
        }
        else
        {
            muteButton.GetComponent<Image>().sprite = muteOff;
        }
        AudioManager.Instance.Mute(muteB);
    }

    /// <summary>
    /// Shows the front panel, calls RestLoginAndLobby(false, true) and switches tab; the two tab
    /// handlers differ only in the flag they pass to SwitchTab.
    /// </summary>
    public void OnSelectLobby()
    {
        Debug.Log("OnSelectLobby");
        UIManager.Instance.frontPanel.SetActive(true);
        UIManager.Instance.RestLoginAndLobby(false, true);
        UIManager.Instance.SwitchTab(true);
    }
    public void OnSelectTC()
    {
        UIManager.Instance.SwitchTab(false);
    }
    public void OnPasswordChange()
    {
        UIManager.Instance.passwordDialog.SetActive(true);
    }
    /// <summary>
    /// true greys the lobby tab label to (128,128,128) and false makes it white; the label must be
    /// a Text on the tab's first child.
    /// </summary>
    public void ToggleLoobyFontOpacity(bool enable)
    {
        if (enable)
        {
            lobbyTab.transform.GetChild(0).GetComponent<Text>().color = new Color32(128, 128, 128, 255);
        }
        else
        {
            lobbyTab.transform.GetChild(0).GetComponent<Text>().color = new Color32(255, 255, 255, 255);
        }
    }
    public void EnableCloseGameBtn(bool enable)
    {
        closeGameBtn.interactable = enable;
    }

    /// <summary>
    /// Each call starts from a hidden bar with exit disabled and then applies one branch. A branch
    /// sets only what it lists, so anything it skips keeps the value left by the previous game or
    /// by SwitchToLobby. Game types without a case end with the bar hidden and nothing else
    /// restyled.
    /// </summary>
    public void SwitchGame(GameType gameType)
    {
        // New structs, so a branch fills only the highlighted and pressed sprites and the other
        // states stay null.
        SpriteState exitBtnState = new SpriteState(), minBtnState = new SpriteState();
        closeGameBtn.interactable = true;
        // Hides the bar and stops it catching clicks; the LC12 branch undoes this below, and
        // SwitchToLobby undoes it for every other type.
        GetComponent<CanvasGroup>().alpha = 0.0f;
        GetComponent<CanvasGroup>().blocksRaycasts = false;
        exitBtn.interactable = false;
        switch (gameType)
        {
            // JEETO gets the full lobby-like restyle: claim popup at x = -125, key hidden and
            // disabled, balance back at the cached position, white texts, and the game1 exit and
            // minimise sprites.
            case GameType.JEETO:
                ClaimPopup.SetActive(true);
                ClaimPopup.transform.localPosition = new Vector3(-125f, 52, 0);
                amuseTxt.gameObject.SetActive(false);
                keyBtn.GetComponent<Image>().sprite = game1DisableKeySprite;
                keyBtn.GetComponent<Button>().interactable = false;
                keyBtn.gameObject.SetActive(false);
                welcomeImg.enabled = false;
                balance.GetComponent<Image>().sprite = game1BalSprite;
                balance.transform.localPosition = game1BalVector;
                keyBtn.transform.localPosition = game1KeyVector;
                usernameTxt.color = new Color32(255, 255, 255, 255);
                balTxt.color = new Color32(255, 255, 255, 255);
                balChipTxt.color = new Color32(0, 0, 0, 255);
                usernameTxt.alignment = TextAnchor.MiddleRight;
                
                headerButtonBlocker.gameObject.SetActive(false);

                exitBtnState.highlightedSprite = game1ExitPressedSprite;
                exitBtnState.pressedSprite = game1ExitPressedSprite;
                exitBtn.GetComponent<Image>().sprite = game1ExitNormalSprite;
                exitBtn.spriteState = exitBtnState;

                minBtnState.highlightedSprite = game1MinPressedSprite;
                minBtnState.pressedSprite = game1MinPressedSprite;
                minBtn.GetComponent<Image>().sprite = game1MinNormalSprite;
                minBtn.spriteState = minBtnState;
                amuseTxt.color = new Color32(255, 255, 255, 255);
                balChipTxt.gameObject.GetComponent<Shadow>().effectColor = new Color32(255, 255, 255, 168);
                break;
            // Both spin-to-win types share a lighter restyle. The popup sits further left at x =
            // -188 and the key is hidden, while the text colours other than the chip text, the
            // exit and minimise sprites and the positions keep their earlier values.
            case GameType.GameS2W_P:
            case GameType.GameS2W2_P:
                headerButtonBlocker.gameObject.SetActive(false);
                amuseTxt.gameObject.SetActive(false);
                keyBtn.GetComponent<Button>().interactable = false;
                keyBtn.gameObject.SetActive(false);
                ClaimPopup.SetActive(true);
                ClaimPopup.transform.localPosition = new Vector3(-188f, 52, 0);
                balance.GetComponent<Image>().sprite = game1BalSprite;
                balChipTxt.color = new Color32(0, 0, 0, 255);
                break;
            // DOUBLE_CHANCE_P, GameJJ and LC12 use the game2 look: yellow username (255,200,0) and
            // game2 sprites. DOUBLE_CHANCE_P differs from GameJJ only in also placing the claim
            // popup at x = -125.
            case GameType.DOUBLE_CHANCE_P:
                ClaimPopup.transform.localPosition = new Vector3(-125f, 52, 0);
                amuseTxt.gameObject.SetActive(false);
                keyBtn.GetComponent<Image>().sprite = game2KeySprite;
                keyBtn.GetComponent<Button>().interactable = false;
                keyBtn.gameObject.SetActive(false);
                welcomeImg.enabled = false;
                ClaimPopup.SetActive(true);
                balance.GetComponent<Image>().sprite = game2BalSprite;
                usernameTxt.color = new Color32(255, 200, 0, 255);
                usernameTxt.alignment = TextAnchor.MiddleRight;

                exitBtnState.highlightedSprite = game2ExitPressedSprite;
                exitBtnState.pressedSprite = game2ExitPressedSprite;
                exitBtn.GetComponent<Image>().sprite = game2ExitNormalSprite;
                exitBtn.spriteState = exitBtnState;

                minBtnState.highlightedSprite = game2MinPressedSprite;
                minBtnState.pressedSprite = game2MinPressedSprite;
                minBtn.GetComponent<Image>().sprite = game2MinNormalSprite;
                minBtn.spriteState = minBtnState;
                break;

            case GameType.GameJJ:
                amuseTxt.gameObject.SetActive(false);
                keyBtn.GetComponent<Image>().sprite = game2KeySprite;
                keyBtn.GetComponent<Button>().interactable = false;
                keyBtn.gameObject.SetActive(false);
                welcomeImg.enabled = false;
                ClaimPopup.SetActive(true);
                balance.GetComponent<Image>().sprite = game2BalSprite;
                usernameTxt.color = new Color32(255, 200, 0, 255);
                usernameTxt.alignment = TextAnchor.MiddleRight;

                exitBtnState.highlightedSprite = game2ExitPressedSprite;
                exitBtnState.pressedSprite = game2ExitPressedSprite;
                exitBtn.GetComponent<Image>().sprite = game2ExitNormalSprite;
                exitBtn.spriteState = exitBtnState;

                minBtnState.highlightedSprite = game2MinPressedSprite;
                minBtnState.pressedSprite = game2MinPressedSprite;
                minBtn.GetComponent<Image>().sprite = game2MinNormalSprite;
                minBtn.spriteState = minBtnState;
                break;

            // LC12 has the same game2 look as GameJJ, but the claim popup is hidden, and it is the
            // only branch that makes the bar visible again.
            case GameType.LC12:
                amuseTxt.gameObject.SetActive(false);
                keyBtn.GetComponent<Image>().sprite = game2KeySprite;
                keyBtn.GetComponent<Button>().interactable = false;
                keyBtn.gameObject.SetActive(false);
                welcomeImg.enabled = false;
                ClaimPopup.SetActive(false);
                balance.GetComponent<Image>().sprite = game2BalSprite;
                usernameTxt.color = new Color32(255, 200, 0, 255);
                usernameTxt.alignment = TextAnchor.MiddleRight;

                exitBtnState.highlightedSprite = game2ExitPressedSprite;
                exitBtnState.pressedSprite = game2ExitPressedSprite;
                exitBtn.GetComponent<Image>().sprite = game2ExitNormalSprite;
                exitBtn.spriteState = exitBtnState;

                minBtnState.highlightedSprite = game2MinPressedSprite;
                minBtnState.pressedSprite = game2MinPressedSprite;
                minBtn.GetComponent<Image>().sprite = game2MinNormalSprite;
                minBtn.spriteState = minBtnState;

                // Overrides the alpha 0 and blocksRaycasts false set at the top of this method.
                GetComponent<CanvasGroup>().alpha = 1f;
                GetComponent<CanvasGroup>().blocksRaycasts = true;
                break;
        }
    }
    /// <summary>
    /// Reverses any SwitchGame branch: the bar is visible and clickable, exit is enabled, the key
    /// and welcome image are shown with the enabled key sprite, and the game1 look is restored. The
    /// username goes back to left alignment, which the game branches change to right.
    /// </summary>
    public void SwitchToLobby()
    {

        exitBtn.interactable = true;
        exitBtn.interactable = true;
        GetComponent<CanvasGroup>().alpha = 1f;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        amuseTxt.gameObject.SetActive(true);

        keyBtn.gameObject.SetActive(true);
        keyBtn.GetComponent<Image>().sprite = game1EnableKeySprite;
        keyBtn.GetComponent<Button>().interactable = true;
        welcomeImg.enabled = true;
        balance.GetComponent<Image>().sprite = game1BalSprite;
        balance.transform.localPosition = game1BalVector;
        // Puts the key at x = 40 while keeping its current y, the same x that game1KeyVector
        // holds.
        keyBtn.transform.localPosition = new Vector2(40, keyBtn.transform.localPosition.y);
        usernameTxt.color = new Color32(255, 255, 255, 255);
        balTxt.color = new Color32(255, 255, 255, 255);
        balChipTxt.color = new Color32(0, 0, 0, 255);
        usernameTxt.alignment = TextAnchor.MiddleLeft;

        SpriteState exitBtnState = new SpriteState();
        exitBtnState.highlightedSprite = game1ExitPressedSprite;
        exitBtnState.pressedSprite = game1ExitPressedSprite;
        exitBtn.GetComponent<Image>().sprite = game1ExitNormalSprite;
        exitBtn.spriteState = exitBtnState;

        // Sets GameController.inPlay back to 0 on return to the lobby.
        GameController.Instance.inPlay = 0;
        SpriteState minBtnState = new SpriteState();
        minBtnState.highlightedSprite = game1MinPressedSprite;
        minBtnState.pressedSprite = game1MinPressedSprite;
        minBtn.GetComponent<Image>().sprite = game1MinNormalSprite;
        minBtn.spriteState = minBtnState;
        amuseTxt.color = new Color32(255, 255, 255, 255);

        // Restores the chip text shadow to white at alpha 168, the same value the JEETO branch
        // sets.
        balChipTxt.gameObject.GetComponent<Shadow>().effectColor = new Color32(255, 255, 255, 168);
    }
}
