/*
 * Forwards health and power calls to components that Start fetches from the assigned objects, so
 * Start must run before any call.
 */
using UnityEngine;

public class controller : MonoBehaviour
{
    public GameObject hp, po;
    power p;
    health h;
    void Start()
    {
        Application.targetFrameRate = 60;
        p = po.GetComponent<power>();
        h = hp.GetComponent<health>();
    }
    void Update()
    {
    }
    public bool changeHealth(float curr, float max = 0)
    {
        // The arguments reach health.changeHealth in swapped order, with max first and then
        // current.
        return h.changeHealth(max, curr);
    }
    public bool changePower(float curr, float max = 0)
    {
        return p.changePower(max, curr);
    }
    public float getHealth()
    {
        return h.gethealth();
    }
    public float getHealth_max()
    {
        return h.gethealth_max();
    }
    public float getPower()
    {
        return p.getPower();
    }
}
