/*
 * Tracks a power value with the same mechanism as the health bar. changePower queues an amount
 * that Update releases into the current value a fraction at a time, and both paths resize a fill
 * bar and its background.
 */
using UnityEngine;

public class power : MonoBehaviour
{
    float power_num_max, power_num_curr, power_num_change;
    public GameObject background_gobj, cur_gobj;
    // Start is called before the first frame update
    void Start()
    {
        power_num_max = 100;
        power_num_curr = power_num_max;
        this.update_state(power_num_max, power_num_curr);
    }

    // Update is called once per frame
    void Update()
    {
        if (power_num_change != 0)
        {
            power_num_curr += power_num_change * Time.deltaTime * 2;
            // The pending amount loses the same 2*deltaTime share that was added, so it approaches
            // zero without a fixed end frame.
            power_num_change -= (power_num_change * Time.deltaTime * 2);
            // Only the upper bound is enforced, here and in changePower.
            if (power_num_curr > power_num_max)
            {
                power_num_curr = power_num_max;
            }

            this.update_state(power_num_max, power_num_curr);
        }
    }
    void update_state(float power_max, float power_curr)
    {
        // The fill width equals the current value and the background width equals the maximum plus
        // 2.
        cur_gobj.GetComponent<RectTransform>().sizeDelta = new Vector2(power_curr, 19);
        background_gobj.GetComponent<RectTransform>().sizeDelta = new Vector2(power_max + 2, 22);
    }
    public bool changePower(float changeMaxPower, float changeCurrPower)
    {
        // The change is accepted only if current plus this change plus what is still pending stays
        // positive, so draining 20 from a projected 15 returns false.
        if (power_num_curr + changeCurrPower + power_num_change > 0)
        {
            // Lowering max queues only the current change; otherwise the max increase and 0.001
            // are queued as well.
            power_num_change += (changeMaxPower < 0 ? changeCurrPower : changeCurrPower + changeMaxPower + 0.001f);
            power_num_max += changeMaxPower;
            if (power_num_curr > power_num_max)
            {
                power_num_curr = power_num_max;
            }
            this.update_state(power_num_max, power_num_curr);

            return true;
        }
        else
            return false;
    }
    public float getPower()
    {
        return this.power_num_curr;
    }
    public float getPower_max()
    {
        return this.power_num_max;
    }
}
