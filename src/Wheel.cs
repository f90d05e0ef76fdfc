/*
 * Drives the center wheel's animator, a coin particle burst and the multiplier badge image
 * (powerSpinImg) that shows the spin's power value. Awake creates the coin particles under the
 * center wheel and starts the timer animation. ShowPowerModeOnSpin and ScalePowerModeOnSpin both
 * map a power value of 2–5 to a sprite and tween the badge, the first to full size and the second
 * to a shrunken corner pose. ShowPowerModeOnSpin also stores the mode and value it was given.
 * ShowPowerModeOnReset reads that stored mode to decide whether to restart a looping pulse on the
 * badge and the result text, so the two must be called in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wheel : MonoBehaviour
{

    public GameObject centerWheel;
    public Sprite[] powerValSprite;

    public Image powerSpinImg;

    public GameObject coinPSPrefab;

    public ParticleSystem coinPS {get;set;}

    private bool firstRun;

    /// <summary>
    /// Written only by ShowPowerModeOnSpin, so their values come from the latest spin.
    /// </summary>
    private bool prevSpinMode;
    private int prevSpinValue;


    void Awake()
    {
        firstRun = true;
        Animator m_Animator = centerWheel.GetComponent<Animator>();

        // The particle object is created from the prefab rather than placed in the scene. It
        // starts hidden, sits at the wheel's center at two-thirds scale, and is destroyed in
        // OnDestroy.
        coinPS = Instantiate(coinPSPrefab).GetComponent<ParticleSystem>();
        coinPS.gameObject.SetActive(false);
        coinPS.transform.SetParent(centerWheel.transform);
        coinPS.transform.localPosition = new Vector3(0,0,0);
        coinPS.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
        m_Animator.Play("TripleChanceTimer");

    }


    public void StartCenterWheelRotation(string clip)
    {
        Animator m_Animator = centerWheel.GetComponent<Animator>();

        // A transition time of zero makes the animator jump straight to the named state with no
        // blend.
        m_Animator.CrossFade(clip, 0f);
    }


    public void StopCenterWheelRotation(string clip)
    {
        Animator m_Animator = centerWheel.GetComponent<Animator>();
        m_Animator.CrossFade(clip, 0f);
    }

    public void Reset()
    {

    }


    public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType)
    {
    }


    public void CancelTweens()
    {
        powerSpinImg.gameObject.SetActive(false);
        // The tweened image is assumed to be the first child of centerWheel; it fades to
        // transparent over 0.3 seconds after its running tweens are cancelled.
        var img = centerWheel.transform.GetChild(0).GetComponent<Image>();

        LeanTween.cancel(img.GetComponent<RectTransform>());
        LeanTween.alpha(img.GetComponent<RectTransform>(), 0, 0.3f);
    }


    public void ThrowCoins()
    {
        coinPS.gameObject.SetActive(true);
        coinPS.Play();
        // Every call restarts the particle burst and plays the coin sound once.
        AudioManager.Instance.PlayEffects(AudioManager.Effects.COIN_ANIMATION);

    }


    public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType)
    {



        // Cancelling first stops looping pulses started by ShowPowerModeOnReset, so they cannot
        // fight the fixed position set below.
        LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());

        LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);


        UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
        powerSpinImg.gameObject.SetActive(true);

        UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0f, 30f, 0);
    }



    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType)
    {
        // Only a previous spin in power mode restarts the effect; after a normal spin, nothing
        // changes here.
        if (prevSpinMode)
        {
            powerSpinImg.transform.localPosition = new Vector3(0f, 24f, 0);
            UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0f, 24f, 0);



            powerSpinImg.color = new Color(255, 255, 255, 0);
            powerSpinImg.transform.localScale = new Vector3(1, 1, 1);
            LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
            LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);

            // Ping-pong with int.MaxValue loops keeps the result text shrinking to zero and back,
            // and the badge fading in and out, until LeanTween.cancel is called on them.
            LeanTween.scale(UIManager.Instance.GetResultTxt().gameObject, new Vector3(0f, 0f, 0f), 1f).setLoopPingPong(int.MaxValue);

            LeanTween.alpha(powerSpinImg.GetComponent<RectTransform>(), 1f, 1f).setLoopPingPong(int.MaxValue);
        }
    }


    public void ShowPowerModeOnSpin(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType)
    {
        prevSpinMode = powerSpinMode;
        prevSpinValue = powerSpinValue;

        // NONE stays in place if power mode is on with a value outside 2–5. Then no sprite case
        // matches, and the badge keeps its previous sprite.
        PowerSpinType powerSpinType = PowerSpinType.NONE;

        LeanTween.cancel(powerSpinImg.rectTransform);

        powerSpinImg.gameObject.SetActive(false);

        powerSpinImg.color = new Color32(255, 255, 255, 255);

        if (powerSpinMode)
        {
            switch (powerSpinValue)
            {
                case 2:
                    powerSpinType = PowerSpinType.TWOX;
                    break;
                case 3:
                    powerSpinType = PowerSpinType.THREE_X;
                    break;
                case 4:
                    powerSpinType = PowerSpinType.FOUR_X;
                    break;
                case 5:
                    powerSpinType = PowerSpinType.FIVE_X;
                    break;
            }

            // Sprite slots 0–3 hold the 2x–5x badges and slot 4 holds the normal badge, so
            // powerValSprite needs at least five entries.
            switch (powerSpinType)
            {
                case PowerSpinType.N:
                    powerSpinImg.sprite = powerValSprite[4];
                    break;
                case PowerSpinType.TWOX:
                    powerSpinImg.sprite = powerValSprite[0];
                    break;
                case PowerSpinType.THREE_X:
                    powerSpinImg.sprite = powerValSprite[1];
                    break;
                case PowerSpinType.FOUR_X:
                    powerSpinImg.sprite = powerValSprite[2];
                    break;
                case PowerSpinType.FIVE_X:
                    powerSpinImg.sprite = powerValSprite[3];
                    break;
            }
        }
        else
        {
            powerSpinType = PowerSpinType.N;
            powerSpinImg.sprite = powerValSprite[4];
        }


        // Over 0.1 seconds the badge grows to full size, rises to local y 24 and becomes opaque.
        LeanTween.scale(powerSpinImg.rectTransform, new Vector3(1f, 1f, 1f), 0.1f);

        LeanTween.moveLocalY(powerSpinImg.gameObject, 24f, 0.1f);
        LeanTween.alpha(powerSpinImg.gameObject, 1f, 0.1f);
        powerSpinImg.gameObject.SetActive(true);
    }


    public void ScalePowerModeOnSpin(UIManager.GameType gameType, int powerSpinValue, bool powerSpinMode)
    {
        PowerSpinType powerSpinType = PowerSpinType.NONE;

        // The cancel is repeated after the sprite is chosen, just before the new tweens start.
        LeanTween.cancel(powerSpinImg.rectTransform);
        if (powerSpinMode)
        {
            switch (powerSpinValue)
            {
                case 2:
                    powerSpinType = PowerSpinType.TWOX;
                    break;
                case 3:
                    powerSpinType = PowerSpinType.THREE_X;
                    break;
                case 4:
                    powerSpinType = PowerSpinType.FOUR_X;
                    break;
                case 5:
                    powerSpinType = PowerSpinType.FIVE_X;
                    break;
            }

            switch (powerSpinType)
            {
                case PowerSpinType.N:
                    powerSpinImg.sprite = powerValSprite[4];
                    break;
                case PowerSpinType.TWOX:
                    powerSpinImg.sprite = powerValSprite[0];
                    break;
                case PowerSpinType.THREE_X:
                    powerSpinImg.sprite = powerValSprite[1];
                    break;
                case PowerSpinType.FOUR_X:
                    powerSpinImg.sprite = powerValSprite[2];
                    break;
                case PowerSpinType.FIVE_X:
                    powerSpinImg.sprite = powerValSprite[3];
                    break;
            }
        }
        else
        {
            powerSpinType = PowerSpinType.N;

            powerSpinImg.sprite = powerValSprite[4];
        }

        LeanTween.cancel(powerSpinImg.rectTransform);

        powerSpinImg.color = new Color(255, 255, 255, 255);

        // Over 0.3 seconds the badge shrinks to 40% and moves to local (0, -7.5).
        LeanTween.scale(powerSpinImg.GetComponent<RectTransform>(), new Vector3(0.4f, 0.4f, 0.4f), 0.3f);

        LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(0, -7.5f, 0), 0.3f);
    }

    void OnDestroy()
    {
        Debug.Log("wheel ps destroyed");
        // The particle object was instantiated in Awake, so it is destroyed here together with the
        // wheel.
        if (coinPS != null)
        {
            Destroy(coinPS.gameObject);
        }
    }



}
