using System.Collections;
using UnityEngine;

public class WheelR1 : MonoBehaviour
{
    // number ring: SpinWheelnew.gameItemNumber maps a number (00 = 37) to its pocket, which it turns to the top
    public SpinWheelnew numberWheel;

    // ball: orbits the ring on its own (Ball.Update) from "no more bets" until it is dropped into the pocket
    public Ball ball;

    public float spinTime = 5f;

    // ball distance from the centre in the pocket, relative to its orbit
    public float pocketScale = 0.75f;

    public void Reset()
    {
        StopAllCoroutines();
        ball.enabled = true;
    }

    public void SpinWheel(string luckyNo, int totalWon)
    {
        // "00" is ring number 37; any other text that is not an integer makes int.Parse throw.
        int number = luckyNo == "00" ? 37 : int.Parse(luckyNo);
        // Stops a drop still running so two coroutines never place the ball at once.
        StopAllCoroutines();
        SpinNumberRing(number);
        StartCoroutine(DropBall());
    }

    protected virtual void SpinNumberRing(int number)
    {
        numberWheel.drawnNumber = number;
        numberWheel.startRotation(number.ToString(), 1);
    }

    IEnumerator DropBall()
    {
        // Ball.Update stops orbiting it while this places it; Reset turns it back on.
        ball.enabled = false;
        Vector3 pos = ball.transform.localPosition;
        // Angle from the top, inverse of PlaceBall: x over height, y over width.
        float from = Mathf.Atan2(pos.x / ball.height, pos.y / ball.width) * Mathf.Rad2Deg;
        // three more turns, ending at the top where the ring brings the lucky pocket
        float to = (Mathf.Floor(from / 360f) + 4) * 360f;
        float timer = 0f;
        while (timer < spinTime)
        {
            // Cubic ease-out: halfway through the time the ball has covered 0.875 of the angle.
            float t = 1f - Mathf.Pow(1f - timer / spinTime, 3);
            PlaceBall(Mathf.Lerp(from, to, t), Mathf.Lerp(1f, pocketScale, t));
            timer += Time.deltaTime;
            yield return null;
        }
        // The loop can end short of t = 1, so the end position is set exactly.
        PlaceBall(to, pocketScale);
        UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
    }

    void PlaceBall(float angle, float scale)
    {
        float rad = angle * Mathf.Deg2Rad;
        ball.transform.localPosition = new Vector3(Mathf.Sin(rad) * ball.height * scale, Mathf.Cos(rad) * ball.width * scale, 0f);
    }
}
