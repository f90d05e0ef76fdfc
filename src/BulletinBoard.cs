using UnityEngine;

/// <summary>
/// Lobby notice board: shown in the lobby tab, hidden while a game is in front.
/// </summary>
public class BulletinBoard : MonoBehaviour
{
    public void Enable(bool enable)
    {
        gameObject.SetActive(enable);
    }
}
