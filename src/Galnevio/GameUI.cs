/*
 * Pushes session values (user name, balance, room id, countdown, chips in play and the open or
 * closed state of input) onto whichever game screen UIManager currently shows. Every update method
 * except UpdateUserName reads UIManager.Instance.gameType and picks that type's component on
 * UIManager.Instance.game. It then writes to that component's Text or Image fields, mostly only
 * after checking that the game object exists and is active. Start has to run first: it publishes
 * the static instance and fetches the GameController used by the button handlers and by the
 * hideTimer and allowBetting checks. UpdateMsg and EnableBlocker both drive the same blocker
 * images that cover the game's buttons.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Galnevio
{
    /// <summary>
    /// Reached through the static Instance property. It keeps no game state besides the two labels
    /// and the controller reference, so each update rebuilds the shown value from its argument
    /// alone and does not remember values dropped while no game is active.
    /// </summary>
    public class GameUI : MonoBehaviour
    {
        //--------------------------------------------------
        // Variables
        //--------------------------------------------------
        public Text txtUserName;
        /// <summary>
        /// Shared balance label. UpdateBalance writes it for every game type before any per-game
        /// forwarding. It and txtUserName are public, so Unity serializes them and they are wired
        /// in the scene rather than found in code.
        /// </summary>
        public Text txtBalance;

        /// <summary>
        /// Filled in Start and null before that, so the two button handlers, the hideTimer checks
        /// in UpdateTimer and the allowBetting checks in UpdateMsg all depend on Start having run.
        /// </summary>
        GameController gameController;
        /// <summary>
        /// Assigned in Start rather than Awake, so GameUI.Instance returns null to any caller that
        /// runs before this component's first Start; a second GameUI in the scene would replace it
        /// with whichever one started last.
        /// </summary>
        static GameUI instance;


        //--------------------------------------------------
        // Methods
        //--------------------------------------------------
        public static GameUI Instance { get { return instance; } }

        // Use this for initialization
        void Start()
        {
            instance = this;
            // Finds the object by its exact name. If no object with that name exists, Find returns
            // null and the GetComponent call throws, so renaming the camera object breaks this
            // lookup.
            gameController = GameObject.Find("Main Camera").GetComponent<GameController>();
        }


        public void OnDisconnectButtonClick()
        {
            // Forwards the click with no checks of its own; what disconnecting does is left to
            // GameController.
            gameController.Disconnect();
        }

        public void OnClearButtonClick()
        {
            // Passes false as the only argument; its meaning is defined by
            // GameController.SendClearRequest.
            gameController.SendClearRequest(false);
        }

        public void UpdateUserName(String name)
        {
            txtUserName.text = name;
        }

        /// <summary>
        /// Writes the shared label first, then hands the same value, as a decimal string, to the
        /// game component that keeps its own balance display.
        /// </summary>
        public void UpdateBalance(Int32 bal)
        {
            txtBalance.text = Convert.ToString(bal);
            // This local is named instance like the static field, so inside this method instance
            // means the UIManager singleton, not this GameUI; the other update methods use the
            // same shadowing.
            UIManager instance = UIManager.Instance;
            switch (instance.gameType)
            {
                // JEETO and DOUBLE_CHANCE_P forward nothing, and a type with no case here, such as
                // LC12, behaves the same way: only txtBalance changes for them.
                case UIManager.GameType.JEETO:
                    break;
                case UIManager.GameType.GameS2W_P:
                    // These forwarding calls have no null or activeSelf guard, so for these types
                    // they rely on instance.game being assigned when a balance arrives.
                    instance.game.GetComponent<GameSpinPrint>().UpdateBalance(Convert.ToString(bal));
                    break;
                case UIManager.GameType.GameS2W2_P:
                    instance.game.GetComponent<GameSpin2>().UpdateBalance(Convert.ToString(bal));
                    break;
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    break;
                case UIManager.GameType.GameJJ:
                    instance.game.GetComponent<GameJoker>().UpdateBalance(Convert.ToString(bal));
                    break;
                case UIManager.GameType.RT1:
                    instance.game.GetComponent<GameR>().UpdateBalance(bal.ToString());
                    break;
                case UIManager.GameType.RT2:
                    instance.game.GetComponent<GameR2>().UpdateBalance(bal.ToString());
                    break;
                case UIManager.GameType.RT3:
                    instance.game.GetComponent<GameR3>().UpdateBalance(bal.ToString());
                    break;
            }
        }

        /// <summary>
        /// Each case splits the id at its midpoint, inserts a short per-game tag, and shows the
        /// result in the active game's room label. Each case has its own copy of the split, so a
        /// change to the format has to be repeated in every case.
        /// </summary>
        public void UpdateRoomID(String roomid)
        {
            UIManager instance = UIManager.Instance;
            Text txtRoomId;
            switch (instance.gameType)
            {
                case UIManager.GameType.JEETO:
                    // Worked example: for "1234" index is 2, giving "12TC34"; for "12345" index is
                    // 2 as well, so the longer half goes right and the result is "12TC345". roomid
                    // must not be null, because Length is read before anything else.
                    if (roomid.Length >= 2)
                    {
                        int index;
                        index = roomid.Length / 2;
                        String roomid1 = roomid.Substring(0, index);
                        String roomid2 = roomid.Substring(index, roomid.Length - index);
                        roomid = roomid1 + "TC" + roomid2;
                    }
                    else {
                        // Length 0 or 1 skips the split and appends the tag, so "7" becomes "7TC"
                        // and an empty id becomes just "TC".
                        roomid = roomid + "TC";
                    }
                    // Null when no game object is assigned or it is inactive; the formatted id is
                    // then thrown away and nothing keeps it for later display.
                    txtRoomId = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<Game>().txtRoomID : null;
                    if (txtRoomId != null)
                    {
                        txtRoomId.text = roomid;
                    }
                    break;

                case UIManager.GameType.GameS2W_P:

                    if (roomid.Length >= 2)
                    {
                        int index;
                        index = roomid.Length / 2;
                        String roomid1 = roomid.Substring(0, index);
                        String roomid2 = roomid.Substring(index, roomid.Length - index);
                        // Same midpoint split as JEETO, with SW as the tag: "1234" becomes
                        // "12SW34".
                        roomid = roomid1 + "SW" + roomid2;
                    }
                    else
                    {
                        roomid = roomid + "SW";
                    }
                    txtRoomId = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpinPrint>().txtRoomID : null;
                    if (txtRoomId != null)
                    {
                        txtRoomId.text = roomid;
                    }
                    break;
                case UIManager.GameType.GameS2W2_P:

                    if (roomid.Length >= 2)
                    {
                        int index;
                        index = roomid.Length / 2;
                        String roomid1 = roomid.Substring(0, index);
                        String roomid2 = roomid.Substring(index, roomid.Length - index);
                        // GameS2W2_P uses the same SW tag as GameS2W_P, so the two spin screens
                        // show ids in an identical form.
                        roomid = roomid1 + "SW" + roomid2;
                    }
                    else
                    {
                        roomid = roomid + "SW";
                    }
                    txtRoomId = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpin2>().txtRoomID : null;
                    if (txtRoomId != null)
                    {
                        txtRoomId.text = roomid;
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    if (roomid.Length >= 2)
                    {
                        int index;
                        index = roomid.Length / 2;
                        String roomid1 = roomid.Substring(0, index);
                        String roomid2 = roomid.Substring(index, roomid.Length - index);
                        // DC tag with the same split, e.g. "9876" becomes "98DC76".
                        roomid = roomid1 + "DC" + roomid2;
                    }
                    else
                    {
                        roomid = roomid + "DC";
                    }
                    txtRoomId = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameDC>().txtRoomID : null;
                    if (txtRoomId != null)
                    {
                        txtRoomId.text = roomid;
                    }
                    break;
                case UIManager.GameType.RT1:
                    if (roomid.Length >= 2)
                    {
                        int index;
                        index = roomid.Length / 2;
                        String roomid1 = roomid.Substring(0, index);
                        String roomid2 = roomid.Substring(index, roomid.Length - index);
                        // The inserted tag is empty, so splitting and rejoining gives back the
                        // original id: "1234" stays "1234". The RT screens therefore show the id
                        // exactly as received.
                        roomid = roomid1 + "" + roomid2;
                    }
                    else
                    {
                        roomid = roomid + "";
                    }
                    txtRoomId = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR>().txtRoomID : null;
                    if (txtRoomId != null)
                    {
                        txtRoomId.text = roomid;
                    }
                    break;
                case UIManager.GameType.RT2:
                    if (roomid.Length >= 2)
                    {
                        int index;
                        index = roomid.Length / 2;
                        String roomid1 = roomid.Substring(0, index);
                        String roomid2 = roomid.Substring(index, roomid.Length - index);
                        roomid = roomid1 + "" + roomid2;
                    }
                    else
                    {
                        roomid = roomid + "";
                    }
                    txtRoomId = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR2>().txtRoomID : null;
                    if (txtRoomId != null)
                    {
                        txtRoomId.text = roomid;
                    }
                    break;
                case UIManager.GameType.RT3:
                    if (roomid.Length >= 2)
                    {
                        int index;
                        index = roomid.Length / 2;
                        String roomid1 = roomid.Substring(0, index);
                        String roomid2 = roomid.Substring(index, roomid.Length - index);
                        roomid = roomid1 + "" + roomid2;
                    }
                    else
                    {
                        roomid = roomid + "";
                    }
                    txtRoomId = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR3>().txtRoomID : null;
                    if (txtRoomId != null)
                    {
                        txtRoomId.text = roomid;
                    }
                    break;
                case UIManager.GameType.LC12:
                    if (roomid.Length >= 2)
                    {
                        int index;
                        index = roomid.Length / 2;
                        String roomid1 = roomid.Substring(0, index);
                        String roomid2 = roomid.Substring(index, roomid.Length - index);
                        // LC tag with the same split, e.g. "123" gives index 1 and becomes
                        // "1LC23".
                        roomid = roomid1 + "LC" + roomid2;
                    }
                    else
                    {
                        roomid = roomid + "LC";
                    }
                    txtRoomId = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameLC12>().txtRoomID : null;
                    if (txtRoomId != null)
                    {
                        txtRoomId.text = roomid;
                    }
                    break;
            }
        }

        /// <summary>
        /// sec is formatted and coloured per game type. Within a case the 6..15 band is tested
        /// before the ≤5 band, so reordering the if chain would change which colour wins at values
        /// such as 5. Values outside every band leave the previous colour in place.
        /// </summary>
        public void UpdateTimer(Int32 sec)
        {
            UIManager instance = UIManager.Instance;
            Text txtTimer;
            String minutes, seconds;
            switch (instance.gameType)
            {
                case UIManager.GameType.JEETO:
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<Game>().txtTimer : null;
                    if (txtTimer != null)
                    {
                        // D2 pads to at least two digits: 7 shows as "07", while 120 keeps all
                        // three digits.
                        txtTimer.text = sec.ToString("D2");
                        // Bands: 6..15 gets the warning colour, anything at or below 5 (including
                        // 0 or a negative value) gets red, and 16..90 gets the normal colour.
                        // Above 90 no branch matches and the colour is left unchanged.
                        if (sec <= 15 && sec > 5)
                        {
                            txtTimer.color = new Color32(255, 157, 6, 255);
                        }
                        else if (sec <= 5)
                        {
                            txtTimer.color = new Color32(255, 0, 0, 255);
                        }
                        else if (sec <= 90)
                        {
                            txtTimer.color = new Color32(244, 208, 16, 255);
                        }
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameDC>().txtTimer : null;
                    if (txtTimer != null)
                    {
                        // sec / 60 is already integer division, so Floor leaves it unchanged. For
                        // 125 this gives minutes "02" and seconds "05", shown as "02:05".
                        minutes = Mathf.Floor(sec / 60).ToString("00");
                        seconds = Mathf.Floor(sec % 60).ToString("00");

                        txtTimer.text = minutes + ":" + seconds;

                        // Fraction of 180 already elapsed: sec 45 gives (180 - 45) / 180 = 0.75,
                        // and sec 180 gives 0. A sec above 180 makes the value negative.
                        float ts = ((180) - (float)sec);
                        // Reading UIManager.Instance.game directly works here because txtTimer is
                        // only non-null when game exists and is active.
                        UIManager.Instance.game.GetComponent<GameDC>().UpdateTimerBar(ts / (180));

                        // Text and background change together: 6..15 are both yellow, ≤5 are both
                        // red, and 16..180 show white text on a green background. Above 180 both
                        // keep their colours.
                        if (sec <= 15 && sec > 5)
                        {
                            txtTimer.color = Color.yellow;
                            UIManager.Instance.game.GetComponent<GameDC>().timerBg.color = Color.yellow;
                        }
                        else if (sec <= 5)
                        {
                            txtTimer.color = Color.red;
                            UIManager.Instance.game.GetComponent<GameDC>().timerBg.color = Color.red;
                        }
                        else if (sec <= 180)
                        {
                            txtTimer.color = Color.white;
                            UIManager.Instance.game.GetComponent<GameDC>().timerBg.color = Color.green;
                        }
                    }
                    break;
                case UIManager.GameType.GameJJ:
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameJoker>().txtTimer : null;
                    if (txtTimer != null)
                    {
                        // Same D2 padding and the same three bands as JEETO, using the built-in
                        // yellow, red and green colours.
                        txtTimer.text = sec.ToString("D2");
                        if (sec <= 15 && sec > 5)
                        {
                            txtTimer.color = Color.yellow;
                        }
                        else if (sec <= 5)
                        {
                            txtTimer.color = Color.red;
                        }
                        else if (sec <= 90)
                        {
                            txtTimer.color = Color.green;
                        }
                    }
                    break;
                case UIManager.GameType.GameS2W_P:
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpinPrint>().txtTimer : null;
                    // While the controller's hideTimer is set, neither the label, the bar nor the
                    // blink is touched, so the label keeps whatever it last showed.
                    if (!gameController.hideTimer)
                    {
                        // Fires only on exactly 16, so a run of updates that skips from 17 to 15
                        // never starts the blink.
                        if (sec == 16)
                        {
                            UIManager.Instance.game.GetComponent<GameSpinPrint>().EnableTimerBlink();
                        }
                       if (txtTimer != null)
                        {
                            // Minutes use format "0", so they are not padded and the separator has
                            // spaces: 75 shows as "1 : 15", unlike DC's "01:15".
                            minutes = Mathf.Floor(sec / 60).ToString("0");
                            seconds = Mathf.Floor(sec % 60).ToString("00");
                            txtTimer.text = minutes + " : " + seconds;

                            // Passes the raw seconds, not a fraction; any scaling is left to
                            // GameSpinPrint.UpdateTimerBar.
                            UIManager.Instance.game.GetComponent<GameSpinPrint>().UpdateTimerBar(sec);
                        }
                    }
                    break;
                case UIManager.GameType.GameS2W2_P:
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpin2>().txtTimer : null;


                    if (txtTimer != null)
                    {
                        txtTimer.text = sec.ToString();
                        // The f suffix forces float division: sec 103 gives 1 and sec 51 gives
                        // about 0.495. With an int divisor, every sec below 103 would come out as
                        // 0.
                        UIManager.Instance.game.GetComponent<GameSpin2>().UpdateTimerBar(sec / 103f);

                    }
                    break;
                case UIManager.GameType.RT1:
                    // The RT components name their label TimerTxt, not txtTimer; the same guard
                    // applies.
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR>().TimerTxt : null;
                    if (!gameController.hideTimer)
                    {
                        if (sec == 16)
                        {
                            UIManager.Instance.game.GetComponent<GameR>().EnableTimerBlink();
                        }
                        if (txtTimer != null)
                        {
                            // Plain number without padding or colour changes: 7 shows as "7".
                            // Progress gets the raw seconds.
                            txtTimer.text = sec.ToString();
                            UIManager.Instance.game.GetComponent<GameR>().TimerProgress(sec);
                        }
                    }
                    break;
                case UIManager.GameType.RT2:
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR2>().TimerTxt : null;
                    // The image gets the same active-game guard as the text. The RT2 case ignores
                    // hideTimer and never triggers a blink.
                    Image timerimage = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR2>().TimerImage : null;

                    if (timerimage != null)
                    {
                        // Bands: 11..20 yellowish, ≤10 red and 21..90 green. The image is
                        // recoloured even when the text label was not found.
                        if (sec <= 20 && sec > 10)
                        {
                            timerimage.color = new Color32(255, 255, 60, 216);
                        }
                        else if (sec <= 10)
                        {
                            timerimage.color = new Color32(255, 4, 9, 216);
                        }
                        else if (sec <= 90)
                        {
                            timerimage.color = new Color32(60, 239, 54, 216);
                        }
                    }
                    if (txtTimer != null)
                    {
                        txtTimer.text = sec.ToString();
                        UIManager.Instance.game.GetComponent<GameR2>().TimerProgress(sec);
                    }
                    break;
                case UIManager.GameType.RT3:
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR3>().TimerTxt : null;
                    if (!gameController.hideTimer)
                    {
                        // Unlike GameS2W_P and RT1, the blink here also requires the text label to
                        // have been found.
                        if (sec == 16 && txtTimer != null)
                        {
                            UIManager.Instance.game.GetComponent<GameR3>().EnableTimerBlink();
                        }
                        if (txtTimer != null)
                        {
                            // Same unpadded minute format as GameS2W_P, so 75 shows as "1 : 15".
                            minutes = Mathf.Floor(sec / 60).ToString("0");
                            seconds = Mathf.Floor(sec % 60).ToString("00");

                            txtTimer.text = minutes + " : " + seconds;
                            UIManager.Instance.game.GetComponent<GameR3>().TimerProgress(sec);
                        }
                    }
                    break;
                case UIManager.GameType.LC12:
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameLC12>().txtTimer : null;
                    if (txtTimer != null)
                    {
                        minutes = Mathf.Floor(sec / 60).ToString("00");
                        seconds = Mathf.Floor(sec % 60).ToString("00");

                        txtTimer.text = minutes + ":" + seconds;

                        // The final else has no upper bound, so every value above 15 gets the
                        // default colour, unlike the 90 and 180 limits in the other cases.
                        if (sec <= 15 && sec > 5)
                        {
                            txtTimer.color = Color.yellow;
                        }
                        else if (sec <= 5)
                        {
                            txtTimer.color = Color.red;
                        }
                        else
                        {
                            txtTimer.color = new Color(0, 255, 255, 255);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Every case writes the value as a plain decimal to its game's txtInPlay label. The cases
        /// differ only in component type. A missing or inactive game, or a type with no case, means
        /// the value is simply dropped.
        /// </summary>
        public void UpdateInPlayChips(Int32 inp)
        {
            UIManager instance = UIManager.Instance;
            Text txtInPlay;
            switch (instance.gameType)
            {
                case UIManager.GameType.JEETO:
                    txtInPlay = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<Game>().txtInPlay : null;
                    if (txtInPlay != null)
                    {
                        txtInPlay.text = Convert.ToString(inp);
                    }
                    break;
                case UIManager.GameType.GameS2W_P:
                    txtInPlay = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpinPrint>().txtInPlay : null;
                    if (txtInPlay != null)
                    {
                        txtInPlay.text = Convert.ToString(inp);
                    }
                    break;
                case UIManager.GameType.GameS2W2_P:
                    txtInPlay = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpin2>().txtInPlay : null;
                    if (txtInPlay != null)
                    {
                        txtInPlay.text = Convert.ToString(inp);
                    }
                    break;
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    txtInPlay = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameDC>().txtInPlay : null;
                    if (txtInPlay != null)
                    {
                        txtInPlay.text = Convert.ToString(inp);
                    }
                    break;
                case UIManager.GameType.GameJJ:
                    txtInPlay = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameJoker>().txtInPlay : null;
                    if (txtInPlay != null)
                    {
                        txtInPlay.text = Convert.ToString(inp);
                    }
                    break;
                case UIManager.GameType.RT1:
                    txtInPlay = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR>().txtInPlay : null;
                    if (txtInPlay != null)
                    {
                        txtInPlay.text = Convert.ToString(inp);
                    }
                    break;
                case UIManager.GameType.RT2:
                    txtInPlay = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR2>().txtInPlay : null;
                    if (txtInPlay != null)
                    {
                        txtInPlay.text = Convert.ToString(inp);
                    }
                    break;
                case UIManager.GameType.RT3:
                    txtInPlay = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR3>().txtInPlay : null;
                    if (txtInPlay != null)
                    {
                        txtInPlay.text = Convert.ToString(inp);
                    }
                    break;
                case UIManager.GameType.LC12:
                    txtInPlay = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameLC12>().txtInPlay : null;
                    if (txtInPlay != null)
                    {
                        txtInPlay.text = Convert.ToString(inp);
                    }
                    break;
            }
        }

        /// <summary>
        /// flag true hides the blocker images and, for most types, plays a sound; flag false shows
        /// the blockers. The status text comes from Constants and depends on the game type, and
        /// Blink runs after the switch for every type.
        /// </summary>
        public void UpdateMsg(Boolean flag)
        {
            UIManager instance = UIManager.Instance;
            Text txtTimer;
            Image ButtonBlocker, buttonBlocker2;
            switch (instance.gameType)
            {
                case UIManager.GameType.JEETO:
                    // All three lookups share the same active-game guard and are null when it
                    // fails.
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<Game>().txtTimer : null;
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<Game>().ButtonBlocker : null;
                    buttonBlocker2 = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<Game>().buttonBlocker2 : null;
                    instance.UpdateStatusMsg(flag ? Constants.PLACE_YOUR_CHIPS : Constants.NO_MORE_PLAY);

                    // On false, the timer recolour and both blockers depend only on txtTimer being
                    // found, and the blockers are assumed present whenever it is. The header
                    // blocker is shown regardless.
                    if (!flag)
                    {
                        if (txtTimer != null)
                        {
                            txtTimer.color = Color.red;
                            ButtonBlocker.gameObject.SetActive(true);
                            buttonBlocker2.gameObject.SetActive(true);
                        }
                        instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(true);
                    }
                    else
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BETS);
                        // Blink also runs after the switch, so this path calls it twice in one
                        // update.
                        UIManager.Instance.Blink();
                        instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(false);
                        if (txtTimer != null)
                        {
                            // Same colour UpdateTimer uses for JEETO's 16..90 band, so the timer
                            // returns to its normal look when input reopens.
                            txtTimer.color = new Color32(244, 208, 16, 255);
                            ButtonBlocker.gameObject.SetActive(false);
                            buttonBlocker2.gameObject.SetActive(false);
                        }
                    }

                    break;
                case UIManager.GameType.GameS2W_P:
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpinPrint>().txtTimer : null;
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpinPrint>().ButtonBlocker : null;
                    buttonBlocker2 = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpinPrint>().buttonBlocker2 : null;

                    // The status text changes only while the controller allows betting; otherwise
                    // the previous message stays. On false the message is cleared to empty rather
                    // than replaced.
                    if (gameController.allowBetting) { 
                        instance.UpdateStatusMsg(flag ? Constants.YOUR_MIN_BET : string.Empty);
                    }

                    if (!flag)
                    {
                        ButtonBlocker.gameObject.SetActive(true);
                        buttonBlocker2.gameObject.SetActive(true);
                    }
                    else
                    {
                        ButtonBlocker.gameObject.SetActive(false);
                        buttonBlocker2.gameObject.SetActive(false);
                    }
                    break;
                case UIManager.GameType.GameS2W2_P:
                    // GameS2W2_P has a single blocker and no timer handling here; the sound plays
                    // only on the true path.
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpin2>().ButtonBlocker : null;
                    instance.UpdateStatusMsg(flag ? Constants.PLACE_YOUR_CHIPS : Constants.NO_MORE_PLAY);

                    if (!flag)
                    {
                        ButtonBlocker.gameObject.SetActive(true);
                    }
                    else
                    {
                        ButtonBlocker.gameObject.SetActive(false);
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BETS);
                    }

                    break;
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    txtTimer = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameDC>().txtTimer : null;
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameDC>().ButtonBlocker : null;
                    buttonBlocker2 = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameDC>().buttonBlocker2 : null;
                    instance.UpdateStatusMsg(flag ? Constants.PLACE_YOUR_CHIPS : Constants.NO_MORE_PLAY);

                    if (!flag)
                    {
                        // Background colours match UpdateTimer's DC scheme: red while blocked,
                        // green when reopened.
                        UIManager.Instance.game.GetComponent<GameDC>().timerBg.color = Color.red;
                        ButtonBlocker.gameObject.SetActive(true);
                        buttonBlocker2.gameObject.SetActive(true);
                    }
                    else
                    {
                        UIManager.Instance.game.GetComponent<GameDC>().timerBg.color = Color.green;
                        ButtonBlocker.gameObject.SetActive(false);
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BETS);

                         
                        buttonBlocker2.gameObject.SetActive(false);
                    }

                    break;
                case UIManager.GameType.GameJJ:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameJoker>().ButtonBlocker : null;
                    buttonBlocker2 = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameJoker>().buttonBlocker2 : null;
                    instance.UpdateStatusMsg(flag ? Constants.PLACE_YOUR_CHIPS : Constants.NO_MORE_PLAY);

                    if (!flag)
                    {
                        ButtonBlocker.gameObject.SetActive(true);
                        buttonBlocker2.gameObject.SetActive(true);
                    }
                    else
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLACE_BETS);
                        ButtonBlocker.gameObject.SetActive(false);
                        buttonBlocker2.gameObject.SetActive(false);
                    }

                    break;
                case UIManager.GameType.RT1:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR>().ButtonBlocker : null;
                    if (gameController.allowBetting)
                    {
                        // Same allowBetting gate and empty-on-false rule as GameS2W_P.
                        instance.UpdateStatusMsg(flag ? Constants.YOUR_MIN_BET : string.Empty);
                    }

                    if (!flag)
                    {
                        ButtonBlocker.gameObject.SetActive(true);
                    }
                    else
                    {
                        ButtonBlocker.gameObject.SetActive(false);
                    }

                    break;
                case UIManager.GameType.RT2:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR2>().ButtonBlocker : null;

                    // RT2 sets no status message, and on true it plays PLAY_PLEASE instead of
                    // PLACE_BETS.
                    if (!flag)
                    {
                        ButtonBlocker.gameObject.SetActive(true);
                    }
                    else
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.PLAY_PLEASE);
                        ButtonBlocker.gameObject.SetActive(false);
                    }

                    break;
                case UIManager.GameType.RT3:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR3>().ButtonBlocker : null;
                    // RT3 updates the status on every call, with no allowBetting gate, and clears
                    // it to empty on false.
                    instance.UpdateStatusMsg(flag ? Constants.PLEASE_YOUR_MIN_BET : string.Empty);

                    if (!flag)
                    {
                        ButtonBlocker.gameObject.SetActive(true);
                    }
                    else
                    {
                        ButtonBlocker.gameObject.SetActive(false);
                    }

                    break;
                case UIManager.GameType.LC12:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameLC12>().ButtonBlocker : null;
                    buttonBlocker2 = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameLC12>().buttonBlocker2 : null;
                    instance.UpdateStatusMsg(flag ? Constants.PLACE_YOUR_CHIPS : Constants.NO_MORE_PLAY);

                    if (!flag)
                    {
                        ButtonBlocker.gameObject.SetActive(true);
                        buttonBlocker2.gameObject.SetActive(true);
                    }
                    else
                    {
                        ButtonBlocker.gameObject.SetActive(false);
                        buttonBlocker2.gameObject.SetActive(false);
                    }
                    break;
            }
            // Runs for every game type, including any type with no case above.
            UIManager.Instance.Blink();
        }

        /// <summary>
        /// Sets the same blockers as UpdateMsg from a plain flag, with no status text, sound or
        /// colour change. It first collects that type's images, then applies the flag to the header
        /// blocker and to whichever images were found.
        /// </summary>
        public void EnableBlocker(Boolean enabled)
        {
            // Starts as null, so a type with a single blocker, or a type with no case, leaves
            // buttonBlocker2 null and the later check skips it.
            Image ButtonBlocker = null;
            Image buttonBlocker2 = null;
            UIManager instance = UIManager.Instance;
            switch (instance.gameType)
            {
                case UIManager.GameType.JEETO:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<Game>().ButtonBlocker : null;
                    buttonBlocker2 = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<Game>().buttonBlocker2 : null;
                    break;
                case UIManager.GameType.GameS2W_P:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpinPrint>().ButtonBlocker : null;
                    buttonBlocker2 = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpinPrint>().buttonBlocker2 : null;
                    break;
                case UIManager.GameType.GameS2W2_P:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameSpin2>().ButtonBlocker : null;
                    break;
                case UIManager.GameType.DOUBLE_CHANCE_P:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameDC>().ButtonBlocker : null;
                    buttonBlocker2 = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameDC>().buttonBlocker2 : null;
                    break;
                case UIManager.GameType.GameJJ:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameJoker>().ButtonBlocker : null;
                    buttonBlocker2 = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameJoker>().buttonBlocker2 : null;
                    break;
                case UIManager.GameType.RT1:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR>().ButtonBlocker : null;
                    break;
                case UIManager.GameType.RT2:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR2>().ButtonBlocker : null;
                    break;
                case UIManager.GameType.RT3:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameR3>().ButtonBlocker : null;
                    break;
                case UIManager.GameType.LC12:
                    ButtonBlocker = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameLC12>().ButtonBlocker : null;
                    buttonBlocker2 = (instance.game != null && instance.game.activeSelf) ? instance.game.GetComponent<GameLC12>().buttonBlocker2 : null;
                    break;
            }
            // The header blocker is set first and without a check, for every game type.
            instance.header.GetComponent<Header>().headerButtonBlocker.SetActive(enabled);
            // Unity's implicit bool conversion is false for null and for destroyed objects, so a
            // missing or inactive game just skips these two steps.
            if (ButtonBlocker)
            {
                ButtonBlocker.gameObject.SetActive(enabled);
            }
            if (buttonBlocker2)
            {
                buttonBlocker2.gameObject.SetActive(enabled);
            }
        }
    }
}
