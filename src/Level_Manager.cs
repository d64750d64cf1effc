/*
 * Defines the kinds of level goal. On the level-select container named "content", it shows or
 * hides each level's lock icon and colors reached levels green, using GameManager.unlock_level.
 */
using UnityEngine;
using UnityEngine.UI;

public enum Target_Type
{
    Coin,
    Distance,
    Distance_Coin,
    Distance_Time,
    Distance_Time_Coin,
    Time,
    Time_Coin
}

public class Level_Manager : MonoBehaviour
{
    public Target_Type target;
    [HideInInspector]
    public float[] scrollBarPosition;
    public float distance_target;
    public float time_target;
    public int coin_target;




    private void OnEnable()
    {
        if (name == "content")
        {
            set_level_lock_unlock();
        }
    }

    void set_level_lock_unlock()
    {
        // Child 0 is never locked. For unlock_level 3, children 1 and 2 lose their lock and
        // children 0 and 1 turn green, while children from 3 onward stay locked.
        for (int i = 1; i < transform.childCount; i++)
        {
            if ((i + 1) <= GameManager.unlock_level)
            {
                transform.GetChild(i).Find("lock").gameObject.SetActive(false);
                transform.GetChild(i - 1).GetComponent<Image>().color = Color.green;
            }
            else
            {
                transform.GetChild(i).Find("lock").gameObject.SetActive(true);
            }
        }
    }
}
