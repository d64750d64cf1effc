/*
 * Runs a rope-swing level in Unity. It loads the saved character, spawns buildings, power-ups and
 * coins ahead of the player as it moves right, and turns taps on buildings into ropes through
 * RuntimeRope. It tracks distance, a countdown and coins against the Level_Manager target, and
 * asks UI_Manager to show completion or failure. Much of the state is static (mode and difficulty
 * indices, target flags, remaining time, coin count), so other scripts can read it and it keeps
 * its value when the scene reloads. Update drives gameplay once the tutorial flag is saved or
 * unlock_level is above 1. Otherwise the tutorial methods step through objects under
 * first3BuildingTutorial. resetPlayer, rewardedVideoCompleted and Revive_at_coins restore physics,
 * position and targets for a restart or a revive.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Only this camera's z is read here; it sets the depth used when converting a tap to a world
    /// point.
    /// </summary>
    public GameObject MyCamera;

    /// <summary>
    /// Moved to the tapped world point just before RuntimeRope.Create_Chain, and its z is the plane
    /// that tap conversion projects onto.
    /// </summary>
    [HideInInspector]
    public GameObject endingJoint;
    /// <summary>
    /// Index into modeType, cycled with wrap-around by getNextModeType and getPreviousModeType.
    /// </summary>
    public static int modeTypeIndex = 0;
    /// <summary>
    /// Index into difficultyType (0 Easy, 1 Medium, 2 Hard); setNextBuilding uses it to choose the
    /// building array and the gap range.
    /// </summary>
    public static int difficultyTypeIndex = 0;


    /// <summary>
    /// Set by Awake to the newest GameManager; the instance property falls back to a scene search
    /// when this is null.
    /// </summary>
    public static GameManager Instance;
    /// <summary>
    /// Tap zone in screen pixels, where Unity's screen origin is bottom-left, so this covers the
    /// lower four fifths at full width. A tap counts if it lands in either this rect or
    /// playerRect2.
    /// </summary>
    [HideInInspector]
    public Rect playerRect;

    [HideInInspector]
    public Rect playerRect2;


    public static bool isPlayerTouchable = false;

    /// <summary>
    /// Every spawned building, power-up and coin is parented here, so resetPlayer can clear them
    /// all by destroying this object's children.
    /// </summary>
    [HideInInspector]
    public GameObject cloneParent;

    /// <summary>
    /// Replaced in get_references by the character chosen from newplayers, so the Inspector value
    /// only matters until OnEnable runs.
    /// </summary>
    public GameObject player;

    /// <summary>
    /// Buildings are spawned from this array, the medium one or the hard one, depending on
    /// difficultyTypeIndex; each array must hold at least one prefab for its difficulty.
    /// </summary>
    [HideInInspector]
    public GameObject[] easy_buildings;

    [HideInInspector]
    public GameObject[] medium_buildings;

    [HideInInspector]
    public GameObject[] hard_buildings;

    /// <summary>
    /// Power-up and coin prefabs, each picked at random whenever its building countdown reaches
    /// zero.
    /// </summary>
    [HideInInspector]
    public GameObject[] powerUps;

    [HideInInspector]
    public GameObject[] coins;

    /// <summary>
    /// Spawn cursor: its position is moved onto each new building, so the next building is placed
    /// relative to it; resetPlayer puts it back on first_building.
    /// </summary>
    [HideInInspector]
    public GameObject lastBuildingTransform;
    /// <summary>
    /// get_references points this at the player's own Transform, so setNextBuilding measures from
    /// the player's current x.
    /// </summary>
    public Transform lastPlayerTransform;
    /// <summary>
    /// Player position recorded at Start or by setPlayer_startposition; it is the origin for
    /// distance and the place resetPlayer returns the player to.
    /// </summary>
    private Vector3 startingPoint;

    [HideInInspector]
    public GameObject[] backGroundResetFunc;

    /// <summary>
    /// Gap between buildings, and also how far ahead of the player the cursor must be before a new
    /// building spawns. It starts at 5, then setNextBuilding redraws it for each building.
    /// </summary>
    private int addingValue = 5;

    /// <summary>
    /// Set true when the first rope is made on a building; setTimer counts down only while it is
    /// true.
    /// </summary>
    public static bool isTimerPlayable = false;

    /// <summary>
    /// Body parts of character 0, each with a resetValues component; playerWholeBody2 and
    /// playerWholeBody3 serve characters 1 and 2 in player_reset_position.
    /// </summary>
    public GameObject[] playerWholeBody;
    public GameObject[] playerWholeBody2;
    public GameObject[] playerWholeBody3;

    public static bool isGameFail;
    public static bool isGameComplete;

    /// <summary>
    /// Flipped, not set, on every revive, so it alternates between revives.
    /// </summary>
    public static bool isRewardedShown = false;
    /// <summary>
    /// Supplies the level's target kind and thresholds (distance_target, coin_target, time_target).
    /// </summary>
    public Level_Manager targetType;

    /// <summary>
    /// Level 1 hides tutorial_extra on the first building rope; the value is also sent with the
    /// homeBtn analytics event.
    /// </summary>
    public static int current_level;

    [HideInInspector]
    public string[] modeType = { "Free Mode", "30 Sec", "60 Sec" };

    [HideInInspector]
    public string[] difficultyType = { "Easy", "Medium", "Hard" };
    /// <summary>
    /// Mirrors remainingTime while a time target is active; target_checking compares it with zero
    /// and resetTargetValues sets it back to 60.
    /// </summary>
    [HideInInspector]
    public float target_time = 60f;
    /// <summary>
    /// Countdowns in buildings: with these starting values, the first power-up comes with the 5th
    /// spawned building and the first coin with the 3rd.
    /// </summary>
    private int powerUpNextBuilding = 5;
    private int coinNextBuilding = 3;

    /// <summary>
    /// Running total of collected coins; add_coin raises it and nothing in this class resets it.
    /// </summary>
    public static int noOfCoins;

    [HideInInspector]
    public GameObject rocket;

    /// <summary>
    /// First child of gravityHandObject, assigned in get_references; its active state decides
    /// whether umbrella_disable runs on reset.
    /// </summary>
    public GameObject umbrella;
    public GameObject gravityHandObject;
    public GameObject playerLeftShoulder;
    public GameObject playerLegColliderObj;

    [HideInInspector]
    public GameObject contentOfUnlockLevels;



    /// <summary>
    /// Which parts of the level target are live; target_enable derives them from targetType.target.
    /// </summary>
    public static bool isTarget_distance;
    public static bool isTarget_time;
    public static bool isTarget_coin;

    /// <summary>
    /// Best distance reached while a distance target is live, copied from getCoverDistance.
    /// </summary>
    [HideInInspector]
    public float target_distance = 0.0f;

    [HideInInspector]
    public int target_coin = 0;

    /// <summary>
    /// Set when each threshold is met, and cleared only by resetTargetValues; target_checking
    /// combines them per target type.
    /// </summary>
    [HideInInspector]
    public static bool isTarget_distance_done = false;
    [HideInInspector]
    public static bool isTarget_time_done = false;
    [HideInInspector]
    public static bool isTarget_coin_done = false;

    /// <summary>
    /// Selectable characters indexed by the saved "player" value; each must have a parent object,
    /// which is activated with it.
    /// </summary>
    public GameObject[] newplayers;

    /// <summary>
    /// Set by Rocket_End and cleared in OnEnable.
    /// </summary>
    public bool isrocekt_end;
    /// <summary>
    /// Set by Revive_at_coins, cleared in OnEnable.
    /// </summary>
    public static bool isrewarded_check;
    /// <summary>
    /// Position the spawn cursor returns to in resetPlayer.
    /// </summary>
    public GameObject first_building;

    /// <summary>
    /// Converts taps both to the rope's world point and to the ray used to pick what was tapped.
    /// </summary>
    public Camera lastcamera;

    /// <summary>
    /// In Unity, OnEnable runs before Start, so player is already assigned when Start reads
    /// getPlayerBody.
    /// </summary>
    private void OnEnable()
    {
        get_references();

        isrocekt_end = false;

        isrewarded_check = false;

    }

    /// <summary>
    /// Activates the saved character and its parent, then looks up the shoulder by name and the
    /// hand by tag across the whole scene, so the first matching object is used. The saved index
    /// must be valid for newplayers, and the leg collider is found by child position (child 3, then
    /// its child 1), so it depends on the character's hierarchy.
    /// </summary>
    public void get_references()
    {
        UI_Manager.currentplayer = PlayerPrefs.GetInt("player", 0);

        newplayers[UI_Manager.currentplayer].gameObject.SetActive(true);
        newplayers[UI_Manager.currentplayer].gameObject.transform.parent.gameObject.SetActive(true);

        player = newplayers[UI_Manager.currentplayer].gameObject;

        lastPlayerTransform = player.transform;

        playerLeftShoulder = GameObject.Find("left_shoulder");
        gravityHandObject = GameObject.FindWithTag("PlayerHand");
        umbrella = gravityHandObject.transform.GetChild(0).gameObject;

        playerLegColliderObj = newplayers[UI_Manager.currentplayer].transform.GetChild(3).GetChild(1).gameObject;
    }
    /// <summary>
    /// When above 1, Update runs gameplay even if the tutorial flag was never saved.
    /// </summary>
    public static int unlock_level = 1;

    /// <summary>
    /// Lazy accessor: the scene search and DontDestroyOnLoad run only when Instance compares equal
    /// to null, for example when read before any GameManager has run Awake.
    /// </summary>
    public static GameManager instance
    {
        get
        {
            if (Instance == null)
            {
                Instance = FindObjectOfType<GameManager>();
                DontDestroyOnLoad(Instance.gameObject);
            }

            return Instance;
        }
    }

    /// <summary>
    /// Assigns Instance unconditionally, so the last GameManager to wake is the one others reach;
    /// the sleep timeout keeps the screen on during play.
    /// </summary>
    private void Awake()
    {




        Instance = this;

        // Screen sizes are ints, so the division truncates first: a 1080x1920 screen gives
        // playerRect height 1920/5*4 = 1536 and playerRect2 width 1080/6*5 = 900.
        playerRect = new Rect(0, 0, Screen.width, Screen.height / 5 * 4);
        playerRect2 = new Rect(0, 0, (Screen.width / 6) * 5, Screen.height);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    /// <summary>
    /// Makes the root body and its children 0 and 2 kinematic so the character stays still until
    /// play starts, then records its position as the distance origin.
    /// </summary>
    private void Start()
    {
        getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

        instance.getPlayerBody().transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        instance.getPlayerBody().transform.GetChild(2).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

        startingPoint = new Vector3(getPlayerBody().transform.position.x, getPlayerBody().transform.position.y, getPlayerBody().transform.position.z);
    }

    /// <summary>
    /// Call this after moving the player to a new start; getCoverDistance and resetPlayer both use
    /// the recorded point.
    /// </summary>
    public void setPlayer_startposition()
    {
        startingPoint = new Vector3(getPlayerBody().transform.position.x, getPlayerBody().transform.position.y, getPlayerBody().transform.position.z);
    }

    public void firs_rope()
    {
    }

    /// <summary>
    /// Distance is only measured while UI_Manager reports touch as enabled.
    /// </summary>
    private void check_dis()
    {
        if (UI_Manager.instance.istouch_enabled)
        {
            getCoverDistance();
        }
    }

    [HideInInspector]
    public Transform first3BuildingTutorial;
    [HideInInspector]
    public BoxCollider backgroundColliderTutorial;

    /// <summary>
    /// Armed by a revive; the next tap that hits emptyCollider turns the body back to dynamic, and
    /// the tap also clears it, so it works once per revive.
    /// </summary>
    public static bool isEmptyColliderTouchBodyShouldDynamic = false;

    /// <summary>
    /// Gameplay steps run only after the tutorial is saved as done or when unlock_level is above 1;
    /// tap handling below runs every frame regardless.
    /// </summary>
    private void Update()
    {
        if (PlayerPrefs.GetInt("isTutorial", 0) == 1 || unlock_level > 1)
        {
            setNextBuilding();
            check_dis();
            setTimer();

            // && binds tighter than ||, so target_checking runs while the gameplay panel is active
            // unless both isGameFail and isGameComplete are set.
            if (!isGameFail && UI_Manager.instance.gamePlay_panel.activeSelf || !isGameComplete && UI_Manager.instance.gamePlay_panel.activeSelf)
            {
                target_checking();
            }
        }

        // A tap is a touch that has just begun, or a mouse press this frame, inside playerRect or
        // playerRect2, and only while isPlayerTouchable is true.
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && playerRect.Contains(Input.GetTouch(0).position) && isPlayerTouchable || Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && playerRect2.Contains(Input.GetTouch(0).position) && isPlayerTouchable || Input.GetMouseButtonDown(0) && playerRect.Contains(Input.mousePosition) && isPlayerTouchable || Input.GetMouseButtonDown(0) && playerRect2.Contains(Input.mousePosition) && isPlayerTouchable)
        {
            Vector3 screenPoint;
            if (Input.touchCount > 0)
            {
                screenPoint = Input.GetTouch(0).position;
            }
            else
            {
                screenPoint = Input.mousePosition;
            }

            // ScreenToWorldPoint needs the distance from the camera as z. For example, a camera z
            // of -10 and a joint z of 0 gives 10, which puts the point on the joint's plane.
            screenPoint.z = endingJoint.transform.position.z - MyCamera.transform.position.z;

            Vector3 worldPoint = lastcamera.ScreenToWorldPoint(screenPoint);


            // This is a 3D raycast, so only 3D colliders such as the tutorial BoxColliders can be
            // hit; 2D colliders are ignored.
            Ray ray = lastcamera.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {
                // While a rope exists, any tap that hits something releases it. Time.timeScale is
                // also restored, which resumes the pause set by
                // hide_tutorial_2_hide1Trigger_show2Trigger.
                if (RuntimeRope.instance.isChainObjectActive())
                {
                    RuntimeRope.instance.Destroy_Chain();
                    RuntimeRope.instance.setPointA();

                    Sound_Manager.instance.play_destroyRope_sound();
                    if (Time.timeScale == 0)
                    {
                        Time.timeScale = 1;
                    }
                }
                else
                {
                    // A building tap anchors a new rope at the tapped point and starts the
                    // countdown.
                    if (hit.collider.gameObject.tag == "Building")
                    {
                        endingJoint.transform.position = worldPoint;
                        RuntimeRope.instance.Create_Chain();
                        isTimerPlayable = true;

                        Sound_Manager.instance.play_createRope_sound();
                        if (current_level == 1)
                        {
                            UI_Manager.instance.tutorial_extra.SetActive(false);
                        }

                    }
                    else if (hit.collider.gameObject.name == "emptyCollider" && isEmptyColliderTouchBodyShouldDynamic)
                    {
                        print("Empty collidr raycast");
                        isEmptyColliderTouchBodyShouldDynamic = false;
                        if (instance.getPlayerBody().GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Kinematic)
                        {
                            instance.getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;

                            instance.getPlayerBody().transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                            instance.getPlayerBody().transform.GetChild(2).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                        }
                    }
                    else if (hit.collider.gameObject.name == "Tutorial_1")
                    {
                        endingJoint.transform.position = worldPoint;
                        RuntimeRope.instance.Create_Chain();
                        Sound_Manager.instance.play_createRope_sound();

                        getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                        hide_tutorial_1_hideHand_showTrigger();

                    }
                    else if (hit.collider.gameObject.name == "Tutorial_2")
                    {
                        Time.timeScale = 1;
                        endingJoint.transform.position = worldPoint;
                        RuntimeRope.instance.Create_Chain();
                        Sound_Manager.instance.play_createRope_sound();

                        getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                        hide_tutorial_2_hideHand_showTrigger1();

                    }
                    else if (hit.collider.gameObject.name == "Tutorial_3")
                    {
                        Time.timeScale = 1;
                        endingJoint.transform.position = worldPoint;
                        RuntimeRope.instance.Create_Chain();
                        Sound_Manager.instance.play_createRope_sound();

                        getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                        hide_tutorial_3_hideHand_showTrigger1();
                    }
                }
            }

            if (player.transform.position.x > lastPlayerTransform.position.x)
            {
                lastPlayerTransform.position = player.transform.position;
            }
        }
    }

    /// <summary>
    /// Spawns one building per frame at most, once the player is within addingValue of the cursor.
    /// Example on Easy: the cursor is at x 40 and addingValue is 10, and the player reaches x 31,
    /// so 31 + 10 &gt; 40. A new gap is drawn, say 9, the building goes to (49, -5.5) and the
    /// cursor moves there; the next spawn waits until the player's x passes 40.
    /// </summary>
    private void setNextBuilding()
    {
        if (lastPlayerTransform == null || lastBuildingTransform == null)
        {
            return;
        }

        if (lastPlayerTransform.position.x + addingValue > lastBuildingTransform.transform.position.x)
        {
            GameObject building = null;
            GameObject powerUp = null;
            GameObject coin = null;

            if (difficultyTypeIndex == 0)
            {
                // Random.Range with int arguments excludes the upper bound, so any prefab in the
                // array may be picked.
                building = Instantiate(easy_buildings[UnityEngine.Random.Range(0, easy_buildings.Length)]);

                // The gap is redrawn before the building is placed, so the new building sits at
                // the cursor plus this new gap: 8–11 on Easy, 9–12 on Medium and 7–14 on Hard.
                addingValue = UnityEngine.Random.Range(8, 12);
            }
            else if (difficultyTypeIndex == 1)
            {
                building = Instantiate(medium_buildings[UnityEngine.Random.Range(0, medium_buildings.Length)]);

                addingValue = UnityEngine.Random.Range(9, 13);
            }
            else if (difficultyTypeIndex == 2)
            {
                building = Instantiate(hard_buildings[UnityEngine.Random.Range(0, hard_buildings.Length)]);

                addingValue = UnityEngine.Random.Range(7, 15);
            }


            // Both countdowns drop by one for each building spawned.
            powerUpNextBuilding--;
            coinNextBuilding--;

            if (powerUpNextBuilding <= 0)
            {
                powerUp = Instantiate(powerUps[UnityEngine.Random.Range(0, powerUps.Length)]);

                // The power-up shares the new building's x; its height is a whole number from -5
                // to 4, since the int overload of Random.Range excludes 5.
                powerUp.transform.position = new Vector3(lastBuildingTransform.transform.position.x + addingValue, UnityEngine.Random.Range(-5, 5), 0.0f);
                powerUp.transform.parent = cloneParent.transform;

                // The next power-up comes after 6–9 more buildings.
                powerUpNextBuilding = UnityEngine.Random.Range(6, 10);
            }


            if (coinNextBuilding <= 0)
            {
                coin = Instantiate(coins[UnityEngine.Random.Range(0, coins.Length)]);

                // Coins also share the building's x, at a whole-number height from -4 to 1, and
                // the next coin comes after 3–7 buildings.
                coin.transform.position = new Vector3(lastBuildingTransform.transform.position.x + addingValue, UnityEngine.Random.Range(-4, 2), 0.0f);
                coin.transform.parent = cloneParent.transform;

                coinNextBuilding = UnityEngine.Random.Range(3, 8);
            }


            building.transform.position = new Vector3(lastBuildingTransform.transform.position.x + addingValue, -5.5f, 0.0f);
            building.transform.parent = cloneParent.transform;

            // Advancing the cursor here is what keeps the spawn check from firing again until the
            // player moves further right.
            lastBuildingTransform.transform.position = building.transform.position;
        }
    }

    /// <summary>
    /// Reloads the current scene; static fields such as the target flags, remainingTime and
    /// noOfCoins are not reset by a scene load.
    /// </summary>
    public void Reset_Game()
    {

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }


    public string getModeType()
    {
        return modeType[modeTypeIndex];
    }

    public string getDifficultyType()
    {
        return difficultyType[difficultyTypeIndex];
    }

    /// <summary>
    /// Wraps forward: from index 2 ("60 Sec") it returns to 0 ("Free Mode"). It changes the static
    /// index as well as returning the name.
    /// </summary>
    public string getNextModeType()
    {
        if (modeType.Length == modeTypeIndex + 1)
        {
            modeTypeIndex = 0;
            return modeType[modeTypeIndex];
        }
        else
        {
            modeTypeIndex++;
            return modeType[modeTypeIndex];
        }
    }

    /// <summary>
    /// Wraps backward: from index 0 it goes to the last entry, "60 Sec".
    /// </summary>
    public string getPreviousModeType()
    {
        if (modeTypeIndex == 0)
        {
            modeTypeIndex = (modeType.Length - 1);
            return modeType[modeTypeIndex];
        }
        else
        {
            modeTypeIndex--;
            return modeType[modeTypeIndex];
        }
    }

    /// <summary>
    /// Same wrap as the mode cycle; the new index takes effect on the next building setNextBuilding
    /// spawns.
    /// </summary>
    public string getNextDifficultyType()
    {
        if (difficultyType.Length == difficultyTypeIndex + 1)
        {
            difficultyTypeIndex = 0;

            return difficultyType[difficultyTypeIndex];
        }
        else
        {
            difficultyTypeIndex++;

            return difficultyType[difficultyTypeIndex];
        }
    }

    public string getPreviousDifficultyType()
    {
        if (difficultyTypeIndex == 0)
        {
            difficultyTypeIndex = (difficultyType.Length - 1);

            return difficultyType[difficultyTypeIndex];
        }
        else
        {
            difficultyTypeIndex--;

            return difficultyType[difficultyTypeIndex];
        }
    }



    public void isTouch_Enable()
    {
        isPlayerTouchable = true;
    }

    /// <summary>
    /// With the default argument this also stops the countdown; Rocket_Start passes true so the
    /// timer keeps running while input is off.
    /// </summary>
    public void isTouch_Disable(bool istime_disable = false)
    {
        isPlayerTouchable = false;
        isTimerPlayable = istime_disable;
    }



    public GameObject getPlayerBody()
    {
        return player;
    }

    /// <summary>
    /// Returns the farthest rightward progress from startingPoint, not the current offset. Example:
    /// the start x is 2 and the player reaches 14, giving 12; if the player then swings back to 10,
    /// lastValue stays 12. The UI and the distance target update only when a new best is reached.
    /// </summary>
    public float getCoverDistance()
    {
        currentValue = getPlayerBody().transform.position.x - startingPoint.x;

        if (lastValue < currentValue)
        {
            lastValue = currentValue;
            UI_Manager.instance.setDistanceText(lastValue);

            if (isTarget_distance)
            {
                target_distance = lastValue;


                if (targetType.distance_target <= target_distance)
                {
                    isTarget_distance_done = true;
                }
            }
        }


        return lastValue;
    }

    /// <summary>
    /// Resets the body parts before making them kinematic and moving the root, so the ragdoll
    /// rebuilds at startingPoint upright. Then it clears the rope, the spawned objects, the
    /// background, the distance, the game flags, the umbrella, the targets and the power states.
    /// </summary>
    public void resetPlayer()
    {
        player_reset_position();

        getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

        getPlayerBody().transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        getPlayerBody().transform.GetChild(2).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

        player.transform.position = startingPoint;
        player.transform.rotation = Quaternion.identity;

        background_trigger.isTouchToRoad = false;
        if (RuntimeRope.instance.isChainObjectActive())
        {
            RuntimeRope.instance.Destroy_Chain();
        }

        lastBuildingTransform.transform.position = first_building.transform.position;

        for (int i = 0; i < backGroundResetFunc.Length; i++)
        {
            backGroundResetFunc[i].GetComponent<background_trigger>().resetPosition();
        }

        // Unity's Destroy is deferred to the end of the frame, so childCount stays the same during
        // this loop and every child is reached.
        for (int j = 0; j < cloneParent.transform.childCount; j++)
        {
            Destroy(cloneParent.transform.GetChild(j).gameObject);
        }

        UI_Manager.instance.setDistanceText(0);

        lastValue = 0.0f;
        isTimerPlayable = false;

        isGameFail = false;
        isGameComplete = false;

        destroySelf.isResetFirstTime = false;

        if (umbrella.activeSelf)
        {
            umbrella_disable();
        }

        resetTargetValues();
        Power.instance.setForceDeactive();
        Power.instance.seMegnetDeactive();
    }


    /// <summary>
    /// Turning the object off and on runs its components' OnDisable and then OnEnable, which
    /// re-runs whatever they do on enable.
    /// </summary>
    public void show_unlock_all_levels()
    {
        contentOfUnlockLevels.SetActive(false);
        contentOfUnlockLevels.SetActive(true);
    }

    /// <summary>
    /// lastValue is the best distance since the last reset and only grows; currentValue is the
    /// latest raw offset.
    /// </summary>
    float lastValue;
    float currentValue;

    /// <summary>
    /// Counted down by setTimer and refilled on revive; it is shared across scene reloads because
    /// it is static.
    /// </summary>
    public static float remainingTime;

    public Transform jhaz_point;

    public void resetTargetValues()
    {
        target_distance = 0.0f;
        target_time = 60.0f;
        target_coin = 0;

        isTarget_coin_done = false;
        isTarget_distance_done = false;
        isTarget_time_done = false;
    }

    /// <summary>
    /// Counts down by frame time while a timed mode is shown and the timer is live. With a time
    /// target, falling under one second fails the level unless the target is Time alone, where
    /// running out counts as success in target_checking.
    /// </summary>
    public void setTimer()
    {
        if (UI_Manager.instance.isTimerEnable() && isTimerPlayable)
        {
            remainingTime -= Time.deltaTime;
            UI_Manager.instance.setTimerText(remainingTime);

            if (isTarget_time)
            {
                target_time = remainingTime;

                // The check is against 1 rather than 0, so the fail triggers while the display
                // would still show under a second.
                if (remainingTime < 1 && targetType.target != Target_Type.Time)
                {
                    instance.isTouch_Disable();
                    if (RuntimeRope.instance.isChainObjectActive())
                    {
                        RuntimeRope.instance.Destroy_Chain();
                    }


                    getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

                    instance.getPlayerBody().transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
                    instance.getPlayerBody().transform.GetChild(2).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

                    UI_Manager.instance.failFunctionCall();
                }
            }
        }
    }

    /// <summary>
    /// Revive after a rewarded video: the player is lifted in place, the fail flag is cleared, and
    /// a countdown panel is shown. If time had run out, half the level's time is given back; a
    /// time_target of 60 refills 30.
    /// </summary>
    public void rewardedVideoCompleted()
    {
        playerPosition_rewarded();
        gameStatus_rewarded();
        UI_rewarded();


        if (isTarget_time)
        {
            if (remainingTime < 1)
            {
                target_time = remainingTime = instance.targetType.time_target / 2;
            }
        }

        // The body was left kinematic by playerPosition_rewarded; this arms the next emptyCollider
        // tap to release it.
        isEmptyColliderTouchBodyShouldDynamic = true;
        isRewardedShown = !isRewardedShown;

        Analytics.CustomEvent("Rewarded_GetReward", new Dictionary<string, object>
        {
             {"rewarded",true }
        });
    }


    /// <summary>
    /// Keeps the player's x but lifts it to y 10 and z -1, upright and kinematic, so it waits in
    /// the air until released.
    /// </summary>
    private void playerPosition_rewarded()
    {

        Vector3 pos = player.transform.position;

        player_reset_position();

        getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

        instance.getPlayerBody().transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        instance.getPlayerBody().transform.GetChild(2).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

        player.transform.position = new Vector3(pos.x, 10.0f, -1.0f);
        player.transform.rotation = Quaternion.identity;



    }

    /// <summary>
    /// Picks the body-part array that matches the saved character 0, 1 or 2; any other index resets
    /// nothing.
    /// </summary>
    private void player_reset_position()
    {
        if (UI_Manager.currentplayer == 0)
        {
            for (int i = 0; i < playerWholeBody.Length; i++)
            {
                playerWholeBody[i].GetComponent<resetValues>().resetPositions();
            }
        }
        else if (UI_Manager.currentplayer == 1)
        {
            for (int i = 0; i < playerWholeBody2.Length; i++)
            {
                playerWholeBody2[i].GetComponent<resetValues>().resetPositions();
            }
        }
        else if (UI_Manager.currentplayer == 2)
        {
            for (int i = 0; i < playerWholeBody3.Length; i++)
            {
                playerWholeBody3[i].GetComponent<resetValues>().resetPositions();
            }
        }
    }

    private void gameStatus_rewarded()
    {
        isGameFail = false;
        background_trigger.isTouchToRoad = false;
    }

    private void UI_rewarded()
    {
        UI_Manager.instance.rewarded_hide();
        UI_Manager.instance.show_3_2_1_go_panel();
    }

    /// <summary>
    /// noOfCoins always increases. With a coin target, the display shows the level's coin count
    /// instead, and the target is marked done once it reaches coin_target.
    /// </summary>
    public void add_coin()
    {
        noOfCoins++;


        if (isTarget_coin)
        {
            target_coin++;

            if (targetType.coin_target <= target_coin)
            {
                isTarget_coin_done = true;
            }


            UI_Manager.instance.setCoinText(target_coin);
        }
        else
        {
            UI_Manager.instance.setCoinText(noOfCoins);
        }

        
    }

    // Player Reset Section

    public GameObject[] getPlayerWholeBody()
    {
        return playerWholeBody;
    }

   
    /// <summary>
    /// Input is disabled but the countdown is kept. The rope is removed and the character hidden
    /// while the rocket object appears at its position.
    /// </summary>
    public void Rocket_Start()
    {
        isTouch_Disable(true);
        RuntimeRope.instance.Destroy_Chain();


        rocket.transform.position = getPlayerBody().transform.position;
        getPlayerBody().gameObject.SetActive(false);

        rocket.gameObject.SetActive(true);
    }

    /// <summary>
    /// Rebuilds the ragdoll before placing it where the rocket ended, then shows it with the
    /// umbrella open and re-enables taps.
    /// </summary>
    public void Rocket_End()
    {
        isTouch_Enable();

        player_reset_position();

        getPlayerBody().transform.position = rocket.transform.position;

        getPlayerBody().gameObject.SetActive(true);
        rocket.gameObject.SetActive(false);

        umbrella_enable();

        isrocekt_end = true;
    }
    public void check_rc()
    {
        getPlayerBody().gameObject.SetActive(true);
    }
    

    /// <summary>
    /// limits is a struct, so it is edited on a copy and written back. The limits are then switched
    /// off entirely, the hand gravity is set to zero, and the leg collider is turned back on.
    /// </summary>
    public void umbrella_disable()
    {
        gravityHandObject.GetComponent<Rigidbody2D>().gravityScale = 0.0f;

        var limit = playerLeftShoulder.GetComponent<HingeJoint2D>().limits;
        limit.min = 160;
        limit.max = 40;
        playerLeftShoulder.GetComponent<HingeJoint2D>().limits = limit;

        playerLeftShoulder.GetComponent<HingeJoint2D>().useLimits = false;
        umbrella.SetActive(false);

        playerLegColliderObj.GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Locks the shoulder at -170 degrees by setting both ends of the limit to the same value. A
    /// negative gravityScale of -8 pulls the hand upward, and the leg collider is switched off
    /// while the umbrella shows.
    /// </summary>
    public void umbrella_enable()
    {
        print("umbrella_enable");

        var limit = playerLeftShoulder.GetComponent<HingeJoint2D>().limits;
        limit.min = -170;
        limit.max = -170;
        playerLeftShoulder.GetComponent<HingeJoint2D>().limits = limit;
        playerLeftShoulder.GetComponent<HingeJoint2D>().useLimits = true;

        gravityHandObject.GetComponent<Rigidbody2D>().gravityScale = -8.0f;
        playerLegColliderObj.GetComponent<BoxCollider2D>().enabled = false;
        umbrella.SetActive(true);

    }
    public bool isUmbrela_active()
    {
        return umbrella.activeSelf;
    }

    // Target

    public void target_enable()
    {
        // Each flag is cleared first, then turned on for every combined target type that includes
        // coins, distance or time.
        isTarget_distance = false;
        isTarget_time = false;
        isTarget_coin = false;

        if (targetType.target == Target_Type.Coin || targetType.target == Target_Type.Distance_Coin || targetType.target == Target_Type.Distance_Time_Coin || targetType.target == Target_Type.Time_Coin)
        {
            isTarget_coin = true;
        }

        if (targetType.target == Target_Type.Distance || targetType.target == Target_Type.Distance_Coin || targetType.target == Target_Type.Distance_Time || targetType.target == Target_Type.Distance_Time_Coin)
        {
            isTarget_distance = true;
        }

        if (targetType.target == Target_Type.Distance_Time || targetType.target == Target_Type.Distance_Time_Coin || targetType.target == Target_Type.Time || targetType.target == Target_Type.Time_Coin)
        {
            isTarget_time = true;
        }
    }

    /// <summary>
    /// Calls completeFunctionCall each frame its condition holds. Combined types with time need the
    /// other goals met while target_time is still above 0; Time alone completes once target_time
    /// reaches 0.
    /// </summary>
    public void target_checking()
    {
        if (targetType.target == Target_Type.Coin)
        {
            if (isTarget_coin_done)
            {
                UI_Manager.instance.completeFunctionCall();
            }
        }
        else if (targetType.target == Target_Type.Distance)
        {
            if (isTarget_distance_done)
            {
                UI_Manager.instance.completeFunctionCall();
            }
        }
        else if (targetType.target == Target_Type.Distance_Coin)
        {
            if (isTarget_distance_done && isTarget_coin_done)
            {
                UI_Manager.instance.completeFunctionCall();
            }
        }
        else if (targetType.target == Target_Type.Distance_Time)
        {
            if (isTarget_distance_done && target_time > 0)
            {
                UI_Manager.instance.completeFunctionCall();
            }
        }
        else if (targetType.target == Target_Type.Distance_Time_Coin)
        {
            if (isTarget_distance_done && target_time > 0 && isTarget_coin_done)
            {
                UI_Manager.instance.completeFunctionCall();
            }
        }
        else if (targetType.target == Target_Type.Time)
        {
            if (target_time <= 0)
            {
                UI_Manager.instance.completeFunctionCall();
            }
        }
        else if (targetType.target == Target_Type.Time_Coin)
        {
            if (target_time > 0 && isTarget_coin_done)
            {
                UI_Manager.instance.completeFunctionCall();
            }
        }
    }

    // Tutorial 

    public void show_tutorial_1_showHand()
    {
        // Activates all tutorial buildings, then shows only child 3 of the first one, disables its
        // BoxCollider and the background tutorial collider, allows taps, starts the character's
        // parent Animator and shows the countdown panel.
        for (int i = 0; i < first3BuildingTutorial.childCount; i++)
        {
            first3BuildingTutorial.GetChild(i).gameObject.SetActive(true);
        }

        first3BuildingTutorial.GetChild(0).GetChild(1).gameObject.SetActive(false);
        first3BuildingTutorial.GetChild(0).GetChild(2).gameObject.SetActive(false);
        first3BuildingTutorial.GetChild(0).GetChild(3).gameObject.SetActive(true);

        first3BuildingTutorial.GetChild(0).GetComponent<BoxCollider>().enabled = false;

        backgroundColliderTutorial.enabled = false;

        isPlayerTouchable = true;

        newplayers[UI_Manager.currentplayer].gameObject.transform.parent.GetComponent<Animator>().enabled = true;



        UI_Manager.instance.threeTwoOne_panel.SetActive(true);
    }

    /// <summary>
    /// Tutorial steps go back and forth between hand and trigger children: child0/0, then 0/1, 0/2,
    /// then 1/0/0, 1/0/1, 1/0/2, then 2/0/0 and 2/0/1. The background collider is enabled in the
    /// trigger-2 steps and disabled in the hand steps.
    /// </summary>
    public void hide_tutorial_1_hideHand_showTrigger()
    {
        first3BuildingTutorial.GetChild(0).GetChild(0).gameObject.SetActive(false);
        first3BuildingTutorial.GetChild(0).GetChild(1).gameObject.SetActive(true);
    }

    public void show_tutorial_1_hide1Trigger_show2Trigger()
    {
        first3BuildingTutorial.GetChild(0).GetChild(1).gameObject.SetActive(false);
        first3BuildingTutorial.GetChild(0).GetChild(2).gameObject.SetActive(true);

        backgroundColliderTutorial.enabled = true;
    }

    public void show_tutorial_2_hide1Trigger_showHand2()
    {
        first3BuildingTutorial.GetChild(0).GetChild(2).gameObject.SetActive(false);
        first3BuildingTutorial.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(true);

        backgroundColliderTutorial.enabled = false;
    }

    public void hide_tutorial_2_hideHand_showTrigger1()
    {
        first3BuildingTutorial.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
        first3BuildingTutorial.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);

        Time.timeScale = 1;
    }

    /// <summary>
    /// Freezes time when this step appears; a tap that releases the rope or hits Tutorial_3 sets
    /// the time scale back to 1.
    /// </summary>
    public void hide_tutorial_2_hide1Trigger_show2Trigger()
    {
        first3BuildingTutorial.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(false);
        first3BuildingTutorial.GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(true);

        Time.timeScale = 0;

        backgroundColliderTutorial.enabled = true;
    }

    public void show_tutorial_3_hide1Trigger_showHand3()
    {
        first3BuildingTutorial.GetChild(1).GetChild(0).GetChild(2).gameObject.SetActive(false);
        first3BuildingTutorial.GetChild(2).GetChild(0).GetChild(0).gameObject.SetActive(true);


        backgroundColliderTutorial.enabled = false;
    }

    public void hide_tutorial_3_hideHand_showTrigger1()
    {
        first3BuildingTutorial.GetChild(2).GetChild(0).GetChild(0).gameObject.SetActive(false);
        first3BuildingTutorial.GetChild(2).GetChild(0).GetChild(1).gameObject.SetActive(true);

        Time.timeScale = 1;
    }

    /// <summary>
    /// Ends the tutorial run: the panel is shown, the character hidden, taps and the countdown
    /// disabled, and any rope removed.
    /// </summary>
    public void completeTutorialPanel()
    {
        backgroundColliderTutorial.enabled = true;
        UI_Manager.instance.show_completeTutorial_panel();

        getPlayerBody().SetActive(false);

        instance.isTouch_Disable();
        if (RuntimeRope.instance.isChainObjectActive())
        {
            RuntimeRope.instance.Destroy_Chain();
        }
       
    }

    /// <summary>
    /// Saving isTutorial lets Update run gameplay from now on. Tutorial buildings after the first
    /// are hidden along with every child of the first, while the first building itself stays with
    /// its collider on. Then the menus are shown, the player is reset and a banner ad is shown at
    /// the bottom right.
    /// </summary>
    public void completeTutorialBtnClicked()
    {
        PlayerPrefs.SetInt("isTutorial", 1);


        Time.timeScale = 1;

        backgroundColliderTutorial.enabled = true;

        for (int i = 1; i < first3BuildingTutorial.transform.childCount; i++)
        {
            first3BuildingTutorial.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < first3BuildingTutorial.transform.GetChild(0).childCount; i++)
        {
            first3BuildingTutorial.transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
        }

        first3BuildingTutorial.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;

        UI_Manager.instance.mainMenu_show();
        UI_Manager.instance.level_show();
        resetPlayer();

        Analytics.CustomEvent("tutorial_Done", new Dictionary<string, object>
        {
        { "tutorial",true }
        });

        _ads_manager.Instance._show_admob_Banner(AdPosition.BottomRight);
    }

    /// <summary>
    /// Revive paid with 10 coins from the saved "coins" value: 25 saved becomes 15 and the same
    /// revive steps as rewardedVideoCompleted follow, while 9 saved shows the no-cash panel
    /// instead. The tap flag, isrewarded_check and the Rewarded_coin event are set or sent in both
    /// branches.
    /// </summary>
    public void Revive_at_coins()
    {
        helpingScript.is_tap_enabale = true;

        isrewarded_check = true;
        print(isrewarded_check);

        if (PlayerPrefs.GetInt("coins") >= 10)
        {

            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 10);

            playerPosition_rewarded();
            gameStatus_rewarded();
            UI_rewarded();



            if (isTarget_time)
            {
                if (remainingTime < 1)
                {
                    target_time = remainingTime = instance.targetType.time_target / 2;
                }
            }

            isEmptyColliderTouchBodyShouldDynamic = true;
            isRewardedShown = !isRewardedShown;

            Analytics.CustomEvent("Rewarded_Coin_Received", new Dictionary<string, object>
        {
             {
            "rewarded",true }
        });
        }
        else
        {
            UI_Manager.instance.nocashpanel();
        }

       

        Analytics.CustomEvent("Rewarded_coin", new Dictionary<string, object>
        {
             {"rewarded",true }
        });

    }

    /// <summary>
    /// Checks the tutorial objects in step order and advances from the first active one, so only
    /// one step moves per call.
    /// </summary>
    public void show_next_tutorial()
    {
        if (first3BuildingTutorial.GetChild(0).GetChild(1).gameObject.activeSelf)
        {
            show_tutorial_1_hide1Trigger_show2Trigger();
        }
        else if (first3BuildingTutorial.GetChild(0).GetChild(2).gameObject.activeSelf)
        {
            show_tutorial_2_hide1Trigger_showHand2();
        }
        else if (first3BuildingTutorial.GetChild(1).GetChild(0).GetChild(1).gameObject.activeSelf)
        {
            hide_tutorial_2_hide1Trigger_show2Trigger();
        }
        else if (first3BuildingTutorial.GetChild(1).GetChild(0).GetChild(2).gameObject.activeSelf)
        {
            show_tutorial_3_hide1Trigger_showHand3();
        }
        else if (first3BuildingTutorial.GetChild(2).GetChild(0).GetChild(0).gameObject.activeSelf)
        {
            hide_tutorial_3_hideHand_showTrigger1();
        }
        else if (first3BuildingTutorial.GetChild(2).GetChild(0).GetChild(1).gameObject.activeSelf)
        {
            completeTutorialPanel();
        }

    }

    /// <summary>
    /// Logs the current level only when the app is paused, not when it resumes.
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            Analytics.CustomEvent("homeBtn", new Dictionary<string, object>
        {
            {"exit",current_level}
        });
        }
    }
}
