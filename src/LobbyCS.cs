using UnityEngine;
using UnityEngine.UI;
using Galnevio;

/// <summary>
/// Lobby screen: one button per game, named after its room (TC1, DC1, STW1, ...).
/// Shows the games assigned to the user; a click joins that game's room.
/// </summary>
public class LobbyCS : MonoBehaviour
{
    public Button[] gameButtons = new Button[0];

    // Show the bulletin board on the next lobby entry (set after each (re)login).
    public bool showBanner;

    void Start()
    {
        foreach (Button gameButton in gameButtons)
        {
            string roomName = gameButton.name;
            gameButton.onClick.AddListener(() => OnGameSelected(roomName));
        }
    }

    public void OnLobbyJoined()
    {
        UIManager.Instance.RestLoginAndLobby(false, true);
        UIManager.Instance.EnableHeader(true);
        UIManager.Instance.header.GetComponent<Header>().SwitchToLobby();
        foreach (Button gameButton in gameButtons)
        {
            gameButton.gameObject.SetActive(GameController.Instance.assginedGames.Contains(gameButton.name));
        }
        if (showBanner)
        {
            UIManager.Instance.bulletinBoard.GetComponent<BulletinBoard>().Enable(true);
            showBanner = false;
        }
    }

    public void OnGameSelected(string roomName)
    {
        UIManager.Instance.gameLoader.SetActive(true);
        SFSConnect.Instance.JoinRoom(roomName);
    }
}
