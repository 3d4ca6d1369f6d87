/*
 * Test driver that calls the controller in every frame a key is held, changing health with Q, W, E
 * and R and power with A, S, D and F.
 */
using UnityEngine;

public class tester : MonoBehaviour
{
    public GameObject api;
    controller controller;
    int frame;
    void Start()
    {
        // This script and controller both set targetFrameRate in Start, and whichever Start runs
        // later decides the value.
        Application.targetFrameRate = 30;
        this.controller = api.GetComponent<controller>();
    }
    void Update()
    {
        if (frame > 60)
        {
            frame = 0;
        }
        frame++;
        // Because controller takes the current change first, Q lowers the maximum, W lowers the
        // current value, E raises the current value and R raises the maximum.
        if (Input.GetKey("q"))//health
        {
            // GetKeyDown is true only in the frame Left Shift goes down, so the larger step fires
            // once and the smaller step fires in every other held frame.
            if (Input.GetKeyDown(KeyCode.LeftShift))
                this.controller.changeHealth(0, -5);
            else
                this.controller.changeHealth(0, -0.5f);
        }
        if (Input.GetKey("w"))
        {
            if (Input.GetKeyDown(KeyCode.LeftShift))
                this.controller.changeHealth(-50, 0);
            else
                this.controller.changeHealth(-0.5f, 0);
        }
        if (Input.GetKey("e"))
        {
            if (Input.GetKeyDown(KeyCode.LeftShift))
                this.controller.changeHealth(50, 0);
            else
                this.controller.changeHealth(0.5f, 0);
        }
        if (Input.GetKey("r"))
        {
            if (Input.GetKeyDown(KeyCode.LeftShift))
                this.controller.changeHealth(0, +50);
            else
                this.controller.changeHealth(0, 0.5f);
        }

        if (Input.GetKey(KeyCode.A))//power
        {
            // A lowers the maximum power by 20 per frame, S lowers the current value, D raises the
            // current value and F raises the maximum.
            this.controller.changePower(0, -20);
        }
        if (Input.GetKey(KeyCode.S))
        {
            this.controller.changePower(-20, 0);
        }
        if (Input.GetKey(KeyCode.D))
        {
            this.controller.changePower(+20, 0);
        }
        if (Input.GetKey(KeyCode.F))
        {
            this.controller.changePower(0, +20);
        }

    }
}
