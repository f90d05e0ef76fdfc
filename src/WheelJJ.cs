/*
 * Controls the wheel's visuals: the centre wheel Animator, a coin particle effect, a power-spin
 * badge image and the two children of GameJoker's Result transform. Awake creates the coin effect
 * under the centre wheel and hides the badge, and OnDestroy destroys that effect.
 * ScalePowerModeOnSpin stores the mode and value it shows, and ShowPowerModeOnReset reads that
 * stored mode to decide whether to start endless pulsing tweens. CancelTweens stops those tweens
 * and puts the badge and Result children back. Power values 2 through 5 map to powerValSprite 0
 * through 3, and index 4 is used when power mode is off.
 */
using UnityEngine;
using Galnevio;

public class WheelJJ : MonoBehaviour {
    public Sprite[] powerValSprite;
    public GameObject centerWheel;
    public ParticleSystem centreWheelHit { get; set; }
    private bool firstRun;
    public GameObject coinPSPrefab;
    public ParticleSystem coinPS { get; set; }
    public UnityEngine.UI.Image powerSpinImg;
    public Animator animator;
    /// <summary>
    /// Mode last shown by ScalePowerModeOnSpin; ShowPowerModeOnReset pulses the badge and results
    /// only while it is true.
    /// </summary>
    private bool prevSpinMode;
    private int prevSpinValue;

    /// <summary>
    /// centerWheel, coinPSPrefab (which must carry a ParticleSystem) and powerSpinImg must be
    /// assigned, since Awake dereferences all three.
    /// </summary>
    void Awake() {
        animator = centerWheel.GetComponent<Animator>();
        firstRun = true;


        // The coin effect is a separate instance, kept inactive under the centre wheel at its
        // origin and two-thirds scale until ThrowCoins turns it on.
        coinPS = Instantiate(coinPSPrefab).GetComponent<ParticleSystem>();
        coinPS.gameObject.SetActive(false);
        coinPS.transform.SetParent(centerWheel.transform);
        coinPS.transform.localPosition = new Vector3(0, 0, 0);
        coinPS.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);

        powerSpinImg.gameObject.SetActive(false);

        animator.Play("idle");


    }


    /// <summary>
    /// A zero-length crossfade switches to clip at once; StopCenterWheelRotation uses Play instead.
    /// </summary>
    public void StartCenterWheelRotation(string clip) {
        animator.CrossFade(clip, 0);
    }

    public void StopCenterWheelRotation(string clip) {
        animator.Play(clip);
    }

    /// <summary>
    /// Stops every tween on the two Result children and the badge, including the endless loops
    /// ShowPowerModeOnReset starts. It then hides the badge, puts it back at (0, -70) at half scale
    /// and resets the tints.
    /// </summary>
    public void CancelTweens() {
        LeanTween.cancel(UIManager.Instance.game.GetComponent<GameJoker>().Result.GetChild(0).gameObject);
        LeanTween.cancel(UIManager.Instance.game.GetComponent<GameJoker>().Result.GetChild(1).gameObject);
        powerSpinImg.gameObject.SetActive(false);
        powerSpinImg.color = new Color(255, 255, 255, 255);
        LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
        powerSpinImg.transform.localPosition = new Vector3(0, -70, 0);
        powerSpinImg.transform.localScale = new Vector3(0.5f, 0.5f, 1);

        UnityEngine.UI.Image res1 = UIManager.Instance.game.GetComponent<GameJoker>().Result.GetChild(0).GetComponent<UnityEngine.UI.Image>();
        UnityEngine.UI.Image res2 = UIManager.Instance.game.GetComponent<GameJoker>().Result.GetChild(1).GetComponent<UnityEngine.UI.Image>();
        res1.color = new Color(255, 255, 255, 255);
        res2.color = new Color(255, 255, 255, 255);
    }

    public void ThrowCoins() {
        coinPS.gameObject.SetActive(true);
        coinPS.Play();
        AudioManager.Instance.PlayEffects(AudioManager.Effects.COIN_ANIMATION);
    }
    public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType) {
    }

    public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType) {
    }

    /// <summary>
    /// The decision comes from prevSpinMode, set by ScalePowerModeOnSpin. The coin effect is hidden
    /// in every case. When power mode was on, the badge is set to full size at (0, -25) and pulses
    /// its scale to zero and back each second. Result moves to (1.5, -25), and its two children
    /// fade from transparent to opaque and back, looping int.MaxValue times until CancelTweens
    /// stops them.
    /// </summary>
    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType) {
        coinPS.gameObject.SetActive(false);
        if (prevSpinMode) {
            
            
            LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
            LeanTween.cancel(UIManager.Instance.game.GetComponent<GameJoker>().Result.GetChild(0).gameObject);
            LeanTween.cancel(UIManager.Instance.game.GetComponent<GameJoker>().Result.GetChild(1).gameObject);
            powerSpinImg.transform.localPosition = new Vector3(0, -25, 0);
            powerSpinImg.transform.localScale = new Vector3(1, 1, 1);
            LeanTween.scale(powerSpinImg.gameObject, new Vector3(0, 0, 0), 1).setLoopPingPong(int.MaxValue);

            UnityEngine.UI.Image res1 = UIManager.Instance.game.GetComponent<GameJoker>().Result.GetChild(0).GetComponent<UnityEngine.UI.Image>();
            UnityEngine.UI.Image res2 = UIManager.Instance.game.GetComponent<GameJoker>().Result.GetChild(1).GetComponent<UnityEngine.UI.Image>();
            UIManager.Instance.game.GetComponent<GameJoker>().Result.localPosition = new Vector3(1.5f, -25);
            res1.color = new Color(255, 255, 255, 0);
            res2.color = new Color(255, 255, 255, 0);
            LeanTween.alpha(res1.GetComponent<RectTransform>(), 1, 1).setLoopPingPong(int.MaxValue);
            LeanTween.alpha(res2.GetComponent<RectTransform>(), 1, 1).setLoopPingPong(int.MaxValue);

        }

    }

    /// <summary>
    /// With power mode on, a value of 4 becomes FOUR_X and shows powerValSprite[2]. A value outside
    /// 2 to 5 leaves the type at NONE, so no case matches and the sprite stays as it was. With
    /// power mode off the badge shows powerValSprite[4], so the array needs five sprites.
    /// </summary>
    public void ShowPowerModeOnSpin(UIManager.GameType gameType, bool powerSpinMode, int powerSpinValue) {
        PowerSpinType powerSpinType = PowerSpinType.NONE;
        LeanTween.cancel(powerSpinImg.rectTransform);
        powerSpinImg.color = new Color32(255, 255, 255, 255);
        if (powerSpinMode) {
            switch (powerSpinValue) {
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
            switch (powerSpinType) {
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
        } else {
            powerSpinType = PowerSpinType.N;
            powerSpinImg.sprite = powerValSprite[4];
        }

        // The badge is set to full scale, then tweened to full scale, y of -25 and full alpha over
        // 0.1 s before being made visible.
        powerSpinImg.transform.localScale = new Vector3(1, 1, 1);
        LeanTween.scale(powerSpinImg.rectTransform, new Vector3(1, 1, 1), 0.1f);
        LeanTween.moveLocalY(powerSpinImg.gameObject, -25, 0.1f);
        LeanTween.alpha(powerSpinImg.gameObject, 1, 0.1f);

        powerSpinImg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stores mode and value for ShowPowerModeOnReset, chooses the sprite with the same mapping as
    /// ShowPowerModeOnSpin, and moves Result to (1.5, -10) in both branches.
    /// </summary>
    public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType) {
        prevSpinMode = powerSpinMode;
        prevSpinValue = powerSpinValue;
        PowerSpinType powerSpinType = PowerSpinType.NONE;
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
            UIManager.Instance.game.GetComponent<GameJoker>().Result.localPosition = new Vector3(1.5f, -10);
        }
        else 
        {
            powerSpinImg.sprite = powerValSprite[4];
            UIManager.Instance.game.GetComponent<GameJoker>().Result.localPosition = new Vector3(1.5f, -10);
        }
        powerSpinImg.gameObject.SetActive(true);
        
        // Earlier tweens on the badge are cancelled before it shrinks to half scale and moves to
        // (0, -75) over 0.3 s.
        LeanTween.cancel(powerSpinImg.rectTransform);
        powerSpinImg.color = new Color(255, 255, 255, 255);

        LeanTween.scale(powerSpinImg.GetComponent<RectTransform>(), new Vector3(0.5f, 0.5f, 0.5f), 0.3f);
        LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(0, -75, 0), 0.3f);

    }

    /// <summary>
    /// The coin effect was instantiated separately in Awake, so it is destroyed explicitly here.
    /// </summary>
    void OnDestroy() {
        if (coinPS != null) {
            Destroy(coinPS.gameObject);
        }
    }
}
