/*
 * Builds and removes a hinged rope from the current player's right hand to
 * GameManager.endingJoint. rope_references must run first, and Start does this, because it finds
 * the player's body, shoulder and hand. Create_Chain spawns links under chainObject from the
 * ending joint toward the hand, hinges the hand to the last link and makes the player's body
 * dynamic. Destroy_Chain removes the links and frees the hand joint.
 */
using UnityEngine;

/// <summary>
/// The rope the player swings on: a chain of links from the current player's hand (point A) to
/// GameManager.endingJoint (point B), each link hinged to the one before.
/// </summary>
public class RuntimeRope : MonoBehaviour
{
    public static RuntimeRope instance;

    public GameObject linkPrefab;
    public GameObject chainObject;
    public float linkLength = 0.5f;

    Transform hand, rightShoulder, body;
    Transform pointA;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        rope_references();
    }

    public void rope_references()
    {
        body = GameManager.instance.newplayers[UI_Manager.currentplayer].transform;
        rightShoulder = body.Find("right_shoulder");
        hand = rightShoulder.Find("right_hand");
        setPointA();
    }

    public void setPointA()
    {
        pointA = hand;
    }

    public void Create_Chain()
    {
        Vector3 pointB = GameManager.instance.endingJoint.transform.position;
        Vector3 line = pointB - pointA.position;
        // Vector2.Distance drops z. There is one link per whole linkLength plus one, so a 1.2 gap
        // with 0.5 links gives floor(2.4)+1 = 3 links, and even a zero gap gives one.
        int links = Mathf.FloorToInt(Vector2.Distance(pointA.position, pointB) / linkLength) + 1;

        chainObject.SetActive(true);
        Rigidbody2D previous = GameManager.instance.endingJoint.GetComponent<Rigidbody2D>();
        for (int i = 0; i < links; i++)
        {
            // Links sit at the midpoints of equal segments running from B toward A: with 3 links,
            // they are at 1/6, 1/2 and 5/6 of the way.
            GameObject link = Instantiate(linkPrefab, pointB - line * ((i + 0.5f) / links), Quaternion.identity);
            link.transform.parent = chainObject.transform;
            link.GetComponent<HingeJoint2D>().connectedBody = previous;
            previous = link.GetComponent<Rigidbody2D>();
        }

        HingeJoint2D handJoint = hand.GetComponent<HingeJoint2D>();
        handJoint.connectedBody = previous;
        handJoint.enabled = true;

        body.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        body.GetChild(0).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        body.GetChild(2).GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
    }

    public bool isChainObjectActive()
    {
        return chainObject.activeSelf;
    }

    public void Destroy_Chain()
    {
        if (!isChainObjectActive())
        {
            return;
        }

        for (int i = 0; i < chainObject.transform.childCount; i++)
        {
            // Destroy waits for the end of the frame, so childCount stays the same during the loop
            // and every child is reached by its index.
            Destroy(chainObject.transform.GetChild(i).gameObject);
        }

        HingeJoint2D handJoint = hand.GetComponent<HingeJoint2D>();
        handJoint.connectedBody = null;
        handJoint.enabled = false;
        chainObject.SetActive(false);
    }

    // As GameManager.umbrella_disable frees the left shoulder, the arm that held the rope is left
    // free to hang.
    public void setRightShoulderLimits()
    {
        HingeJoint2D shoulder = rightShoulder.GetComponent<HingeJoint2D>();
        var limit = shoulder.limits;
        limit.min = 160;
        limit.max = 40;
        shoulder.limits = limit;
        // With useLimits off, the min and max set above have no effect on the joint.
        shoulder.useLimits = false;
    }
}
