/*
 * Runs the coin burst and the power-spin badge around the centre wheel. Awake creates the coin
 * particle system under centerWheel, hidden until ThrowCoins, and OnDestroy removes it. Across a
 * round the badge is set up before the spin, shrunk on the spin, shown with the result text after
 * it and pulsed on reset; the reset pulse runs only if the last ScalePowerModeOnSpin call was in
 * power mode, and CancelTweens stops the tweens and hides the badge and coins.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelSTW : MonoBehaviour
{
    public GameObject centerWheel;
    /// <summary>
    /// Needs at least five entries, since SetPowerSprite reads up to index 4.
    /// </summary>
    public Sprite[] powerValSprite;

    public Image powerSpinImg;

    public GameObject coinPSPrefab;

    public ParticleSystem coinPS { get; set; }

    private bool prevSpinMode;

    void Awake()
    {
        coinPS = Instantiate(coinPSPrefab).GetComponent<ParticleSystem>();
        coinPS.gameObject.SetActive(false);
        coinPS.transform.SetParent(centerWheel.transform);
        coinPS.transform.localPosition = new Vector3(0, 0, 0);
        coinPS.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
    }

    public void StartCenterWheelRotation(string clip)
    {
        // A zero fade time jumps straight to the named Animator state.
        centerWheel.GetComponent<Animator>().CrossFade(clip, 0f);
    }

    public void CancelTweens()
    {
        coinPS.gameObject.SetActive(false);
        LeanTween.cancel(powerSpinImg.rectTransform);
        LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);
        // The reset pulse can leave the result text at any scale, so it is set back to 1.
        UIManager.Instance.GetResultTxt().transform.localScale = new Vector3(1f, 1f, 1f);
        powerSpinImg.gameObject.SetActive(false);
    }

    public void ThrowCoins()
    {
        coinPS.gameObject.SetActive(true);
        coinPS.Play();
        AudioManager.Instance.PlayEffects(AudioManager.Effects.COIN_ANIMATION);
    }

    // sprite for 2x..5x, powerValSprite[4] for a normal spin (as Wheel)
    void SetPowerSprite(int powerSpinValue, bool powerSpinMode)
    {
        if (powerSpinMode && powerSpinValue >= 2 && powerSpinValue <= 5)
        {
            // Value 3 takes index 1, while value 6, or any value outside power mode, takes index
            // 4.
            powerSpinImg.sprite = powerValSprite[powerSpinValue - 2];
        }
        else
        {
            powerSpinImg.sprite = powerValSprite[4];
        }
    }

    public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode)
    {
        SetPowerSprite(powerSpinValue, powerSpinMode);
        powerSpinImg.gameObject.SetActive(powerSpinMode);
    }

    public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
    {
        prevSpinMode = powerSpinMode;
        LeanTween.cancel(powerSpinImg.rectTransform);
        SetPowerSprite(powerSpinValue, powerSpinMode);
        // Alpha goes back to 1 because the reset pulse fades the badge in and out; the badge shows
        // on every spin, with the normal sprite outside power mode.
        powerSpinImg.color = new Color(1f, 1f, 1f, 1f);
        powerSpinImg.gameObject.SetActive(true);

        LeanTween.scale(powerSpinImg.rectTransform, new Vector3(0.4f, 0.4f, 0.4f), 0.3f);
        LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(0, -7.5f, 0), 0.3f);
    }

    public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode)
    {
        LeanTween.cancel(powerSpinImg.rectTransform);
        LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);

        UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
        powerSpinImg.gameObject.SetActive(true);

        // The result text sits at y 30 after the spin and is moved to y 24 on a power-mode reset.
        UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0f, 30f, 0);
    }

    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode)
    {
        coinPS.gameObject.SetActive(false);
        if (prevSpinMode)
        {
            powerSpinImg.transform.localPosition = new Vector3(0f, 24f, 0);
            powerSpinImg.transform.localScale = new Vector3(1, 1, 1);
            powerSpinImg.color = new Color(1f, 1f, 1f, 0f);
            UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0f, 24f, 0);

            LeanTween.cancel(powerSpinImg.rectTransform);
            LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);
            // These pulses loop until a later cancel: the result text shrinks to nothing and back
            // each second while the badge fades in and out.
            LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject, new Vector3(0f, 0f, 0f), 1f).setLoopPingPong(int.MaxValue);
            LeanTween.alpha(powerSpinImg.rectTransform, 1f, 1f).setLoopPingPong(int.MaxValue);
        }
    }

    void OnDestroy()
    {
        if (coinPS != null)
        {
            Destroy(coinPS.gameObject);
        }
    }
}
