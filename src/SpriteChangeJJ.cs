/*
 * Switches an Image between an Animator animation and a static sprite. Start takes the sprite from
 * GameJoker's normalSprite, and PlayAnimation enables the animator and schedules SpriteChange five
 * seconds later, which disables it and restores the sprite in opaque white.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteChangeJJ : MonoBehaviour {
    public Sprite currentSprite;
    GameJoker gj;

    private void Start() {
        GetComponent<Animator>().enabled = false;
        gj = UIManager.Instance.game.GetComponent<GameJoker>();
        currentSprite = gj.normalSprite;
        GetComponent<Image>().sprite = currentSprite;
        GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void SpriteChange() {
        GetComponent<Animator>().enabled = false;
        GetComponent<Image>().sprite = currentSprite;
        GetComponent<Image>().color = new Color32(255, 255, 255, 255);
    }

    public void PlayAnimation() {
        GetComponent<Animator>().enabled = true;
        this.Invoke("SpriteChange", 5);
    }
}
