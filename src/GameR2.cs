using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Roulette RT2: the number ring turns through spinScriptCS, a second ring through secondSpinWheel.
public class GameR2 : GameR
{
    public Button exitBtn;
    public SpinWheelnew spinScriptCS;
    public SecondSpinWheel secondSpinWheel;

    List<GameObject> winChips = new List<GameObject>();

    public override void Init()
    {
        InitPlay();
        exitBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayMusic(AudioManager.Music.BUTTON);
            UIManager.Instance.header.GetComponent<Header>().CloseTripleChance();
        });
        EnableWinLabel(false);
    }

    public void EnableExitButton(bool enable)
    {
        exitBtn.interactable = enable;
    }

    // the seat buttons can be played from reset until the timer runs out
    public void EnableTimedButtons(bool enable)
    {
        foreach (Transform container in new Transform[] { buttonContainer, leftButtonContainer, midButtonContainer, rightButtonContainer })
        {
            foreach (Button button in container.GetComponentsInChildren<Button>(true))
            {
                button.interactable = enable;
            }
        }
        if (enable)
        {
            foreach (GameObject chip in winChips)
            {
                Destroy(chip);
            }
            winChips.Clear();
        }
    }

    public void EnableWinLabel(bool enable)
    {
        winText.gameObject.SetActive(enable);
    }

    // the stake left on a winning seat (or group) is shown there as a chip until the next round
    public void CreateWinChips(string seat, int chips, bool isGroup)
    {
        GameObject chip = Instantiate(betChipPrefab);
        chip.transform.SetParent(buttonContainer.parent);
        chip.transform.localScale = new Vector3(1f, 1f, 1f);
        chip.transform.position = GameObject.Find(seat).transform.position;
        chip.GetComponentInChildren<Text>().text = chips.ToString();
        winChips.Add(chip);
    }

    // RT2 shows the number and the win marker in GameController.res; only INFO is given back here
    public override void HighLightWonNumber(string number, int totalWon, int s, int d, int t)
    {
        EnablePlayButton(UIManager.ButtonType.INFO, true);
    }

    void OnDestroy()
    {
        foreach (GameObject chip in winChips)
        {
            Destroy(chip);
        }
    }
}
