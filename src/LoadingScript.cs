/*
 * Loads the scene after the active one in build order when loading_show runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScript : MonoBehaviour
{
    int index;

    void Start()
    {

    }


    void loading_show()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

}
