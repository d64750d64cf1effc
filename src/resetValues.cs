/*
 * Records the object's starting position and rotation in Start so resetPositions can restore them.
 * When an object whose name contains body enters a tutorial trigger, it pauses the game and shows
 * the next tutorial step.
 */
using UnityEngine;

public class resetValues : MonoBehaviour
{
    Vector3 initialPosition;
    Quaternion initialRotation;
    public static resetValues instance;

    void Start()
    {
        // Each copy overwrites the static, so only the last one to run Start is reachable through
        // instance.
        instance = this;
        initialPosition = transform.position;
        initialRotation = transform.rotation;
    }

    public void resetPositions()
    {
        transform.position = initialPosition;
        transform.rotation = initialRotation;
    }


    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name.Contains("tutorialTriggerObj") && gameObject.name.Contains("body"))
        {
            // A time scale of 0 freezes physics and deltaTime-based motion until other code
            // restores it.
            Time.timeScale = 0;
            GameManager.instance.show_next_tutorial();
        }
    }
}
