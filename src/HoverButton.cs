/*
 * Turns a button into a chip selector. A click makes its value GameController's current chip and
 * marks it selected, while sound, scaling and highlight placement differ for each game type read
 * from UIManager. In most game types, selecting also clears the selected flag and scale of the
 * other chips, so only one stays marked. Update keeps the game's chip highlight on the selected
 * chip for GameJJ and RT3. The pointer handlers enlarge chips on hover in JEETO and shrink
 * unselected ones when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Galnevio;

public class HoverButton : HandCursorButton, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Value passed to SelectChip on click and stored as GameController.curChip.
    /// </summary>
    public int chips;
    /// <summary>
    /// Set by SelectChip on this chip or a sibling; it keeps the enlarged scale after the pointer
    /// leaves and lets Update move the highlight.
    /// </summary>
    public bool selected { get; set; }

    void Start()
    {
        // The lambda reads chips at click time, so a change to chips after Start still applies.
        GetComponent<Button>().onClick.AddListener(() =>
        {
            SelectChip(chips);
        });
    }

    // Update is called once per frame
    void Update()
    {
        // Re-pinning every frame keeps the highlight on the chip even if the chip moves; other
        // game types place their highlight once in SelectChip.
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.GameJJ:
                if (selected)
                {
                    UIManager.Instance.game.GetComponent<GameJoker>().chipHighlight.localPosition = this.transform.localPosition;
                    return;
                }
                break;
            case UIManager.GameType.RT3:
                if (selected)
                {
                    UIManager.Instance.game.GetComponent<GameR3>().chipHightLight.localPosition = this.transform.localPosition;
                    return;
                }
                break;
        }
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.JEETO:
                // Only JEETO reacts to hover, scaling the chip to 1.2, the same size SelectChip
                // gives the chosen chip.
                base.OnPointerEnter(eventData); this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                break;
            default:
                break;
        }
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Runs for every game type; a selected chip keeps its size, so the pointer leaving doesn't
        // undo the selection.
        base.OnPointerExit(eventData);
        if (!selected)
        {
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }
    /// <summary>
    /// chip is normally this button's chips field, passed in by the click listener. Game types with
    /// no case do nothing and leave curChip unchanged.
    /// </summary>
    public void SelectChip(int chip)
    {
        switch (UIManager.Instance.gameType)
        {
            case UIManager.GameType.JEETO:
                {
                    AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                    // Every sibling must carry a HoverButton here, because this loop reads it
                    // without the null check used in the other branches.
                    int siblingCount = transform.parent.childCount;
                    for (int i = 0; i < siblingCount; i++)
                    {
                        transform.parent.GetChild(i).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                    }
                    GameController.Instance.curChip = chip;
                    this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    this.selected = true;
                }
                break;

            case UIManager.GameType.DOUBLE_CHANCE_P:
                {
                    AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                    int siblingCount = transform.parent.childCount;
                    for (int i = 0; i < siblingCount; i++)
                    {
                        transform.parent.GetChild(i).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        if (transform.parent.GetChild(i).GetComponent<HoverButton>())
                            transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                    }
                    GameController.Instance.curChip = chip;
                    // DOUBLE_CHANCE_P keeps the chip at normal size and instead shows GameDC's
                    // chipHighLight at the chip's world position.
                    this.transform.localScale = new Vector3(1f, 1f, 1f);
                    UIManager.Instance.game.GetComponent<GameDC>().chipHighLight.SetActive(true);
                    UIManager.Instance.game.GetComponent<GameDC>().chipHighLight.transform.position = transform.position;
                    this.selected = true;
                }
                break;
            // This branch leaves the siblings' scale and selected flags as they are; GameSpinPrint
            // places the highlight.
            case UIManager.GameType.GameS2W_P:
                {
                    int siblingCount = transform.parent.childCount;
                    GameController.Instance.curChip = chip;
                    UIManager.Instance.game.GetComponent<GameSpinPrint>().SetChipHighLightPos(this.transform);
                    this.selected = true;
                }
                break;
            case UIManager.GameType.GameS2W2_P:
                {
                    this.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                    // The REMOVE play button is enabled only when at least one seat bet is
                    // recorded; with an empty seatBetDict the button is left as it is.
                    if (GameController.Instance.seatBetDict.Count > 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REMOVE, true);
                    }
                    AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                    int siblingCount = transform.parent.childCount;
                    for (int i = 0; i < siblingCount; i++)
                    {
                        transform.parent.GetChild(i).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        if (transform.parent.GetChild(i).GetComponent<HoverButton>())
                            transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                    }
                    GameController.Instance.curChip = chip;
                    this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                    UIManager.Instance.game.GetComponent<GameSpin2>().chipHighLight.SetActive(true);
                    UIManager.Instance.game.GetComponent<GameSpin2>().chipHighLight.transform.position = transform.position;
                    this.selected = true;
                }
                break;
            case UIManager.GameType.GameJJ:
                {
                    AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                    int siblingCount = transform.parent.childCount;
                    for (int i = 0; i < siblingCount; i++)
                    {
                        transform.parent.GetChild(i).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        if (transform.parent.GetChild(i).GetComponent<HoverButton>())
                            transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                    }
                    GameController.Instance.curChip = chip;
                    this.transform.localScale = new Vector3(1f, 1f, 1f);
                    this.selected = true;
                }
                break;
            // RT1 and RT2 only move the game's highlight and set curChip; selected is not set, so
            // OnPointerExit resets the scale to 1.
            case UIManager.GameType.RT1:
                UIManager.Instance.game.GetComponent<GameR>().SetChipHighLightPos(this.transform);
                GameController.Instance.curChip = chip;
                break;
            case UIManager.GameType.RT2:
                UIManager.Instance.game.GetComponent<GameR2>().SetChipHighLightPos(this.transform);
                GameController.Instance.curChip = chip;
                break;
            case UIManager.GameType.RT3:
                // RT3 resets only the chips listed in GameR3.selectedChip, each of which must
                // carry a HoverButton, then enlarges this one; Update afterwards keeps
                // chipHightLight on it.
                GameController.Instance.curChip = chip;
                foreach (var ch in UIManager.Instance.game.GetComponent<GameR3>().selectedChip)
                {
                    ch.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    ch.GetComponent<HoverButton>().selected = false;
                }
                this.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                UIManager.Instance.game.GetComponent<GameR3>().SetChipHighLightPos(this.transform);
                this.selected = true;
                break;
            case UIManager.GameType.LC12:
                {
                    AudioManager.Instance.PlayMusic(AudioManager.Music.CHIPS);
                    int siblingCount = transform.parent.childCount;
                    for (int i = 0; i < siblingCount; i++)
                    {
                        transform.parent.GetChild(i).transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                        if (transform.parent.GetChild(i).GetComponent<HoverButton>())
                            transform.parent.GetChild(i).GetComponent<HoverButton>().selected = false;
                    }
                    GameController.Instance.curChip = chip;
                    // LC12 enlarges x and y to 1.2 but keeps z at 1.
                    this.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
                    this.selected = true;
                }
                break;
        }
    }
}
