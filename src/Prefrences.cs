/*
 * Loads and stores persisted settings and progress through PlayerPrefs. Awake registers the static
 * instance and then pulls the saved sound, mode, difficulty, coin and unlocked-level values into
 * Sound_Manager and GameManager. Keys that are absent are written with default values. The
 * remaining methods each write one key, so a change survives to the next launch. Awake calls
 * through Sound_Manager.instance, so that singleton must already be assigned when this Awake runs.
 */
using UnityEngine;

public class Prefrences : MonoBehaviour
{
    public static Prefrences instance;

    private void Awake()
    {
        instance = this;

        pre_Preferences();
    }

    void pre_Preferences()
    {
        // With no saved key, nothing is called, and Sound_Manager keeps its default isSound of
        // true and leaves the button sprite unchanged.
        if (PlayerPrefs.HasKey("isSound"))
        {
            // soundOn and soundOff call setSoundPref themselves, so this writes the same value
            // back.
            if (PlayerPrefs.GetInt("isSound") == 1)
            {
                Sound_Manager.instance.soundOn();
            }
            else
            {
                Sound_Manager.instance.soundOff();
            }
        }
        // A missing key gives index 0, but nothing is written, so the key stays absent until
        // set_modeTypeIndex runs.
        if (PlayerPrefs.HasKey("modeTypeIndex"))
        {
            GameManager.modeTypeIndex = PlayerPrefs.GetInt("modeTypeIndex");
        }
        else
        {
            GameManager.modeTypeIndex = 0;
        }

        if (PlayerPrefs.HasKey("difficultyTypeIndex"))
        {
            GameManager.difficultyTypeIndex = PlayerPrefs.GetInt("difficultyTypeIndex");
        }
        else
        {
            GameManager.difficultyTypeIndex = 0;
        }


        // Seeding zero means the high-score getters return 0 on a first run.
        if (!PlayerPrefs.HasKey("mode_easy_highest_score"))
        {
            PlayerPrefs.SetInt("mode_easy_highest_score", 0);
        }

        if (!PlayerPrefs.HasKey("mode_medium_highest_score"))
        {
            PlayerPrefs.SetInt("mode_medium_highest_score", 0);
        }

        if (!PlayerPrefs.HasKey("mode_hard_highest_score"))
        {
            PlayerPrefs.SetInt("mode_hard_highest_score", 0);
        }



        if (!PlayerPrefs.HasKey("Removeads"))
        {
            PlayerPrefs.SetInt("Removeads", 0);
        }


        // On a first run only the key is written; GameManager.noOfCoins keeps whatever value it
        // already had.
        if (!PlayerPrefs.HasKey("noOfCoins"))
        {
            PlayerPrefs.SetInt("noOfCoins", 0);
        }
        else
        {
            GameManager.noOfCoins = PlayerPrefs.GetInt("noOfCoins");
        }

        if (!PlayerPrefs.HasKey("coins"))
        {
            PlayerPrefs.SetInt("coins", 0);
        }
        else
        {
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins"));
        }

        // A first run stores level 1 but does not assign GameManager.unlock_level here.
        if (!PlayerPrefs.HasKey("unlock_level"))
        {
            PlayerPrefs.SetInt("unlock_level", 1);
        }
        else
        {
            GameManager.unlock_level = PlayerPrefs.GetInt("unlock_level");
        }
    }


    /// <summary>
    /// The 1/0 encoding matches the check in pre_Preferences.
    /// </summary>
    public void setSoundPref(bool isSound)
    {
        if (isSound)
            PlayerPrefs.SetInt("isSound", 1);
        else
            PlayerPrefs.SetInt("isSound", 0);
    }

    public void set_modeTypeIndex(int index)
    {
        PlayerPrefs.SetInt("modeTypeIndex", index);
    }

    public void set_difficultyTypeIndex(int index)
    {
        PlayerPrefs.SetInt("difficultyTypeIndex", index);
    }

    public void setEasyModeHighestScore(int score)
    {
        PlayerPrefs.SetInt("mode_easy_highest_score", score);
    }

    public void setMediumModeHighestScore(int score)
    {
        PlayerPrefs.SetInt("mode_medium_highest_score", score);
    }

    public void setHardModeHighestScore(int score)
    {
        PlayerPrefs.SetInt("mode_hard_highest_score", score);
    }

    public int getEasyModeHighestScore()
    {
        return PlayerPrefs.GetInt("mode_easy_highest_score");
    }
    public int getMediumModeHighestScore()
    {
        return PlayerPrefs.GetInt("mode_medium_highest_score");
    }
    public int getHardModeHighestScore()
    {
        return PlayerPrefs.GetInt("mode_hard_highest_score");
    }




    public void purchased_RemoveAds()
    {
        PlayerPrefs.SetInt("Removeads", 1);
    }


    /// <summary>
    /// Sets both statics and the saved value to 20, then hides and re-shows the level screen
    /// through UI_Manager. Level_Manager recomputes its locks in OnEnable on the object named
    /// content.
    /// </summary>
    public void purchased_unlockAllLevels()
    {
        GameManager.unlock_level = 20;
        GameManager.current_level = 20;
        PlayerPrefs.SetInt("unlock_level", 20);
        UI_Manager.instance.level_hide();
        UI_Manager.instance.level_show();

    }

    /// <summary>
    /// Writes the noOfCoins key, which is separate from the "coins" key that powerUps_trigger
    /// increments on each pickup.
    /// </summary>
    public void set_coins(int coin)
    {
        PlayerPrefs.SetInt("noOfCoins", coin);
    }

    public void set_UnlockLevel(int level)
    {
        PlayerPrefs.SetInt("unlock_level", level);
    }
}
