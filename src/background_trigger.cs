/*
 * Leapfrogs the scenery along the x axis and handles the player landing on the road. When the
 * object named "body" enters this trigger, nextObjectToMove is moved addNextPositionX ahead of
 * this object, or of its parent when this object is named "collider_trigger". Other triggers also
 * scatter four random roadItems clones around the new spot, at most once per pass. A road
 * collision outside the tutorial flag sets the shared fail state, removes the rope, plays effects
 * and calls the UI fail routine 1.5 seconds later.
 */
using UnityEngine;

public class background_trigger : MonoBehaviour {

    public float addNextPositionX;
    public GameObject  nextObjectToMove;
    public GameObject[] roadItems;
    public GameObject cloneParent;

    /// <summary>
    /// Recorded in Start, before any move, so resetPosition can return the piece to its scene
    /// position.
    /// </summary>
    private Vector3 firstPosition;
    private bool isRoadItemTrigger;
    /// <summary>
    /// Static, so one landing on the road sets it for every instance and blocks further fail
    /// sequences.
    /// </summary>
    public static bool isTouchToRoad;

    /// <summary>
    /// Each Awake overwrites this, so it holds whichever instance woke last.
    /// </summary>
    public static background_trigger instance = null;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        // A child named "collider_trigger" stands for its parent, so the parent's position is
        // stored and later restored instead of its own.
        if (gameObject.name == "collider_trigger")
        {
            firstPosition = new Vector3(transform.parent.position.x, transform.parent.position.y, transform.parent.position.z);
        }
        else
            firstPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }
	
    public void resetPosition()
    {
        if (gameObject.name == "collider_trigger")
        {
            transform.parent.position = new Vector3(firstPosition.x, firstPosition.y, firstPosition.z);
        }
        else
            transform.position = new Vector3(firstPosition.x, firstPosition.y, firstPosition.z);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "body")
        {
            if(gameObject.name == "collider_trigger")
                nextObjectToMove.transform.position = new Vector3(transform.parent.position.x + addNextPositionX, transform.parent.position.y, transform.parent.position.z);
            else
            {

                // The next piece lies behind this one only after the pieces have cycled round, so
                // clearing the flag lets this trigger spawn items again for the new pass.
                if (nextObjectToMove.transform.position.x < transform.position.x)
                    isRoadItemTrigger = false;
                nextObjectToMove.transform.position = new Vector3(transform.position.x + addNextPositionX, transform.position.y, transform.position.z);

                if(!isRoadItemTrigger)
                {
                    // Random.Range with int bounds excludes the upper bound, so any entry of
                    // roadItems may be picked.
                    GameObject go = Instantiate(roadItems[Random.Range(0, roadItems.Length)]);
                    // Random.Range(-18, -13) yields -18 to -14, so subtracting it puts this item
                    // 14 to 18 units past the moved piece. The following calls give +6 to +10, 0
                    // to -4 and -10 to -12.
                    go.transform.position = new Vector3(transform.position.x + addNextPositionX - Random.Range(-18 , -13), -3, 0);
                    // Clones are parented to cloneParent so they are grouped under one object.
                    go.transform.parent = cloneParent.transform;
                    go = Instantiate(roadItems[Random.Range(0, roadItems.Length)]);
                    go.transform.position = new Vector3(transform.position.x + addNextPositionX - Random.Range(-10, -5), -3, 0);
                    go.transform.parent = cloneParent.transform;
                    go = Instantiate(roadItems[Random.Range(0, roadItems.Length)]);
                    go.transform.position = new Vector3(transform.position.x + addNextPositionX - Random.Range(0, 5), -3, 0);
                    go.transform.parent = cloneParent.transform;
                    go = Instantiate(roadItems[Random.Range(0, roadItems.Length)]);
                    go.transform.position = new Vector3(transform.position.x + addNextPositionX - Random.Range(10, 13), -3, 0);
                    go.transform.parent = cloneParent.transform;
                    isRoadItemTrigger = true;
                }
            }
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // With the "isTutorial" key unset or zero, touching the road never fails the run.
        if(PlayerPrefs.GetInt("isTutorial" , 0) != 0)
        {
            // Only the object named "road" reacts, and a body whose parent is named "Rocket" is
            // excluded.
            if(gameObject.name == "road" && coll.gameObject.name == "body" && !isTouchToRoad && coll.gameObject.transform.parent.name != "Rocket")
            {
                isTouchToRoad = true;
                RuntimeRope.instance.Destroy_Chain();
                GameManager.instance.isTouch_Disable(false);
                RuntimeRope.instance.setRightShoulderLimits();
                GameManager.isGameFail = true;
                // The delay lets the impact effect and death sound play before the fail screen.
                Invoke("failFuncCall" , 1.5f);
                Instantiate(Power.instance.earth_collide_effect , coll.gameObject.transform.position , coll.gameObject.transform.rotation);
                Sound_Manager.instance.play_death_sound();
                if (GameManager.instance.isUmbrela_active())
                {
                    GameManager.instance.umbrella_disable();
                }
            }
        }
    }

    void failFuncCall()
    {
        UI_Manager.instance.failFunctionCall();
    }
}
