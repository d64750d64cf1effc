/*
 * Keeps the camera on the selected player, or on the rocket after Rocket_Render, and holds the
 * camera's height when the target drops below -0.75.
 */
using UnityEngine;


public class cameraMove : MonoBehaviour
{

    public Transform movingPoint;
    public Transform rocket;
    public Transform player;
    Vector3 offset;
    float posZ;
    float lastX;
    public static cameraMove instance;
    float speed = 2f;

    void Awake()
    {
        instance = this;
        camera_referneces();
    }

    public void camera_referneces()
    {
        // The "player" preference, 0 by default, indexes GameManager's newplayers array to pick
        // the character to follow.
        movingPoint = GameManager.instance.newplayers[PlayerPrefs.GetInt("player", 0)].transform;
        player = movingPoint;
    }

    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(movingPoint.position.x, movingPoint.position.y, transform.position.z);
        // Start has just matched x and y, so offset carries only the z distance.
        offset = transform.position - movingPoint.transform.position;
        posZ = transform.position.z;
    }

    void LateUpdate()
    {
        if(movingPoint.transform.position.y > -0.75f)
        {
            transform.position = movingPoint.transform.position + offset;
        }
        else
        {
            // offset.y is zero, so the camera keeps its current height here while tracking x, and
            // z is fixed at -10.
            transform.position = new Vector3(movingPoint.transform.position.x + offset.x, transform.position.y + offset.y, -10);
        }
        lastX = transform.position.x;
    }

    public void Rocket_Render()
    {
        movingPoint = rocket;
    }

    public void Player_Render()
    {
        movingPoint = player;
    }
}
