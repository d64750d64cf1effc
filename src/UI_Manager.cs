using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public enum LoadingType
{
    menu_gamePlay,
    pause_menu,
    fail_menu,
    complete_menu,
    mode_play
}

public class UI_Manager : MonoBehaviour
{
    [HideInInspector]
    public GameObject mainMenu_panel, mode_panel, loading_panel, quit_panel, tutorial_panel, setting_panel, pause_panel, fail_panel, complete_panel, gamePlay_panel, rewarded_panel, level_panel, target_Panel, rateUspanel, noRewardedpanel, completeTutorial_panel, threeTwoOne_panel;

    [HideInInspector]
    public Image loadingImage;
    [HideInInspector]
    public Sprite[] loadingSprite;
    int Loading_index;

    [HideInInspector]
    public Text distanceCover, timer, coinTxt, distance_txt_fail, time_txt_fail, coin_txt_fail, distance_txt_complete, time_txt_complete, coin_txt_complete, rewardedStatus;

    public Text[] TargetTxt;

    [HideInInspector]
    public GameObject tapToPlayBtn;

    [HideInInspector]
    public GameObject[] levels;

    [HideInInspector]
    public GameObject distanceObject, timerObject, coinObject;

    //no ads icons
    [HideInInspector]
    public GameObject removeAdIcon, unlockAllLevelIcon;

    [HideInInspector]
    public Text infoTxt;

    [HideInInspector]
    public GameObject tapOnBuildingTxt;

     public static UI_Manager instance;
     public Text coins_text;
     public Text rewarde_text;
     public Text coin_text_for_charcter_panel;
     public GameObject not_enough_coins;
     public GameObject character_panel;

    public static int currentplayer;
    public GameObject[] players;

    public GameObject[] playerdetail;

    public GameObject[] playerprice;
    public GameObject[] menu_player;
    int index;
    public GameObject buybutton1;
    public GameObject buybutton2;
    public GameObject selectbutton;

    public GameObject tutorial_extra;
    public bool isref;

    public Transform[] helie;
    public Transform[] character;


    // Use this for initialization
    void Awake()
    {
        instance = this;
        isref = false;
       
    }
    /// <summary>
    /// Reads the Android versionCode through JNI. It works only on an Android player, and Start
    /// calls it on every launch; elsewhere the version code is 0.
    /// </summary>
    static int GetVersionCode()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject obj_PackageManager = obj_Activity.Call<AndroidJavaObject>("getPackageManager");

        string packageName = obj_Activity.Call<string>("getPackageName");

        AndroidJavaObject obj_PackageInfo = obj_PackageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);

        int versionCode = obj_PackageInfo.Get<int>("versionCode");

        return versionCode;
#else
        return 0;
#endif
    }

    string analyticsAddVersionCode = string.Empty;

    // Use this for initialization
    void Start()
    {

        if (PlayerPrefs.GetInt("Removeads", 0) == 1)
        {
            instance.removeAdIcon.SetActive(false);
        }

        if (GameManager.unlock_level > 19)
        {
            instance.unlockAllLevelIcon.SetActive(false);
        }

        // The version code is added to the level start and complete event names, so each build
        // reports under its own event names.
        analyticsAddVersionCode = "_VC_" + GetVersionCode();

        UnityEngine.Analytics.Experimental.AnalyticsEvent.GameStart();
        // Character 0 is marked owned on every start, so it can always be selected.
        PlayerPrefs.SetInt("player0", 1);
        // The saved character index defaults to 0. It must fit within the playerdetail,
        // playerprice and menu_player arrays.
        index = PlayerPrefs.GetInt("player");
        currentplayer = index;
        
        playerdetail[index].SetActive(true);
        if (PlayerPrefs.GetInt("player" + index) == 0)
        {
          
          playerprice[index].SetActive(true);
          selectbutton.SetActive(false);
          menu_player[index].SetActive(true);

        }
        else
        {
          
          playerprice[index].SetActive(false);
          selectbutton.SetActive(true);
          menu_player[index].SetActive(true);
        }
        // Once the tutorial has been finished or a level past 1 is unlocked, the tutorial button
        // is removed and the tutorial buildings are turned off. Only the first child's collider
        // stays on.
        if (PlayerPrefs.GetInt("isTutorial",0) == 1 || GameManager.unlock_level>1) {
           
            // Destroy runs only if the button is still there, because completeTutorialBtnClicked
            // may have removed it already.
            if (level_panel.transform.Find("rect").Find("scrolRect").Find("content").Find("1").Find("TutorialBtn") != null) {
                Destroy(level_panel.transform.Find("rect").Find("scrolRect").Find("content").Find("1").Find("TutorialBtn").gameObject);
            }
            PlayerPrefs.SetInt("isTutorial", 1);
            GameManager.instance.backgroundColliderTutorial.enabled = true;
            for (int i = 1; i < GameManager.instance.first3BuildingTutorial.transform.childCount; i++) {
                GameManager.instance.first3BuildingTutorial.transform.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < GameManager.instance.first3BuildingTutorial.transform.GetChild(0).childCount; i++)
            {
                GameManager.instance.first3BuildingTutorial.transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
            }
            GameManager.instance.first3BuildingTutorial.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
        }

        _ads_manager.Instance._show_admob_smartBanner_according_deviceSize(GoogleMobileAds.Api.AdPosition.Top);
    }
  


    // Update is called once per frame
    void Update()
    {

        // The Android back key closes the top-most panel. Order matters: the character and level
        // panels are checked before gameplay, so back closes the topmost layer first.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Back on the bare main menu opens the quit dialog, not an exit.
            if (mainMenu_panel.activeSelf && !character_panel.activeSelf  && !level_panel.activeSelf && !quit_panel.activeSelf)
            {
                quit_panel.SetActive(true);
                _ads_manager.Instance._show_admob_Banner(GoogleMobileAds.Api.AdPosition.TopLeft);
            }
            else if (character_panel.activeSelf)
            {
                character_panel.SetActive(false);
                _ads_manager.Instance._show_admob_smartBanner_according_deviceSize(GoogleMobileAds.Api.AdPosition.Top);
            }
            else if (level_panel.activeSelf)
            {
                backBtnClick_level();
            }
            else if (gamePlay_panel.activeSelf)
            {
                instance.pauseBtnClicked_gamePlay();
            }
            else if (pause_panel.activeSelf)
            {
                instance.resumeBtnClicked_pause();
            }
            else if (complete_panel.activeSelf || fail_panel.activeSelf)
            {
                instance.mainMenuBtnClicked_fail();
                select_mainmenu();
            }
            else if (rewarded_panel.activeSelf && !not_enough_coins.activeSelf && !noRewardedpanel.activeSelf)
            {
                noThanksBtnClicked_rewarded();
            }
            else if(noRewardedpanel.activeSelf) 
            {
                okBtnClicked_noRewarded();
            }
            else if(not_enough_coins.activeSelf) 
            {
                nocahspasnelof();
            }
            else if(rateUspanel.activeSelf) 
            {
                RateUshide();
            }
            else if (target_Panel.activeSelf || completeTutorial_panel.activeSelf)
            {
                //empty
            }
            else if (quit_panel.activeSelf && mainMenu_panel.activeSelf)
            {
                noBtnClicked_quit();
            }
        }
    }

    #region [gamePlay Panel Methods]

    //update distanceCover text
    public void setDistanceText(float value)
    {
        distanceCover.text = Mathf.FloorToInt(value).ToString();
      
        // Returns early when no level target is set yet, for example during the tutorial.
        if (GameManager.instance.targetType == null)
        {
            return;
        }
            if (GameManager.instance.targetType.target == Target_Type.Distance || GameManager.instance.targetType.target == Target_Type.Distance_Coin)
            {

                instance.distance_slider.value = value;
            }
         
       
    }

    public Slider distance_slider;

    //update coin text
    public void setCoinText(int value)
	{
		coinTxt.text = value.ToString();
	}

	#endregion

	#region [MainMenu Panel Methods]

	public void playBtnClicked_mainMenu()
	{
        character_selection_mainmenu();

        GameManager.instance.resetPlayer();
			Sound_Manager.instance.play_Button_sound();

		
	}
    public void character_selection_mainmenu() 
    {
        coin_text_for_charcter_panel.text = PlayerPrefs.GetInt("coins").ToString();
        character_panel.SetActive(true);
        Sound_Manager.instance.play_Button_sound();

        _ads_manager.Instance._show_admob_Banner(GoogleMobileAds.Api.AdPosition.Top);
    }
    public void character_selection_back_mainmenu() 
    {
        character_panel.SetActive(false);
        Sound_Manager.instance.play_Button_sound();
        _ads_manager.Instance._show_admob_smartBanner_according_deviceSize(GoogleMobileAds.Api.AdPosition.Top);
    }

    public void select_mainmenu() 
    {
        level_show();
        character_panel.SetActive(false);
        Sound_Manager.instance.play_Button_sound();
        _ads_manager.Instance.hideBanner();

    }
    /// <summary>
    /// Moves to the next character and wraps from the last back to 0. The choice is saved to
    /// PlayerPrefs "player" at once, even for a character not yet bought.
    /// </summary>
    public void next()
    {
        players[index].SetActive(false);
        playerdetail[index].SetActive(false);
        playerprice[index].SetActive(false);
        menu_player[index].SetActive(false);
        index++;
        if (index > players.Length - 1)
        {

            index = 0;
            print("checkd");

        }



        currentplayer = index;
        players[index].SetActive(true);
        PlayerPrefs.SetInt("player", currentplayer);
        
        // The active player must be switched before get_references, rope_references and
        // camera_referneces run, so they pick up the new character.
        GameManager.instance.player = GameManager.instance.newplayers[currentplayer].gameObject;
        GameManager.instance.lastPlayerTransform = GameManager.instance.player.transform;
        menu_player[index].SetActive(true);
        playerdetail[index].SetActive(true);
        playerprice[index].SetActive(true);
        if (PlayerPrefs.GetInt("player" + index) == 1)
        {

            PlayerPrefs.SetInt("player", index);
            if (index == 1)
            {
                playerprice[index].gameObject.SetActive(false);
            }
            else if (index == 2)
            {
                playerprice[index].gameObject.SetActive(false);
            }

        }
        else
        {
            selectbutton.SetActive(false);
        }
        GameManager.instance.get_references();
        RuntimeRope.instance.rope_references();
        cameraMove.instance.camera_referneces();
        print("checkd");



        // This check runs last and decides the price and select button the player finally sees.
        if (PlayerPrefs.GetInt("player" + index) == 0)
        {

            playerprice[index].SetActive(true);
            selectbutton.SetActive(false);

        }
        else
        {
            playerprice[index].SetActive(false);
            selectbutton.SetActive(true);
        }
        Sound_Manager.instance.play_Button_sound();
    }
    /// <summary>
    /// Same as next but backwards, wrapping from 0 to the last index. The reference refresh runs in
    /// a different order here than in next.
    /// </summary>
    public void pervs()
    {
        players[index].SetActive(false);
        playerdetail[index].SetActive(false);
        playerprice[index].SetActive(false);
        menu_player[index].SetActive(false);
        index--;
        if (index < 0)
        {


            index = players.Length - 1;


        }
        players[index].SetActive(true);
        playerdetail[index].SetActive(true);
        playerprice[index].SetActive(true);
        menu_player[index].SetActive(true);
        currentplayer = index;
        players[index].SetActive(true);
        PlayerPrefs.SetInt("player", currentplayer);
       
        GameManager.instance.player = GameManager.instance.newplayers[currentplayer].gameObject;
        GameManager.instance.lastPlayerTransform = GameManager.instance.player.transform;
       
        GameManager.instance.get_references();
        cameraMove.instance.camera_referneces();
        RuntimeRope.instance.rope_references();
        if (PlayerPrefs.GetInt("player" + index) == 1)
        {
                if (index == 1)
                {
                    playerprice[index].gameObject.SetActive(false);


            }
           
           else if (index == 2)
                {
                playerprice[index].gameObject.SetActive(false);

            }


            PlayerPrefs.SetInt("player", index);

        }
        else
        {
            selectbutton.SetActive(false);
        }

        if (PlayerPrefs.GetInt("player" + index) == 0)
        {

            playerprice[index].SetActive(true);
            selectbutton.SetActive(false);

        }
        else
        {
            playerprice[index].SetActive(false);
            selectbutton.SetActive(true);
        }
        Sound_Manager.instance.play_Button_sound();
    }

    /// <summary>
    /// Character 1 costs 200 coins and character 2 costs 400. Anything else, or too few coins, does
    /// nothing. Coins are stored in PlayerPrefs "coins", and ownership is stored as
    /// "player&lt;index&gt;" = 1.
    /// </summary>
    public void buy()
    {

        if (PlayerPrefs.GetInt("coins") >= 200&&index==1)
        {
            print("200");
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 200);
            coin_text_for_charcter_panel.text=PlayerPrefs.GetInt("coins").ToString();
            PlayerPrefs.SetInt("player" + index, 1);
            PlayerPrefs.SetInt("player", index);
            buybutton1.SetActive(false);

            selectbutton.SetActive(true);
            playerprice[index].gameObject.SetActive(false);
            

        }

        else if (PlayerPrefs.GetInt("coins") >= 400&&index==2)
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - 400);
            coin_text_for_charcter_panel.text=PlayerPrefs.GetInt("coins").ToString();
            PlayerPrefs.SetInt("player" + index, 1);
            PlayerPrefs.SetInt("player", index);
            buybutton2.SetActive(false);

            selectbutton.SetActive(true);
            playerprice[index].gameObject.SetActive(false);

        }
    }

    void modedelay()
    {

        mode_show();
        loading_panel.SetActive(false);
        _ads_manager.Instance._show_admob_Banner(GoogleMobileAds.Api.AdPosition.TopRight);
    }

    public void rateUsBtnClicked_mainMenu()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gameone");
        Sound_Manager.instance.play_Button_sound();
    }

    public void shareBtnClicked_mainMenu()
    {
        Sound_Manager.instance.play_Button_sound();
    }

    public void exitBtnClicked_mainMenu()
    {
        Sound_Manager.instance.play_Button_sound();
        quit_show();
    }

    public void soundBtnClicked()
    {

        if (Sound_Manager.isSound)
        {
            Sound_Manager.instance.soundOff();
        }
        else if (!Sound_Manager.isSound)
        {
            Sound_Manager.instance.soundOn();
        }
        Sound_Manager.instance.play_Button_sound();
    }
    #endregion

    #region [Mode Panel Methods]

    public void easyMediumHardBtnClicked(string diff)
    {
        switch (diff)
        {
            case "easy":
                GameManager.difficultyTypeIndex = 0;
                break;
            case "medium":
                GameManager.difficultyTypeIndex = 1;
                break;
            case "hard":
                GameManager.difficultyTypeIndex = 2;
                break;
        }
        level_show();
        Sound_Manager.instance.play_Button_sound();
		Analytics.CustomEvent("Mode_Type", new Dictionary<string, object>
		{
			{ "mode", GameManager.difficultyTypeIndex }
		});


	}
    #endregion

    #region [level Panel Methods]

    public void playBtnClicked_level()
    {
        mainMenu_hide();
        mode_hide();
        level_hide();
        loading_show(LoadingType.menu_gamePlay);
        Sound_Manager.instance.play_Button_sound();
	}

    public void backBtnClick_level()
    {
        level_hide();


        character_panel.SetActive(true);
        _ads_manager.Instance._show_admob_Banner(GoogleMobileAds.Api.AdPosition.Top);

    }

    /// <summary>
    /// level is 1-based: levels[level - 1] holds its Level_Manager. Level 0 is taken only while the
    /// tutorial is not finished, and starts the tutorial instead.
    /// </summary>
    public void levelsBtnClicked_level(int level)
    {
        if (PlayerPrefs.GetInt("isTutorial",0) == 0 && level == 0) {
            mainMenu_hide();
            mode_hide();
            level_hide();
            GameManager.instance.show_tutorial_1_showHand();
            tapOnBuildingTxt.SetActive(false);
            _ads_manager.Instance.hideBanner();
            return;
        }

        //it check weather player have unlocked the clicked level or not
        if (GameManager.unlock_level >= level)
        {
            mainMenu_hide();
            mode_hide();
            level_hide();
            loading_show(LoadingType.menu_gamePlay);
            Sound_Manager.instance.play_Button_sound();
           
            // targetType must be set before slider_checks and resetGamePlayUI, because both read
            // the target from it.
            GameManager.instance.targetType = levels[level - 1].GetComponent<Level_Manager>();

            slider_checks();

            GameManager.instance.target_enable();
            resetGamePlayUI();
            GameManager.current_level = level;
            GameManager.isRewardedShown = false;
            // The root and children 0 and 2 are made Static so the player hangs still until the
            // countdown sets them to Dynamic again.
            GameManager.instance.getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            GameManager.instance.getPlayerBody().transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            GameManager.instance.getPlayerBody().transform.GetChild(2).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            GameManager.instance.getPlayerBody().SetActive(true);
            tapOnBuildingTxt.SetActive(true);
            Analytics.CustomEvent("level_start" + analyticsAddVersionCode, new Dictionary<string, object>
            {
                { "level_index", level }
            });

        }
        GameManager.instance.check_rc();

    }
    #endregion

    #region [Target Panel Methods]

    public void mainMenuBtnClicked_mode()
    {
        mode_hide();
        character_panel.SetActive(true);
        GameManager.isrewarded_check = false;
        helpingScript.is_tap_enabale = false;
        Sound_Manager.instance.play_Button_sound();

        _ads_manager.Instance._show_admob_Banner(GoogleMobileAds.Api.AdPosition.TopRight);
    }
    #endregion

    /// <summary>
    /// Sets up one slider for distance or time targets. maxValue is the distance target or the time
    /// target; the time check comes after the distance one, so for a target with both the time
    /// value wins.
    /// </summary>
    public void slider_checks()
    {
        if (GameManager.instance.targetType.target == Target_Type.Distance || GameManager.instance.targetType.target == Target_Type.Distance_Coin)
        {

            print("level1");
            distance_slider.gameObject.SetActive(true);
            instance.distance_slider.maxValue =GameManager.instance.targetType.distance_target;
            distance_slider.gameObject.SetActive(true);
        }
        if (GameManager.instance.targetType.target == Target_Type.Time || GameManager.instance.targetType.target == Target_Type.Distance_Time || GameManager.instance.targetType.target == Target_Type.Distance_Time_Coin || GameManager.instance.targetType.target == Target_Type.Time_Coin)
        {
            print("level2");
            distance_slider.gameObject.SetActive(true);
            instance.distance_slider.maxValue = GameManager.instance.targetType.time_target;
            
        }
        else if (GameManager.instance.targetType.target == Target_Type.Coin)
        {
            distance_slider.gameObject.SetActive(false);
        }
        // The slider value is set to 0 last, so it is never left above the new maxValue.
        instance.distance_slider.value = 0;
    }
    #region [Quit Panel Methods]

    public void yesBtnClicked_quit()
    {
		Analytics.CustomEvent("quitBtn", new Dictionary<string, object>
		{
			{ "exit", true }
		});
		Sound_Manager.instance.play_Button_sound();
        Application.Quit();

     
    }

    public void noBtnClicked_quit()
    {
        quit_hide();
        Sound_Manager.instance.play_Button_sound();
        if (mainMenu_panel.activeSelf  && !level_panel.activeSelf)
        {
            _ads_manager.Instance._show_admob_smartBanner_according_deviceSize(GoogleMobileAds.Api.AdPosition.Top);
        }

    }

    #endregion

    #region [Pause Panel Methods]

    public void resumeBtnClicked_pause()
    {
        pause_hide();
        gamePlay_show();
        Sound_Manager.instance.play_Button_sound();
        GameManager.instance.getPlayerBody().GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        GameManager.instance.isTouch_Enable();
	}

    /// <summary>
    /// Restart keeps the current level. The body is turned off while the UI and player reset, then
    /// turned back on with its constraints released.
    /// </summary>
    public void restartBtnClicked_pause()
	{
        GameManager.instance.getPlayerBody().SetActive(false);
        resetGamePlayUI();
		pause_hide();
        target_show();
		Sound_Manager.instance.play_Button_sound();
        character_heli_reset();
        GameManager.instance.resetPlayer();
        GameManager.instance.getPlayerBody().SetActive(true);
        GameManager.instance.getPlayerBody().GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;

        helpingScript.is_tap_enabale = false;
        GameManager.isrewarded_check = false;
        istouch_enabled = false;
        pauseCount = 0;
        _ads_manager.Instance.hideBanner();
		Analytics.CustomEvent("Restart", new Dictionary<string, object>
		{
			{ "restart", GameManager.current_level  }
		});
	}

    public void character_heli_reset() 
    {
        character[currentplayer].gameObject.transform.localPosition = new Vector3(-7.73f, 3.07f, -1);
        helie[currentplayer].gameObject.transform.localPosition = new Vector3(16.4f, 20.8f, 0);

        RuntimeRope.instance.Destroy_Chain();
        GameManager.instance.newplayers[currentplayer].gameObject.transform.parent.GetComponent<Animator>().enabled = false;
        GameManager.instance.newplayers[currentplayer].gameObject.transform.parent.gameObject.SetActive(false);
        GameManager.instance.newplayers[currentplayer].gameObject.transform.parent.gameObject.SetActive(true);

        GameManager.instance.newplayers[currentplayer].gameObject.SetActive(false);
        GameManager.instance.newplayers[currentplayer].gameObject.SetActive(true);

    }

    /// <summary>
    /// Leaving from pause resets both ad counters, so pause and fail interstitial counts start over
    /// on the next play.
    /// </summary>
    public void mainMenuBtnClicked_pause()
	{
        
        GameManager.instance.isTouch_Disable(false);
        gamePlay_hide();
		pause_hide();
		loading_show(LoadingType.pause_menu);
        character_heli_reset();
        GameManager.instance.resetPlayer();
		Sound_Manager.instance.play_Button_sound();
		GameManager.instance.getPlayerBody().GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        pauseCount = 0;
        failCount = 0;
        GameManager.isrewarded_check = false;
        helpingScript.is_tap_enabale = false;
    }
	#endregion

	#region [Fail Panel Methods]

	/// <summary>
	/// Retry resets only the pause count. The fail count carries over to the next attempt.
	/// </summary>
	public void retryBtnClicked_fail()
	{
		if (fail_panel.activeSelf)
			fail_hide();
		if (complete_panel.activeSelf)
			complete_hide();
        GameManager.isrewarded_check = false;
        helpingScript.is_tap_enabale = false;
        istouch_enabled = false;
        target_show();
        character_heli_reset();
        GameManager.instance.resetPlayer();
		Sound_Manager.instance.play_Button_sound();
		resetGamePlayUI();
		
		pauseCount = 0;
        
       _ads_manager.Instance.hideBanner();
		Analytics.CustomEvent("Restart", new Dictionary<string, object>
		{
			{ "restart", GameManager.current_level  }
		});
	}

	/// <summary>
	/// The loading screen runs first and the player reset follows, so the menu appears only after
	/// the level state is cleared.
	/// </summary>
	public void mainMenuBtnClicked_fail()
	{
        character_heli_reset();
		if (gamePlay_panel.activeSelf)
			gamePlay_hide();
		if (fail_panel.activeSelf)
			fail_hide();
		if (complete_panel.activeSelf)
			complete_hide();
		
		loading_show(LoadingType.fail_menu);
		GameManager.instance.resetPlayer();
		Sound_Manager.instance.play_Button_sound();
		pauseCount = 0;
		failCount = 0;
        GameManager.instance.isTouch_Disable(false);
        GameManager.isrewarded_check = false;
        helpingScript.is_tap_enabale = false;
        istouch_enabled = false;
		
	}
	#endregion

	#region [Complete Panel Methods]

	public void nextBtnClicked_complete()
	{
        character_heli_reset();
        if (gamePlay_panel.activeSelf)
			gamePlay_hide();
		if (fail_panel.activeSelf)
			fail_hide();
		if (complete_panel.activeSelf)
			complete_hide();
		
		mainMenu_show();
		mode_show();
		level_show();
		GameManager.instance.resetPlayer();
		Sound_Manager.instance.play_Button_sound();

		pauseCount = 0;
		failCount = 0;

        GameManager.isrewarded_check = false;
        helpingScript.is_tap_enabale = false;
    }

    /// <summary>
    /// Loads the next level straight from the complete panel; after the last level, that level
    /// again.
    /// </summary>
    public void nextBtnClicked_complete_new()
	{
        character_heli_reset();
        GameManager.isrewarded_check = false;
        helpingScript.is_tap_enabale = false;
        istouch_enabled = false;
        print(GameManager.isrewarded_check);
        if (gamePlay_panel.activeSelf)
            gamePlay_hide();
        if (fail_panel.activeSelf)
            fail_hide();
        if (complete_panel.activeSelf)
            complete_hide();
        
        GameManager.instance.resetPlayer();
        Sound_Manager.instance.play_Button_sound();
        pauseCount = 0;
		failCount = 0;

		// The level is advanced before targetType is read, so the target and the analytics below
		// belong to the new level. The last level has none after it.
		if (GameManager.current_level < levels.Length)
			GameManager.current_level += 1;

		GameManager.instance.targetType = levels[GameManager.current_level - 1].GetComponent<Level_Manager>();
        GameManager.instance.target_enable();

        resetGamePlayUI();

        slider_checks();


        GameManager.isRewardedShown = false;
        GameManager.instance.getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        GameManager.instance.getPlayerBody().transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        GameManager.instance.getPlayerBody().transform.GetChild(2).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        GameManager.instance.getPlayerBody().SetActive(true);
		GameManager.instance.isTouch_Disable(false);
		target_show();
		Analytics.CustomEvent("level_start" + analyticsAddVersionCode, new Dictionary<string, object>
		{
			{ "level_index", GameManager.current_level }
		});

		

		Sound_Manager.instance.play_gamePlay_music();

        GameManager.instance.check_rc();

        _ads_manager.Instance.hideBanner();
	}
    #endregion

    /// <summary>
    /// Runs when a level fails. The first fail of a level offers the rewarded panel. Once a
    /// rewarded offer has been used (isRewardedShown), the fail panel shows and the flag is
    /// cleared, so the next fail offers the reward again.
    /// </summary>
    public void failFunctionCall()
	{
		// Ignored while the complete or pause panel is open, so a fail arriving after a win or
		// during a pause does not stack a second result screen.
		if (!complete_panel.activeSelf && !pause_panel.activeSelf)
		{
			if (!GameManager.isRewardedShown)
				rewarded_show();
			else
            {
				fail_show();
                if(GameManager.isRewardedShown)
                    GameManager.isRewardedShown = !GameManager.isRewardedShown;
            }
			gamePlay_hide();
			// The per-level fail event is sent once per device for each level. A PlayerPrefs key
			// with the level number in it stops the same level from sending it again.
			if (PlayerPrefs.GetInt("level_fail_individual_" + GameManager.current_level, 0) == 0)
			{
				Analytics.CustomEvent("level_fail_individual", new Dictionary<string, object>
				{
					{ "fail", GameManager.current_level }

				});
				PlayerPrefs.SetInt("level_fail_individual_" + GameManager.current_level, 1);
			}
		}
        
	}

    /// <summary>
    /// Handles a completed level: freezes the player's root and its children 0 and 2, colours the
    /// level button green and either asks for a rating or shows the complete panel.
    /// </summary>
    public void completeFunctionCall()
	{
		// Ignored while the fail or pause panel is open. The completion analytics event below is
		// outside this check, so it is always sent.
		if (!fail_panel.activeSelf && !pause_panel.activeSelf)
		{
            print("comp :" + GameManager.current_level);
			gamePlay_hide();
            GameManager.instance.getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            GameManager.instance.getPlayerBody().transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            GameManager.instance.getPlayerBody().transform.GetChild(2).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
			green();
			RuntimeRope.instance.Destroy_Chain();
			GameManager.instance.getPlayerBody().SetActive(false);
            if (PlayerPrefs.GetInt("RateUs", 0) == 0)
            {
            // Until the player has rated, every third level (3, 6, 9…) shows the rate-us panel
            // first. Either button on that panel then opens the complete panel.
            if (GameManager.current_level % 3 == 0)
            {
                rateUspanel.SetActive(true);

            }
            else {
                RateUshide();
            }
            }
            else {
                RateUshide();
            }
			// A level is unlocked only when the player finishes the highest unlocked level.
			// Replaying an earlier level leaves unlock_level as it is.
			if (GameManager.current_level == GameManager.unlock_level)
			{
				GameManager.unlock_level += 1;
				Prefrences.instance.set_UnlockLevel(GameManager.unlock_level);
                // unlock_level goes past 19 after level 19 is cleared. From then on the unlock-all
                // icon is hidden, as in Start.
                if (GameManager.unlock_level > 19)
                {
                    instance.unlockAllLevelIcon.SetActive(false);
                }
			}
        }
        print("comp2 :" + GameManager.current_level);
        Analytics.CustomEvent("level_complete" + analyticsAddVersionCode, new Dictionary<string, object>
		{
			{ "level_index", GameManager.current_level }
		});
	}

    public void green()
    {
        // Child order in the level content is taken to match level numbers, so level 1 is child 0.
        // current_level must be at least 1.
        level_panel.transform.Find("rect").Find("scrolRect").Find("content").GetChild(GameManager.current_level - 1).GetComponent<Image>().color = Color.green;
    }

    public void RateUshide()
    {
        rateUspanel.SetActive(false);
        setCompletePanelText();
        complete_panel.SetActive(true);
        GameManager.instance.getPlayerBody().SetActive(false);
        RuntimeRope.instance.Destroy_Chain();
        Invoke("complete_ad_delay", 0.15f);
    }

    public void RateUsShow()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gameone");
        rateUspanel.SetActive(false);
        setCompletePanelText();
        complete_panel.SetActive(true);
        Invoke("complete_ad_delay", 0.15f);
        GameManager.instance.getPlayerBody().SetActive(false);
        RuntimeRope.instance.Destroy_Chain();
        PlayerPrefs.SetInt("RateUs", 1);
    }

    public void noRewardedShow() {
        noRewardedpanel.SetActive(true);
    }
    public void noRewardedHide()
    {
        noRewardedpanel.SetActive(false);
    }

    public void nocashpanel()
    {
        not_enough_coins.SetActive(true);
    }
    public void nocahspasnelof()
    {
        not_enough_coins.SetActive(false);
    }

    /// <summary>
    /// Runs 0.15 s after the complete panel opens. Every third level also shows the level-complete
    /// interstitial, on the same %3 rule as the rate-us prompt.
    /// </summary>
    void complete_ad_delay()
    {
        _ads_manager.Instance._show_admob_smartBanner_according_deviceSize(GoogleMobileAds.Api.AdPosition.Top);
        if (GameManager.current_level % 3 == 0)
        {
            _ads_manager.Instance._level_complete_ads();
        }
    }

    #region [gamePlay Panel Methods]

    public void pauseBtnClicked_gamePlay()
	{
		gamePlay_hide();
		Sound_Manager.instance.play_Button_sound();
		pause_show();
	}

    /// <summary>
    /// Starts the 3-2-1 countdown. Toggling the player object off and on restarts its state, with
    /// the parent Animator now turned on.
    /// </summary>
    public void tapToGamePlayBtnClicked_gamePlay(GameObject self)
    {
        self.SetActive(false);
        threeTwoOne_panel.SetActive(true);
        GameManager.instance.newplayers[currentplayer].gameObject.transform.parent.GetComponent<Animator>().enabled = true;
        GameManager.instance.newplayers[currentplayer].gameObject.SetActive(false);
        GameManager.instance.newplayers[currentplayer].gameObject.SetActive(true);
    }

    /// <summary>
    /// Called at the end of the intro. Touch is turned on at once, but istouch_enabled is set only
    /// after 2.75 s.
    /// </summary>
    public void jhaz_end()
    {  
        if (PlayerPrefs.GetInt("isTutorial") == 1)
        {
            gamePlay_show();
            
        }
        GameManager.instance.isTouch_Enable();
        Invoke("again_check", 2.75f);
    }
    public bool istouch_enabled;
    public void again_check() {
        istouch_enabled = true;
    }
    #endregion

    int pauseCount;
    int failCount;

    #region [Rewarded Panel Methods]

    /// <summary>
    /// Sets both reward flags before the ad request, so the rest of the game can tell a rewarded
    /// resume from a normal one. Every exit path (retry, menu, next) clears them again.
    /// </summary>
    public void showRewardedVideoBtnClicked_rewarded()
    {
        Analytics.CustomEvent("Rewarded_Request", new Dictionary<string, object>
		{
			{ "rewarded", true }
		});
        GameManager.isrewarded_check = true;
        helpingScript.is_tap_enabale = true;
        _ads_manager.Instance.admobRewarded_unity();
    }

    public void noThanksBtnClicked_rewarded()
    {
        rewarded_hide();
		fail_show();
    }
    #endregion

    #region [Target Panel Methods]

    //this method is used to set target tutorial in tsrget panel
    public void setTargetTxt(string s1)
    {
        TargetTxt[0].text = s1;
        TargetTxt[0].gameObject.SetActive(true);
        TargetTxt[1].gameObject.SetActive(false);
        TargetTxt[2].gameObject.SetActive(false);
    }
    //this method is used to set target tutorial in tsrget panel
    public void setTargetTxt(string s1, string s2)
    {
        TargetTxt[0].text = s1;
        TargetTxt[1].text = s2;
        TargetTxt[0].gameObject.SetActive(true);
        TargetTxt[1].gameObject.SetActive(true);
        TargetTxt[2].gameObject.SetActive(false);
    }
    //this method is used to set target tutorial in tsrget panel
    public void setTargetTxt(string s1, string s2, string s3)
    {
        TargetTxt[0].text = s1;
        TargetTxt[1].text = s2;
        TargetTxt[2].text = s3;
        TargetTxt[0].gameObject.SetActive(true);
        TargetTxt[1].gameObject.SetActive(true);
        TargetTxt[2].gameObject.SetActive(true);
    }

    public void unlockAllLevelBtnClicked()
    {
        Prefrences.instance.purchased_unlockAllLevels();
    }

    #endregion

    public void okBtnClicked_noRewarded()
    {
        noRewardedHide();
    }

    //this method is used to reset all gameplay UI upon restart
    void resetGamePlayUI()
    {
        GameManager.noOfCoins = 0;
        setCoinText(0);
        setDistanceText(0f);

        if (GameManager.instance.targetType.target == Target_Type.Time || GameManager.instance.targetType.target == Target_Type.Distance_Time || GameManager.instance.targetType.target == Target_Type.Distance_Time_Coin || GameManager.instance.targetType.target == Target_Type.Time_Coin)
        {
            //timer setting
            setTimerText(GameManager.instance.targetType.time_target);
            // remainingTime starts at the full time target, the same value the timer text shows.
            GameManager.remainingTime = GameManager.instance.targetType.time_target;
            instance.timerObj_Show();
        }
        else
            instance.timerObj_Hide();

        setTargetTextAll();
    }

    /// <summary>
    /// Builds the target lines from the target type. A type not listed here leaves the text from
    /// the previous level in place.
    /// </summary>
    void setTargetTextAll()
    {
        switch (GameManager.instance.targetType.target)
        {
            case Target_Type.Coin:
                {
                    setTargetTxt("GET " + GameManager.instance.targetType.coin_target + " COINS");
                    break;
                }
            case Target_Type.Distance:
                {
                    setTargetTxt("COVER " + GameManager.instance.targetType.distance_target + " METER DISTANCE");
                    break;
                }
            case Target_Type.Distance_Coin:
                {
                    setTargetTxt("COVER " + GameManager.instance.targetType.distance_target + " METER DISTANCE", "GET " + GameManager.instance.targetType.coin_target + " COINS");
                    break;
                }
            case Target_Type.Distance_Time:
                {
                    setTargetTxt("COVER " + GameManager.instance.targetType.distance_target + " METER DISTANCE", "TIME " + GameManager.instance.targetType.time_target + " SECONDS");
                    break;
                }
            case Target_Type.Distance_Time_Coin:
                {
                    setTargetTxt("COVER " + GameManager.instance.targetType.distance_target + " METER DISTANCE", "TIME " + GameManager.instance.targetType.time_target + " SECONDS", "GET " + GameManager.instance.targetType.coin_target + " COINS");
                    break;
                }
            case Target_Type.Time:
                {
                    setTargetTxt("TIME " + GameManager.instance.targetType.time_target + " SECONDS");
                    break;
                }
            case Target_Type.Time_Coin:
                {
                    setTargetTxt("TIME " + GameManager.instance.targetType.time_target + " SECONDS", "GET " + GameManager.instance.targetType.coin_target + " COINS");
                    break;
                }
        }
    }

    #region [complete or exit tutorial methods]

    public void completeTutorialBtnClicked()
    {
        completeTutorial_panel.SetActive(false);
        character_heli_reset();
        Destroy(level_panel.transform.Find("rect").Find("scrolRect").Find("content").Find("1").Find("TutorialBtn").gameObject);
        GameManager.instance.completeTutorialBtnClicked();
        istouch_enabled = false;
    }


    #endregion

    #region [show and hide panels methods]

    public void mainMenu_show()
    {
        mainMenu_panel.SetActive(true);
        _ads_manager.Instance._show_admob_Banner(GoogleMobileAds.Api.AdPosition.TopLeft);
    }

    void mainMenu_hide()
    {
        mainMenu_panel.SetActive(false);
    }

    public void mode_show()
    {
        mode_panel.SetActive(true);
        character_panel.SetActive(false);

    }

    void mode_hide()
    {
        mode_panel.SetActive(false);
    }

	static LoadingType loadingType = LoadingType.menu_gamePlay;
    /// <summary>
    /// The parameter hides the static loadingType field; the coroutine gets the value passed in
    /// here, never the field.
    /// </summary>
    void loading_show(LoadingType loadingType)
    {
        // The sprite index is reset on every call, so a new loading run always starts from the
        // first frame even if an earlier one was cut short.
        Loading_index = 0;
        loadingImage.sprite = loadingSprite[Loading_index];
        loading_panel.SetActive(true);
        StartCoroutine(loading(loadingType));
        _ads_manager.Instance._show_admob_Banner(GoogleMobileAds.Api.AdPosition.TopRight);
    }

    void loading_hide()
    {
        loading_panel.SetActive(false);
    }

    void quit_show()
    {
        quit_panel.SetActive(true);
        quitAdDelay();


    }

    void quitAdDelay()
    {

       _ads_manager.Instance._show_admob_Banner(GoogleMobileAds.Api.AdPosition.TopLeft);
    }

    void quit_hide()
    {
        quit_panel.SetActive(false);
        _ads_manager.Instance._show_admob_Banner(GoogleMobileAds.Api.AdPosition.TopLeft);
    }

    void tutotial_show()
    {
        tutorial_panel.SetActive(true);
    }

    void tutorial_hide()
    {
        tutorial_panel.SetActive(false);
    }

    void setting_show()
    {
        setting_panel.SetActive(true);
    }

    void setting_hide()
    {
        setting_panel.SetActive(false);
    }

	/// <summary>
	/// The pause panel does not open once the game is failed. The player body is frozen with
	/// FreezeAll, and every resume or leave path sets constraints back to None.
	/// </summary>
	void pause_show()
	{
        if (!GameManager.isGameFail)
        {
            pause_panel.SetActive(true);
            GameManager.instance.isTouch_Disable(false);
            GameManager.instance.getPlayerBody().GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            // The banner and the pause ad are delayed by 0.25 s so they come after the panel has
            // been activated.
            Invoke("pause_ad_delay", 0.25f );
        }

        
    }

    /// <summary>
    /// Counts pauses and shows the pause interstitial on every second one. Restart and returning to
    /// the menu reset the counter to zero, so only pauses within one attempt add up.
    /// </summary>
    void pause_ad_delay()
    {
		_ads_manager.Instance._show_admob_smartBanner_according_deviceSize(GoogleMobileAds.Api.AdPosition.Top);
		// The counter goes up inside the delayed call, not in pause_show, so a pause that is
		// closed within 0.25 s still counts once the invoke fires.
		pauseCount++;
		if(pauseCount == 2)
		{
			pauseCount = 0;
			_ads_manager.Instance._level_pause_ads();
		}
    }

    void pause_hide()
	{
		pause_panel.SetActive(false);
        _ads_manager.Instance.hideBanner();
    }

    void fail_show()
    {
        setFailPanelText();
        fail_panel.SetActive(true);
        Invoke("fail_ad_delay", 0.25f);
    }

    /// <summary>
    /// The fail interstitial plays on every third fail, and only after level 1. Leaving to the main
    /// menu resets the count, but retry does not, so fails across retries of the same run add up.
    /// </summary>
    void fail_ad_delay()
    {
        _ads_manager.Instance._show_admob_smartBanner_according_deviceSize(GoogleMobileAds.Api.AdPosition.Top);
        if (GameManager.current_level > 1)
        {
            failCount++;
            if (failCount == 3)
            {
                failCount = 0;
                _ads_manager.Instance._level_fail_ads();
            }
        }
    }

    void fail_hide()
	{
		fail_panel.SetActive(false);
        _ads_manager.Instance.hideBanner();
    }

	public void gamePlay_show()
	{
		gamePlay_panel.SetActive(true);
        _ads_manager.Instance.hideBanner();
    }

	void gamePlay_hide()
	{
		gamePlay_panel.SetActive(false);
	}

	/// <summary>
	/// Shows the rewarded offer with the coin balance. If no video is ready yet, it polls until one
	/// is.
	/// </summary>
	void rewarded_show()
	{
		coins_text.text = "Available Coins : " + PlayerPrefs.GetInt("coins").ToString();
		if (_ads_manager.Instance.isRewarded_Available())
			rewarde_text.text = "Video Available";
		else
		{
			rewarde_text.text = "Video Not Available";
			// Any earlier polling coroutine is stopped first, so opening the panel again never
			// leaves two loops writing the label.
			if (checkVideoRoutine != null){
				StopCoroutine (checkVideoRoutine);
				checkVideoRoutine = null;
			}
			checkVideoRoutine = checkVideo ();
			StartCoroutine(checkVideoRoutine);
		}
		
		rewarded_panel.SetActive(true);
	}
	IEnumerator checkVideoRoutine;
	/// <summary>
	/// Checks every 0.30 s and stops at the first video that is ready. It is also stopped from
	/// rewarded_hide.
	/// </summary>
	IEnumerator checkVideo()
	{
		while(true)
		{
			yield return new WaitForSeconds (0.30f);
			if (_ads_manager.Instance.isRewarded_Available())
			{
				rewarde_text.text = "Video Available";
				break;
			}
		}
	}

	/// <summary>
	/// Hiding the panel stops the poll. Without this the coroutine keeps running after the panel is
	/// gone.
	/// </summary>
	public void rewarded_hide()
	{
		rewarded_panel.SetActive(false);
		if (checkVideoRoutine != null){
			StopCoroutine (checkVideoRoutine);
			checkVideoRoutine = null;
		}
	}

	public void level_show()
	{
		level_panel.SetActive(true);
        _ads_manager.Instance.hideBanner();
	}

	public void level_hide()
	{
		level_panel.SetActive(false);
	}



	public void target_show()
	{
		target_Panel.SetActive(true);
       
    }

    public void target_hide()
	{
		target_Panel.SetActive(false);
	}

	public void complete_hide()
	{
		complete_panel.SetActive(false);
		_ads_manager.Instance.hideBanner();
    }

    /// <summary>
    /// Steps through loadingSprite every 0.25 s and acts only after the last frame has been shown,
    /// so the loading screen lasts about loadingSprite.Length × 0.25 s (8 sprites give 2 s). An
    /// empty loadingSprite array throws on the first index before any branch runs.
    /// </summary>
    IEnumerator loading(LoadingType loadingType)
    {

		while (true)
		{

			loadingImage.sprite = loadingSprite[Loading_index];

			yield return new WaitForSeconds(0.25f);
			// The index is compared before it is incremented, so the last sprite stays on screen
			// for a full 0.25 s before the panel switches.
			if (Loading_index == (loadingSprite.Length - 1))
			{
				if (loadingType == LoadingType.menu_gamePlay)
				{

					loading_hide();
					target_show();
					Sound_Manager.instance.play_gamePlay_music();

					_ads_manager.Instance.hideBanner();

                }
				else if (loadingType == LoadingType.pause_menu)
				{
					loading_hide();
					mainMenu_show();
					Sound_Manager.instance.play_menu_music();

					_ads_manager.Instance._show_admob_smartBanner_according_deviceSize(GoogleMobileAds.Api.AdPosition.Top);

                }

				else if (loadingType == LoadingType.fail_menu)
				{
					loading_hide();
					mainMenu_show();
					Sound_Manager.instance.play_menu_music();
					
					_ads_manager.Instance._show_admob_smartBanner_according_deviceSize(GoogleMobileAds.Api.AdPosition.Top);

                }

				else if(loadingType == LoadingType.complete_menu)
				{
					loading_hide();
					mainMenu_show();
					mode_show();
					level_show();
					Sound_Manager.instance.play_menu_music();

					_ads_manager.Instance._show_admob_smartBanner_according_deviceSize(GoogleMobileAds.Api.AdPosition.Top);

                }
				else if(loadingType == LoadingType.mode_play)
				{
					mode_show();
					loading_hide();

					_ads_manager.Instance._show_admob_Banner(GoogleMobileAds.Api.AdPosition.TopLeft);
                }
				
				break;
			}
			Loading_index++;
		}
	}

    [HideInInspector]
    public GameObject tutorial1Obj;

    public void show_completeTutorial_panel() {
        completeTutorial_panel.SetActive(true);
    }

	public void show_3_2_1_go_panel() {
		threeTwoOne_panel.SetActive(true);
    }

	public void hide_3_2_1_go_panel() {
		threeTwoOne_panel.SetActive(false);
    }

    public GameObject getTapToPlayBtn()
    {
        return tapToPlayBtn;
    }

    #endregion
    /// <summary>
    /// Remaining amounts are target minus progress. With a 500 m target and 320 m covered, 180 M is
    /// shown. Distance is floored before the subtraction, and time after it.
    /// </summary>
    public void setFailPanelText()
    {
        if (GameManager.isTarget_distance)
        {
            if (GameManager.isTarget_distance_done)
            {
                distance_txt_fail.text = "REMAINING DISTANCE : " + "0" + " M";
                distance_txt_fail.color = Color.white;
            }
            else
            {
                distance_txt_fail.text = "REMAINING DISTANCE : " + (Mathf.FloorToInt(GameManager.instance.targetType.distance_target) - GameManager.instance.target_distance) + " M";
                distance_txt_fail.color = Color.white;
            }
            distance_txt_fail.gameObject.SetActive(true);
        }
        else
            distance_txt_fail.gameObject.SetActive(false);
        if (GameManager.isTarget_time)
        {
            time_txt_fail.text = "REMAINING TIME : " + (Mathf.FloorToInt(GameManager.instance.targetType.time_target - GameManager.instance.target_time)) + " SEC";
            time_txt_fail.color = Color.white;
            time_txt_fail.gameObject.SetActive(true);
        }
        else
            time_txt_fail.gameObject.SetActive(false);
        if (GameManager.isTarget_coin)
        {
            if (GameManager.isTarget_coin_done)
            {
                coin_txt_fail.color = Color.white;
                coin_txt_fail.text = "REMAINING COINS : " + "0";
            }
            else
            {
                coin_txt_fail.text = "REMAINING COINS : " + (GameManager.instance.targetType.coin_target - GameManager.instance.target_coin);
                coin_txt_fail.color = Color.white;
            }
            coin_txt_fail.gameObject.SetActive(true);
        }
        else
            coin_txt_fail.gameObject.SetActive(false);
    }

    /// <summary>
    /// The complete panel shows the targets themselves (distance, coins) rather than the amounts
    /// reached. Only the time line uses progress.
    /// </summary>
    public void setCompletePanelText()
    {
        if (GameManager.isTarget_distance)
        {
            distance_txt_complete.text = "DISTANCE COMPLETED : " + (Mathf.FloorToInt(GameManager.instance.targetType.distance_target)) + " M";
            distance_txt_complete.gameObject.SetActive(true);
        }
        else
            distance_txt_complete.gameObject.SetActive(false);
        if (GameManager.isTarget_time)
        {
            time_txt_complete.text = "REMAINING TIME : " + (Mathf.FloorToInt(GameManager.instance.targetType.time_target - GameManager.instance.target_time)) + " SEC";
            time_txt_complete.gameObject.SetActive(true);
        }
        else
            time_txt_complete.gameObject.SetActive(false);
        if (GameManager.isTarget_coin)
        {
            coin_txt_complete.text = "Coins COLLECTED : " + (GameManager.instance.targetType.coin_target);
            coin_txt_complete.gameObject.SetActive(true);
        }
        else
            coin_txt_complete.gameObject.SetActive(false);
    }


    /// <summary>
    /// For time targets the slider shows time used: maxValue 30 and 12 s left gives 18. The
    /// slider's maxValue must already be time_target, which slider_checks sets.
    /// </summary>
    public void setTimerText(float time)
    {
        timer.text = Mathf.FloorToInt(time) + " SEC";

        if ((GameManager.instance.targetType.target == Target_Type.Time || GameManager.instance.targetType.target == Target_Type.Distance_Time || GameManager.instance.targetType.target == Target_Type.Distance_Time_Coin || GameManager.instance.targetType.target == Target_Type.Time_Coin))
        {
            instance.distance_slider.value = instance.distance_slider.maxValue - time;
        }
    }

    public bool isTimerEnable()
    {
        return timerObject.activeSelf;
    }

    public void setRewardedStatus(string status, Color color)
    {
        rewardedStatus.text = status;
        rewardedStatus.color = color;
    }

    public void timerObj_Show()
    {
        timerObject.SetActive(true);
       
    }

    public void timerObj_Hide()
    {
        timerObject.SetActive(false);
    }

    public void distanceObj_Show()
    {
        distanceObject.SetActive(true);
    }

    public void distanceObj_Hide()
    {
        distanceObject.SetActive(false);
    }

    public void coinObj_Show()
    {
        coinObject.SetActive(true);
    }

    public void coinObj_Hide()
    {
        coinObject.SetActive(false);
    }

    public void GAddi()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gametwo");
    }

    public void scooter()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gamethree");
    }


    /// <summary>
    /// Index 0 is remove ads and index 1 is unlock all levels. These must match what inAppDeals
    /// expects.
    /// </summary>
    public void removeadss()
    {
             _ads_manager.Instance.inAppDeals(0);
		
        }


        public void unlock_levels()
        {
             _ads_manager.Instance.inAppDeals(1);

        }
    public void privacyPolicyBtnclicked()
    {
        Application.OpenURL("https://privacy.example");
    }

    /// <summary>
    /// When isNewLine is false the text is added to the end, so repeated calls build up a log in
    /// infoTxt.
    /// </summary>
    public void setBannerInfo(string info, bool isNewLine = true)
    {
        if (isNewLine)
            infoTxt.text = info;
        else
            infoTxt.text += info;
    }

    /// <summary>
    /// Resumes play after the 3-2-1 countdown that follows a rewarded video. The UI and touch are
    /// turned on first, then the body is made Dynamic again so the physics start with input already
    /// live.
    /// </summary>
    public void threeTwoOneClickedAfterRewarded()
    {
        instance.gamePlay_show();
        GameManager.instance.isTouch_Enable();
        instance.hide_3_2_1_go_panel();

        // Only the root is checked for Static. Children 0 and 2 are always set to Dynamic,
        // matching the three bodies that are frozen at level start and completion.
        if (GameManager.instance.getPlayerBody().GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Static)
            GameManager.instance.getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;

        GameManager.instance.getPlayerBody().transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        GameManager.instance.getPlayerBody().transform.GetChild(2).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        GameManager.isEmptyColliderTouchBodyShouldDynamic = false;
    }
}
