/*
 * Keeps a health value and maximum and sizes two UI bars to match them. changeHealth queues an
 * amount as pending, and Update feeds that amount into the current value over the following
 * frames, so the bar moves smoothly instead of jumping.
 */
using UnityEngine;

public class health : MonoBehaviour
{
    float health_num_max, health_num_curr, health_num_change;
    public GameObject background_gobj, cur_gobj;
    // Start is called before the first frame update
    void Start()
    {
        health_num_max = 100;
        health_num_curr = health_num_max;
        this.update_state(health_num_max, health_num_curr);
    }

    // Update is called once per frame
    void Update()
    {
        if (health_num_change != 0)
        {
            health_num_curr += health_num_change * Time.deltaTime * 2;
            // Each frame moves 2*deltaTime of the pending amount into the current value, so
            // pending shrinks geometrically; at 60 fps, 10 pending adds about 0.33 and leaves
            // 9.67.
            health_num_change -= (health_num_change * Time.deltaTime * 2);
            if (health_num_curr > health_num_max)
            {
                health_num_curr = health_num_max;
            }

            this.update_state(health_num_max, health_num_curr);
        }
    }
    void update_state(float health_max, float health_curr)
    {
        cur_gobj.GetComponent<RectTransform>().sizeDelta = new Vector2(health_curr, 19);
        // The background is 2 units wider and 3 units taller than the fill.
        background_gobj.GetComponent<RectTransform>().sizeDelta = new Vector2(health_max + 2, 22);
    }
    public bool changeHealth(float changeMaxHealth, float changeCurrHealth)
    {
        // Refuses the change if the value after this change and all pending change would not stay
        // above zero.
        if (health_num_curr + changeCurrHealth + health_num_change > 0)
        {
            // A non-negative max change is queued as well, plus 0.001, so raising max by 50 at
            // full health refills the bar toward the new max.
            health_num_change += (changeMaxHealth < 0 ? changeCurrHealth : changeCurrHealth + changeMaxHealth + 0.001f);
            health_num_max += changeMaxHealth;
            if (health_num_curr > health_num_max)
            {
                health_num_curr = health_num_max;
            }
            this.update_state(health_num_max, health_num_curr);

            return true;
        }
        else
            return false;
    }
    public float gethealth()
    {
        return this.health_num_curr;
    }
    public float gethealth_max()
    {
        return this.health_num_max;
    }
}
