/*
 * Animates a highlight running around the number cards, then hands the result to
 * GameLC12.HighlightWonNumber with the card it stopped on.
 */
using System.Collections;
using UnityEngine;

public class SpinPanelLC : MonoBehaviour
{
    // child 0 is the grid of the 12 number cards, in the order of GameLC12.betButtonKeys
    public int rounds = 3;
    public float stepTime = 0.05f;

    public void StartSpin(string luckyNo, int totalWon, int psv)
    {
        // Stopping first lets a new spin replace one still running; Spin then shows every card and
        // resets its scale.
        StopAllCoroutines();
        StartCoroutine(Spin(luckyNo, totalWon, psv));
    }

    IEnumerator Spin(string luckyNo, int totalWon, int psv)
    {
        GameLC12 game = UIManager.Instance.game.GetComponent<GameLC12>();
        Transform grid = transform.GetChild(0);
        foreach (Transform card in grid)
        {
            card.gameObject.SetActive(true);
            card.localScale = new Vector3(1f, 1f, 1f);
        }

        // a light runs over the cards, slowing down, and stops on the lucky one
        int steps = rounds * grid.childCount + game.getCurrentIndex(luckyNo);
        // With rounds 3, 12 cards and a lucky index of 5, steps is 41: i runs 0..41 and ends on
        // card 41 % 12 = 5, each step waiting 0.05 s at first and rising to 0.15 s at the end.
        for (int i = 0; i <= steps; i++)
        {
            grid.GetChild((i + grid.childCount - 1) % grid.childCount).localScale = new Vector3(1f, 1f, 1f);
            grid.GetChild(i % grid.childCount).localScale = new Vector3(1.2f, 1.2f, 1f);
            float slow = (float)i / steps;
            yield return new WaitForSeconds(stepTime * (1f + 2f * slow * slow));
        }
        yield return new WaitForSeconds(1f);

        Transform winCard = grid.GetChild(steps % grid.childCount);
        winCard.localScale = new Vector3(1f, 1f, 1f);
        game.HighlightWonNumber(luckyNo, totalWon, winCard.gameObject, psv);
    }
}
