/*
 * Sets the particle renderer's sorting layer and order from inspector values. It then cycles the
 * particle system through chained Invoke calls: it plays after 5 seconds, stops 5 seconds later,
 * and repeats indefinitely.
 */
using UnityEngine;

public class particleScript : MonoBehaviour
{
    public int sortingOrder;
    public string sortingLayerName;

    // Use this for initialization
    void Start()
    {
        // The renderer is looked up on the same GameObject as the ParticleSystem.
        this.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        this.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = sortingOrder;

        Invoke("particleSystemStart", 5f);
    }

    public void particleSystemStop()
    {
        GetComponent<ParticleSystem>().Stop();
        Invoke("particleSystemStart", 5f);
    }

    public void particleSystemStart()
    {
        GetComponent<ParticleSystem>().Play();
        Invoke("particleSystemStop", 5f);
    }
}
