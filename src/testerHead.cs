/*
 * Moves this object across the world x/y plane along the joystick's direction, scaled by its
 * strength, speed and frame time.
 */
using UnityEngine;

public class testerHead : MonoBehaviour
{

    public GameObject g;
    MyjoyStick myjoyStick;

    float speed = 0.5f;


    void Start()
    {
        myjoyStick = g.GetComponent<MyjoyStick>();
    }
    void Update()
    {

        this.transform.Translate(new Vector3(myjoyStick.input.x, myjoyStick.input.y, 0) * Time.deltaTime * speed * myjoyStick.input.z, Space.World);
    }
}
