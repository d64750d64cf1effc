/*
 * Controls collectibles (coin, magnet, force and rocket pickups) and the rocket vehicle, branching
 * on the GameObject's name, tag and soundType. Each frame it destroys the object once the player
 * is more than 30 units past it and pulls coins toward the player while the magnet is on. For the
 * object named Rocket, it moves the rocket and carries the player body with it. OnTriggerEnter2D
 * handles pickups. Two coroutines ramp rocket speed between 5 and 15, sharing speedRoutine so only
 * one runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class powerUps_trigger : MonoBehaviour
{
    public SoundType soundType;
    /// <summary>
    /// These flags ensure each ramp coroutine starts once per run; endRocket clears both.
    /// </summary>
    bool isRocketStart = false, isRocketEnd = false;
    IEnumerator speedRoutine = null;

    int rocketSpeed = 5;
    #region MonoBehaviourMethods

    void OnEnable()
    {
        // A reused rocket restarts at speed 5 with both ramps re-armed.
        if (name == "Rocket")
        {
            isRocketStart = false;
            isRocketEnd = false;
            rocketSpeed = 5;
        }
    }


    void Update()
    {

        if (GameManager.instance.getPlayerBody().transform.position.x > transform.position.x + 30)
        {
            Destroy(gameObject);
        }


        if (name == "coin" && Power.isMegnet)
        {
            // Within 4 units, a coin moves 20 units per second toward the player; MoveTowards
            // stops at the target instead of overshooting.
            if (Vector2.Distance(GameManager.instance.getPlayerBody().transform.position, transform.position) < 4)
            {
                transform.position = Vector2.MoveTowards(transform.position, GameManager.instance.getPlayerBody().transform.position, Time.deltaTime * 20);
            }
        }


        if (name == "Rocket" && gameObject.activeSelf)
        {

            if (Power.isRocket)
            {
                if (!isRocketStart)
                {
                    if (speedRoutine != null)
                        StopCoroutine(speedRoutine);
                    speedRoutine = startRocket();
                    StartCoroutine(speedRoutine);

                    isRocketStart = true;
                }
            }

            // Horizontal motion follows lastcamera's right axis, while climb uses world up at a
            // quarter of the speed, so 3.75 units per second at speed 15.
            transform.Translate(Vector3.right * Time.deltaTime * rocketSpeed, GameManager.instance.lastcamera.transform);
            transform.Translate(Vector3.up * Time.deltaTime * rocketSpeed / 4, Space.World);

            // The player body is pinned to the rocket's position every frame.
            GameManager.instance.getPlayerBody().transform.position = transform.position;


            // The slowdown starts at half the rocket time: with setRocketTime 5, the slider max is
            // 5, so the slowdown begins once 2.5 seconds remain.
            if ((Power.instance.getRocketSlider().maxValue / 2) >= Power.instance.getRocketSlider().value)
            {
                if (!isRocketEnd)
                {
                    if (speedRoutine != null)
                        StopCoroutine(speedRoutine);
                    speedRoutine = endRocket();
                    StartCoroutine(speedRoutine);

                    isRocketEnd = true;
                }
            }


            // When the level-complete panel is up, this stops any ramp, resets the flags, ends the
            // rocket power and hides both the rocket and the player body.
            if (UI_Manager.instance.complete_panel.activeSelf)
            {
                if (speedRoutine != null)
                    StopCoroutine(speedRoutine);
                speedRoutine = null;


                isRocketStart = false;
                isRocketEnd = false;
                Power.instance.setRocketDeactive();
                GameManager.instance.rocket.SetActive(false);
                GameManager.instance.getPlayerBody().SetActive(false);
            }



        }
    }

    IEnumerator startRocket()
    {
        // Adds 1 every 0.2 seconds for up to ten steps, so starting from 5 it reaches 15 after 2
        // seconds. The clamp only trips when the ramp starts above 5.
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.2f);
            rocketSpeed++;
            if (rocketSpeed > 15)
            {
                rocketSpeed = 15;
                break;
            }
        }


        speedRoutine = null;

    }


    IEnumerator endRocket()
    {
        // Mirrors startRocket: from 15, ten steps of 0.2 seconds bring the speed back to 5.
        for (int i = 0; i < 10; i++)
        {
            yield return new WaitForSeconds(0.2f);
            rocketSpeed--;
            if (rocketSpeed < 5)
            {
                rocketSpeed = 5;
                break;
            }
        }

        // Clearing both flags re-arms the start and end checks in Update.
        isRocketStart = false;
        isRocketEnd = false;
        speedRoutine = null;
    }



    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the player parts named body or right_leg collect.
        if (other.gameObject.name == "body" || other.gameObject.name == "right_leg")
        {
            if (gameObject.tag == "powerUp" || gameObject.tag == "coin")
            {
                if (soundType == SoundType.powerUp)
                {
                    // Spawned pickups carry the (Clone) suffix, unlike the object named Rocket
                    // that Update drives.
                    if (name == "Magnet(Clone)")
                    {
                        Power.instance.setMegnetActive();
                        Instantiate(Power.instance.magnet_collect_effect, gameObject.transform.position, gameObject.transform.rotation);
                    }
                    else if (name == "Force(Clone)")
                    {
                        Power.instance.setForceActive();
                        print("force");
                        Instantiate(Power.instance.force_collect_effect, gameObject.transform.position, gameObject.transform.rotation);
                    }
                    else if (name == "Rocket(Clone)")
                    {
                        Power.instance.setRocketActive();
                        Instantiate(Power.instance.rocket_collect_effect, gameObject.transform.position, gameObject.transform.rotation);
                        Sound_Manager.instance.play_airCraft_sound();
                    }

                    // Plays for every power-up type, so a rocket pickup also plays the aircraft
                    // sound on top of this one.
                    Sound_Manager.instance.play_powerUps_sound();
                }
                else if (soundType == SoundType.coin)
                {
                    GameManager.instance.add_coin();
                    // The persistent "coins" total is bumped directly here, separately from
                    // GameManager.add_coin.
                    PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 1);
                    Sound_Manager.instance.play_coin_sound();
                    Instantiate(Power.instance.coin_collect_effect, gameObject.transform.position, gameObject.transform.rotation);
                }

                Destroy(gameObject);
            }
        }
    }
    #endregion
}
