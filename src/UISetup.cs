using System.Collections.Generic;
using System.Linq;
using Galnevio;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Number seat of TC, DC and STW: places chips on its seat and keeps their history for undo
/// </summary>
public class UISetup : MonoBehaviour, IPointerClickHandler
{
    [HideInInspector]
    public string seat;

    public bool redBtn;

    public LinkedList<int> betHistory = new LinkedList<int>();

    void Start()
    {
        seat = name;
        GameManager.clearbtn.Add(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
            GameController.Instance.SendBetRequest(seat, OnError);
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            if (betHistory.Count > 0)
            {
                GameController.Instance.SendClearSingleBetRequest(betHistory.Last.Value, seat);
            }
            AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
        }
    }

    public void OnError(System.Exception e)
    {
        if (e is NotEnoughCoinsException)
        {
            UIManager.Instance.UpdateStatusMsg(Constants.NOT_ENOUGH_POINTS);
        }
        else if (e is MaxLimitReachedException)
        {
            UIManager.Instance.UpdateStatusMsg(Constants.MAX_LIMIT_REACHED);
        }
        UIManager.Instance.Blink();
    }

    /// <summary>
    /// removes all chips; the seat gets its normal sprite back (also after a win highlight)
    /// </summary>
    public void clear(bool timeOver = false)
    {
        betHistory.Clear();
        SetSprite(redBtn ? UIManager.Instance.redImg : UIManager.Instance.greenImg);

        GameController gameController = GameController.Instance;
        if (gameController.seatBetDict.Count <= 0)
        {
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, false);
            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, gameController.previousBet.Count > 0);
        }
    }

    /// <summary>
    /// called when the last chip is taken back; chip is what remains on the seat
    /// </summary>
    public void OnUndo(int chip)
    {
        betHistory.RemoveLast();
        valueUpdates(chip, true);
        if (betHistory.Count <= 0)
        {
            GameController.Instance.seatBetDict.Remove(seat);
            clear();
        }
    }

    /// <summary>
    /// shows the seat's total stake chip; undo: a chip was taken back; initBet: a stake already sent (not undoable)
    /// </summary>
    public void valueUpdates(int chip, bool undo = false, bool initBet = false)
    {
        if (chip <= 0)
        {
            clear();
            return;
        }
        SetSprite(redBtn ? UIManager.Instance.redSelectedImg : UIManager.Instance.greenSelectedImg);
        if (initBet)
        {
            return;
        }
        if (!undo)
        {
            betHistory.AddLast(chip - betHistory.Sum());
        }
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.DOUBLE, true);
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.CLEAR, true);
        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.BET, true);
        UIManager.Instance.SwitchDouble(true);
    }

    // STW screens have no seat sprites in UIManager
    void SetSprite(Sprite sprite)
    {
        if (sprite != null)
        {
            GetComponent<Image>().sprite = sprite;
        }
    }

    void OnDestroy()
    {
        GameManager.clearbtn.Remove(this);
    }
}
