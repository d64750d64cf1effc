/*
 * Owns one AudioSource on its own GameObject and exposes a static instance for other scripts.
 * Music methods swap the source's clip and restart it. Effect methods call PlayOneShot with a
 * fixed volume scale per sound, so effects layer over the music. soundOn and soundOff mute that
 * same source, swap the icon on the sound button's first child and save the choice through
 * Prefrences.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sound_Manager : MonoBehaviour
{
    AudioSource audioSource;
    AudioListener audioListener;
    [HideInInspector]
    public Button soundBtn;
    public Sprite soundOnSprite, soundOffSprite;

    public static Sound_Manager instance;
    /// <summary>
    /// Static and true by default; only soundOn and soundOff change it.
    /// </summary>
    public static bool isSound = true;

    [HideInInspector]
    public AudioClip btnClickSound, menSound, womenSound, deathSound, ironTouchSound, carBreakSound, airCraftSound,
       powerUpSound, coinSound, createRopeSound, destroyRopeSound, menu_music, gamePlay_music;



    #region MonoBehaviourMethods
    // Use this for initialization
    void Awake()
    {
        instance = this;

        audioListener = gameObject.GetComponent<AudioListener>();
        audioSource = gameObject.GetComponent<AudioSource>();
    }
    #endregion


    public void play_menu_music()
    {
        // Play restarts from the beginning even when the same clip is already playing.
        audioSource.clip = menu_music;
        audioSource.Play();
    }

    public void play_gamePlay_music()
    {
        audioSource.clip = gamePlay_music;
        audioSource.Play();
    }


    #region PublicMethods
    /// <summary>
    /// soundBtn is hidden from the inspector, so code must assign it before this runs, including
    /// the call made from Prefrences.Awake.
    /// </summary>
    public void soundOn()
    {
        isSound = true;
        // Muting the shared source also silences every one-shot effect, not just the music.
        audioSource.mute = false;
        soundBtn.transform.GetChild(0).GetComponent<Image>().sprite = soundOnSprite;
        Prefrences.instance.setSoundPref(isSound);
    }

    public void soundOff()
    {
        isSound = false;
        audioSource.mute = true;
        soundBtn.transform.GetChild(0).GetComponent<Image>().sprite = soundOffSprite;
        Prefrences.instance.setSoundPref(isSound);
    }

    public void play_Button_sound()
    {
        // The second argument scales this shot relative to the source's own volume; 1 is full
        // volume and 0.3 is thirty percent.
        audioSource.PlayOneShot(btnClickSound, 1);
    }

    public void play_men_sound()
    {
        audioSource.PlayOneShot(menSound, 0.8f);
    }

    public void play_women_sound()
    {
        audioSource.PlayOneShot(womenSound, 0.5f);
    }

    public void play_death_sound()
    {
        audioSource.PlayOneShot(deathSound, 1);
    }
    public void play_ironTouch_sound()
    {
        audioSource.PlayOneShot(ironTouchSound, 0.8f);
    }

    public void play_carBreak_sound()
    {
        audioSource.PlayOneShot(carBreakSound, 0.8f);
    }

    public void play_coin_sound()
    {
        audioSource.PlayOneShot(coinSound, 0.7f);
    }

    public void play_powerUps_sound()
    {
        audioSource.PlayOneShot(powerUpSound, 1);
    }

    public void play_airCraft_sound()
    {
        audioSource.PlayOneShot(airCraftSound, 0.6f);
    }

    public void play_createRope_sound()
    {
        audioSource.PlayOneShot(createRopeSound, 0.3f);
    }

    public void play_destroyRope_sound()
    {
        audioSource.PlayOneShot(destroyRopeSound, 0.3f);
    }
    #endregion

    /// <summary>
    /// Clip lengths in seconds.
    /// </summary>
    public float getMenSoundLength()
    {
        return menSound.length;
    }

    public float getWomenSoundLength()
    {
        return womenSound.length;
    }

    public float getIronSoundLength()
    {
        return ironTouchSound.length;
    }

    public float getCarBreakSoundLength()
    {
        return carBreakSound.length;
    }
}
