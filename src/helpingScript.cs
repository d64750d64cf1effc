/*
 * Sits on a tap button and finishes the 3-2-1-Go countdown and the tutorial steps through
 * UI_Manager. after_3_2_1_Go hides the countdown panel. If GameManager.isrewarded_check is set, it
 * makes a static player body dynamic again and enables the button and its first child; otherwise
 * it disables both. check_is applies the same enable or disable from the static is_tap_enabale
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;


public class helpingScript : MonoBehaviour
{

    public static helpingScript instance = null;


    void Start()
    {
        // Assigned in Start rather than Awake, so it is still null for code that runs before this
        // object starts.
        instance = this;
    }


    public static bool is_tap_enabale = false;
    public void after_3_2_1_Go()
    {
        // GetInt returns 0 for a missing key, so gameplay is shown only once isTutorial has been
        // saved as 1.
        if (PlayerPrefs.GetInt("isTutorial") == 1)
        {
            UI_Manager.instance.gamePlay_show();
        }

        UI_Manager.instance.hide_3_2_1_go_panel();


        if (GameManager.isrewarded_check)
        {
            // Only a body left Static is switched. The body and its children 0 and 2 become
            // Dynamic, while child 1 is left as it is.
            if (GameManager.instance.getPlayerBody().GetComponent<Rigidbody2D>().bodyType == RigidbodyType2D.Static)
            {
                GameManager.instance.getPlayerBody().GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                GameManager.instance.getPlayerBody().transform.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                GameManager.instance.getPlayerBody().transform.GetChild(2).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            }

            transform.GetComponent<Button>().enabled = true;
            transform.GetChild(0).gameObject.SetActive(true);
            GameManager.instance.isTouch_Enable();
        }
        else if (!GameManager.isrewarded_check)
        {
            transform.GetComponent<Button>().enabled = false;

            transform.GetChild(0).gameObject.SetActive(false);
        }


        // Cleared after every countdown, whichever branch ran.
        GameManager.isEmptyColliderTouchBodyShouldDynamic = false;
    }

    public void jhz()
    {
        UI_Manager.instance.jhaz_end();

        // A missing isTutorial key reads as 0, so tutorial_extra also shows on any level before
        // the tutorial flag is saved.
        if (GameManager.current_level == 1 || PlayerPrefs.GetInt("isTutorial") == 0)
        {
            print(GameManager.current_level);
            UI_Manager.instance.tutorial_extra.SetActive(true);
        }
    }


    public void check_is()
    {
        if (is_tap_enabale)
        {
            transform.GetComponent<Button>().enabled = true;

            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetComponent<Button>().enabled = false;

            transform.GetChild(0).gameObject.SetActive(false);
        }
    }


}
