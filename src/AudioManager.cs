using UnityEngine;

/// <summary>
/// Plays the button sounds (Music), the game effects (Effects) and the spoken roulette numbers,
/// and holds the wheel clips that UIManager hands to GameController.wheelSpinSound.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public enum Music
    {
        BUTTON,
        CHIPS,
        UNDO,
    }

    public enum Effects
    {
        COIN_ANIMATION,
        FINAL_CHANCE,
        NO_MORE_BET,
        NO_MORE_BET_2,
        NO_WIN_R,
        PLACE_BETS,
        PLAY_PLEASE,
        SEC30,
        WHEEL2,
        WIN,
        WIN_JJ,
        WIN_R,
    }

    public static AudioManager Instance { get; private set; }

    public AudioSource musicSource;
    public AudioSource effectsSource;

    // Indexed by Music, by Effects and by the number (37 stands for "00").
    public AudioClip[] musicClips = new AudioClip[3];
    public AudioClip[] effectClips = new AudioClip[12];
    public AudioClip[] numberClips = new AudioClip[38];

    public AudioClip wheelSoundClipTC, wheelSoundClipJJ, wheelFD, wheelR, wheelR2, wheelR3, spinLC12;

    void Awake()
    {
        Instance = this;
    }

    public void PlayMusic(Music music)
    {
        Play(musicSource, musicClips[(int)music]);
    }

    public void PlayEffects(Effects effect)
    {
        Play(effectsSource, effectClips[(int)effect]);
    }

    public void PlayNumberSounds(int number)
    {
        Play(effectsSource, numberClips[number]);
    }

    /// <summary>
    /// Mute(true) stops what is playing (GameController.StopGame). Sound on/off itself is the
    /// AudioSources' enabled state, which Header.Mute switches on every source.
    /// </summary>
    public void Mute(bool mute)
    {
        if (mute)
        {
            musicSource.Stop();
            effectsSource.Stop();
        }
    }

    void Play(AudioSource source, AudioClip clip)
    {
        source.clip = clip;
        source.Play();
    }
}
