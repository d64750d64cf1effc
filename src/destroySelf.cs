/*
 * Despawns obstacles left behind and plays one hit sound and effect when the player's "right_leg"
 * or "body" touches them. Static flags shared by all instances work as a cooldown per sound type,
 * so several obstacles of the same kind cannot play it together. Each hit sets its flag and
 * invokes a callback after the clip length plus two seconds, which clears the flag unless the game
 * has failed. Update removes the object once the body is 30 units past it and no callback is
 * pending.
 */
using UnityEngine;

public enum SoundType
{
    none,
    menSound,
    womenSound,
    ironTouchSound,
    carBreakSound,
    powerUp,
    coin
}

public class destroySelf : MonoBehaviour {

    public SoundType soundType;
    /// <summary>
    /// Static, so one hit on any obstacle of a type silences that type on every other obstacle
    /// until the callback clears it.
    /// </summary>
    public static bool isPlayingMenSound = false;
    public static bool isPlayingWomenSound = false;
    public static bool isPlayingIronSound = false;
    public static bool isPlayingCarSound = false;
    /// <summary>
    /// Static and set once, so only the first enabled object with a sound type clears the flags.
    /// </summary>
    public static bool isResetFirstTime = false;

    

    void Update()
    {
        // Obstacles despawn once the player body is more than 30 units to their right, and not
        // before a sound cooldown invoked on them has ended.
        if(GameManager.instance.getPlayerBody().transform.position.x > transform.position.x + 30f && !IsInvoking())
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        // Clears flags that a failed run left set, since the done callbacks skip clearing them
        // after failure.
        if (soundType != SoundType.none && !isResetFirstTime)
        {
            isResetFirstTime = true;
            resetStaticSoundValues();
        }
    }

    void resetStaticSoundValues()
    {
        isPlayingCarSound = false;
        isPlayingIronSound = false;
        isPlayingMenSound = false;
        isPlayingWomenSound = false;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.name == "right_leg" || coll.gameObject.name == "body")
        {
            switch (soundType)
            {
                case SoundType.menSound:
                    if (!isPlayingMenSound)
                    {
                        isPlayingMenSound = true;
                        Sound_Manager.instance.play_men_sound();
                        // Invoke runs on this object, so Update keeps the object until the
                        // callback has run.
                        Invoke("menSoundDone", Sound_Manager.instance.getMenSoundLength() + 2f);
                        // The effect spawns at the colliding player part's position and rotation,
                        // not at the obstacle.
                        Instantiate(Power.instance.char_person_collide_effect , coll.gameObject.transform.position , coll.gameObject.transform.rotation);
                    }
                    break;
                case SoundType.womenSound:
                    if (!isPlayingWomenSound)
                    {
                        isPlayingWomenSound = true;
                        Sound_Manager.instance.play_women_sound();
                        Invoke("womenSoundDone", Sound_Manager.instance.getWomenSoundLength() + 2f);
                        Instantiate(Power.instance.char_person_collide_effect , coll.gameObject.transform.position , coll.gameObject.transform.rotation);

                    }
                    break;
                case SoundType.ironTouchSound:
                    if (!isPlayingIronSound)
                    {
                        isPlayingIronSound = true;
                        Sound_Manager.instance.play_ironTouch_sound();
                        Invoke("ironSoundDone", Sound_Manager.instance.getIronSoundLength() + 2f);
                        Instantiate(Power.instance.obstracle_collide_effect, coll.gameObject.transform.position, coll.gameObject.transform.rotation);
                    }
                    break;
                case SoundType.carBreakSound:
                    if (!isPlayingCarSound)
                    {
                        isPlayingCarSound = true;
                        Sound_Manager.instance.play_carBreak_sound();
                        Invoke("carBreakSoundDone", Sound_Manager.instance.getCarBreakSoundLength() + 2f);
                        Instantiate(Power.instance.obstracle_collide_effect , coll.gameObject.transform.position , coll.gameObject.transform.rotation);
                    }
                    break;
            }
            
        }
    }

    /// <summary>
    /// Leaving the flag set after failure stops repeated hit sounds while the fail sequence plays.
    /// </summary>
    void menSoundDone()
    {
        if(!GameManager.isGameFail)
        isPlayingMenSound = false;
    }

    void womenSoundDone()
    {
        if (!GameManager.isGameFail)
            isPlayingWomenSound = false;
    }

    void ironSoundDone()
    {
        if (!GameManager.isGameFail)
            isPlayingIronSound = false;
    }

    void carBreakSoundDone()
    {
        if (!GameManager.isGameFail)
            isPlayingCarSound = false;
    }
}
