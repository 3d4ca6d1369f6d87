/*
 * Turns a pointer or touch in the lower-left part of the screen into a direction and a strength.
 * Each frame, Update takes the first qualifying point from Return_curr_locations, moves this knob
 * there, turns the parent toward it and fills input; with no such point it zeroes input, recenters
 * knob and parent, and eases the parent's tilt back to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyjoyStick : MonoBehaviour
{
    /// <summary>
    /// x and y hold the unit direction and z holds the strength.
    /// </summary>
    public Vector3 input = new Vector3(0f, 0f, 0f);
    float width, height;
    bool released = false;
    Transform parent;
    void Start()
    {
        width = Screen.width * 0.5f;
        height = Screen.height * 0.6f;
        parent = transform.parent;
    }
    void Update()
    {
        released = true;
        var center = (Vector2)parent.position;
        foreach (var pos in this.Return_curr_locations())
        {
            // A point counts only if it lies strictly inside the left half and lower 60% of the
            // screen, and the first such point wins.
            if (pos.x < width && pos.y < height && pos.x > 0 && pos.y > 0)
            {
                Vector2 target = Camera.main.ScreenToWorldPoint(pos);
                transform.position = target;
                target -= center;
                // The distance is capped at 1.16, multiplied by 4 and raised to 1.5, so 0.5 gives
                // about 2.83 and the cap gives about 10.
                input.z = Mathf.Pow(Mathf.Min(1.16f, target.magnitude) * 4, 1.5f);
                target = target.normalized;
                turnToward(target);
                input.x = target.x;
                input.y = target.y;
                released = false;
                break;
            }
        }
        if (released)
        {
            input.x = 0;
            input.y = 0;
            input.z = 0;
            transform.position = center;
            parent.position = parent.parent.position;
            float tilt = parent.localEulerAngles.z;

            // tilt lies in 0–360, so 350 means 10 degrees off; beyond 3 degrees each frame closes
            // 5*deltaTime of the gap, otherwise it snaps to zero.
            if ((tilt > 180 ? 360 - tilt : tilt) > 3)
            {
                parent.Rotate(0, 0, (tilt < 180 ? -tilt : (360 - tilt)) * Time.deltaTime * 5);
            }
            else
            {
                parent.Rotate(0, 0, -tilt);
            }
        }
    }

    void turnToward(in Vector2 direction)
    {
        // The angle is measured from +y toward +x, so (1,0) gives 90 degrees and a z rotation of
        // -90.
        float angle = Mathf.Atan2(direction.x, direction.y);
        Debug.Log((angle * 180 / Mathf.PI).ToString("F5"));
        parent.localEulerAngles = new Vector3(0, 0, -(angle * 180 / Mathf.PI));
    }
    IEnumerable<Vector2> Return_curr_locations()
    {
        if (Input.GetMouseButton(0))
        {
            yield return Input.mousePosition;
        }
        for (int i = 0; i < Input.touchCount; i++)
        {
            yield return Input.GetTouch(i).position;
        }
    }
}
