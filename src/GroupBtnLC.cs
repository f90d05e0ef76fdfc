using System.Collections.Generic;
using System.Linq;
using Galnevio;
using Sfs2X.Entities.Data;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A group button of LC12 ("R1".."R3"): a chip on it goes on each of its ConnectButtons (ButtonLC12), a right click takes
/// its last chips back, and child(1).child(0) shows what it has placed while all its buttons hold it
/// </summary>
public class GroupBtnLC : MonoBehaviour, IPointerClickHandler
{
    //The ButtonLC12 seats a chip of the group goes on
    public string[] ConnectButtons;
    //true: its buttons differ by the first digit of their seat, false: by the second (childBetValue is indexed by that digit)
    public bool row;
    //group chips on each of its buttons
    public int[] childBetValue;
    public int GroupbetCount;
    public List<int> chipValueHistory = new List<int>();

    private GameController gameController;

    void Start()
    {
        childBetValue = new int[ConnectButtons.Length];
        GroupbetCount = 0;
        chipValueHistory.Clear();
        gameController = GameController.Instance;
        GameManager.clearbtnGLC.Add(this);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            Undo();
        }
        else if (eventData.button == PointerEventData.InputButton.Left)
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            GameLC12 game = UIManager.Instance.game.GetComponent<GameLC12>();
            gameController.SendBetArrayRequest(4, row, 0, name, game.OnError);
            game.EnablePlayButton(UIManager.ButtonType.REPEAT, false);
        }
    }

    // Takes the group's chip back from each of its buttons where it is the last chip placed
    void Undo()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Music.UNDO);
        ISFSArray seatData = new SFSArray();
        foreach (string key in ConnectButtons)
        {
            ButtonLC12 button = GameObject.Find(key).GetComponent<ButtonLC12>();
            if (button.groupBetCount > 0 && button.parentName[button.groupBetCount - 1] == name)
            {
                button.groupBetCount -= 1;
                button.parentName.RemoveAt(button.groupBetCount);
                childBetValue[Index(key)] -= 1;

                ISFSObject chipData = new SFSObject();
                chipData.PutText("seat", key);
                chipData.PutInt("bet", button.betHistory.LastOrDefault());
                seatData.AddSFSObject(chipData);
            }
        }

        if (seatData.Count > 0)
        {
            GroupbetCount -= 1;
            if (chipValueHistory.Count > 0)
            {
                chipValueHistory.RemoveAt(chipValueHistory.Count - 1);
            }
            gameController.SendUndoGroupBetRequest(seatData);
            UpdateTotalAmount();
        }
    }

    public void clearV()
    {
        for (int i = 0; i < childBetValue.Length; i++)
        {
            childBetValue[i] = 0;
        }
        GroupbetCount = 0;
        chipValueHistory.Clear();
    }

    public void UpdateTotalAmount()
    {
        int total = GetTotalAmount();
        transform.GetChild(1).GetChild(0).GetComponent<Text>().text = total > 0 ? total.ToString() : string.Empty;
    }

    // The chips placed through the group, while each of its buttons still holds a chip of it
    int GetTotalAmount()
    {
        foreach (string key in ConnectButtons)
        {
            if (!gameController.seatBetDict.ContainsKey(key) || childBetValue[Index(key)] <= 0)
            {
                return 0;
            }
        }
        return chipValueHistory.Sum();
    }

    // The index of a button in childBetValue: the digit of its seat by which the group's buttons differ
    int Index(string key)
    {
        return int.Parse(row ? key.Substring(0, 1) : key.Substring(1, 1));
    }

    void OnDestroy()
    {
        GameManager.clearbtnGLC.Remove(this);
    }
}
