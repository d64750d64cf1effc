/*
 * Runs three timed power-ups, magnet, rocket and force, as static flags with countdown timers
 * shown on sliders. Pickup code calls the set…Active methods, which refill a timer, show its
 * slider and raise its flag. LateUpdate counts each active timer down by frame time and calls the
 * matching deactivate method once it runs out. Magnet and force swap the current player's
 * character visuals, indexed by UI_Manager.currentplayer. The rocket hands control to GameManager
 * and cameraMove.
 */
using UnityEngine;
using UnityEngine.UI;

public class Power : MonoBehaviour
{

    public static Power instance = null;
    public Slider slider_megnet, slider_rocket, slider_force;
    /// <summary>
    /// Static, so other scripts read them without a reference; powerUps_trigger reads isMegnet and
    /// isRocket each frame.
    /// </summary>
    public static bool isMegnet, isRocket, isForce;

    public GameObject[] char_force_everyone, char_magnet_everyone;
    public GameObject coin_collect_effect, magnet_collect_effect, force_collect_effect, rocket_collect_effect,
        earth_collide_effect, obstracle_collide_effect, char_person_collide_effect;


    /// <summary>
    /// Seconds remaining; the public set…Time fields hold the full durations and also serve as the
    /// slider maxima.
    /// </summary>
    float MegnetTime, RocketTime, ForceTime;
    public float setMegnetTime = 10, setRocketTime = 5, setForceTime = 10;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }



    void Start()
    {
        // The magnet starts switched on with a full timer, so it runs for setMegnetTime seconds
        // from scene start without any pickup.
        isMegnet = true;

        slider_megnet.maxValue = MegnetTime = setMegnetTime;

        slider_rocket.maxValue = RocketTime = setRocketTime;

        slider_force.maxValue = ForceTime = setForceTime;

    }

    void LateUpdate()
    {

        if (isMegnet)
        {
            // The check comes before the decrement, so a timer at 0.01 with deltaTime 0.02 drops
            // to -0.01 and shows that value, and deactivation happens on the next frame.
            if (MegnetTime > 0)
            {

                MegnetTime -= Time.deltaTime;
                slider_megnet.value = MegnetTime;
            }
            else
            {
                seMegnetDeactive();
            }
        }

        if (isRocket)
        {
            if (RocketTime > 0)
            {

                RocketTime -= Time.deltaTime;
                slider_rocket.value = RocketTime;
            }
            else
            {
                setRocketDeactive();
            }
        }


        if (isForce)
        {
            if (ForceTime > 0)
            {

                ForceTime -= Time.deltaTime;
                slider_force.value = ForceTime;
            }
            else
            {
                setForceDeactive();
            }
        }
    }

    public void setMegnetActive()
    {
        MegnetTime = setMegnetTime;
        slider_megnet.value = MegnetTime;
        slider_megnet.gameObject.SetActive(true);
        isMegnet = true;

        // Magnet and force share the character slot. Turning one on hides the other's visual but
        // leaves the other's flag and timer running.
        char_magnet_everyone[UI_Manager.currentplayer].SetActive(true);
        char_force_everyone[UI_Manager.currentplayer].SetActive(false);
    }

    public void setRocketActive()
    {
        RocketTime = setRocketTime;
        slider_rocket.value = RocketTime;
        slider_rocket.gameObject.SetActive(true);
        isRocket = true;

        GameManager.instance.Rocket_Start();
        cameraMove.instance.Rocket_Render();
    }


    public void setForceActive()
    {
        ForceTime = setForceTime;
        slider_force.value = ForceTime;
        slider_force.gameObject.SetActive(true);
        isForce = true;

        char_force_everyone[UI_Manager.currentplayer].SetActive(true);
        char_magnet_everyone[UI_Manager.currentplayer].SetActive(false);
    }


    public void seMegnetDeactive()
    {
        isMegnet = false;
        slider_megnet.gameObject.SetActive(false);
        char_magnet_everyone[UI_Manager.currentplayer].SetActive(false);
    }


    public void setRocketDeactive()
    {
        isRocket = false;
        slider_rocket.gameObject.SetActive(false);
        GameManager.instance.Rocket_End();
        cameraMove.instance.Player_Render();
    }

    public void setForceDeactive()
    {
        isForce = false;
        slider_force.gameObject.SetActive(false);
        char_force_everyone[UI_Manager.currentplayer].SetActive(false);
    }


    /// <summary>
    /// Rounds down, so 3.7 seconds left reads as 3; for the one frame after a timer passes zero it
    /// can read -1.
    /// </summary>
    public int getMegnetTime()
    {
        return Mathf.FloorToInt(MegnetTime);
    }

    public int getRocketTime()
    {
        return Mathf.FloorToInt(RocketTime);
    }

    public int getForceTime()
    {
        return Mathf.FloorToInt(ForceTime);
    }

    /// <summary>
    /// powerUps_trigger compares this slider's value against half its maxValue to decide when to
    /// slow the rocket.
    /// </summary>
    public Slider getRocketSlider()
    {
        return slider_rocket;
    }
}
