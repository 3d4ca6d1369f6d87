using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the first press inside the lower-left screen region and sets the stick's direction
/// (input.x, input.y) and strength (input.z).
/// </summary>
public class MyjoyStick : MonoBehaviour
{
    public Vector3 input = new Vector3(0f, 0f, 0f);
    float width, height;
    bool flag_bool = false;
    Transform parent;
    void Start()
    {
        width = Screen.width * 0.5f;
        height = Screen.height * 0.6f;
        parent = transform.parent.gameObject.transform;
    }
    void Update()
    {
        flag_bool = true;
        var center = (Vector2)parent.position;
        var touchPositions = this.Return_curr_locations();

        foreach (var pos in touchPositions)
        {
            // Only presses in the left half and bottom 60% of the screen steer. The first such
            // press wins.
            if (pos.x < width && pos.y < height && pos.x > 0 && pos.y > 0)
            {
                Vector2 target = Camera.main.ScreenToWorldPoint(pos);
                transform.position = target;
                target -= center;
                // Offset is capped at 1.16 units, so strength runs from 0 to about (1.16*4)^1.5 ≈
                // 10.
                input.z = Mathf.Pow(Mathf.Min(1.16f, target.magnitude) * 4, 1.5f);
                target = target.normalized;
                moveTward(target);
                input.x = target.x;
                input.y = target.y;
                flag_bool = false;
                break;
            }
        }
        // With no steering press, the stick re-centres and the parent's tilt eases back to zero.
        if (flag_bool)
        {
            input.x = 0;
            input.y = 0;
            input.z = 0;
            transform.position = (Vector2)center;
            parent.position = parent.parent.transform.position;
            float tmp2 = parent.localEulerAngles.z;

            // The angle is folded to 0..180. Above 3 degrees it turns 5x the remainder per second,
            // otherwise it snaps to zero.
            if ((tmp2 > 180 ? 360 - tmp2 : tmp2) > 3)
            {
                parent.transform.Rotate(0, 0, (tmp2 < 180 ? -tmp2 : (360 - tmp2)) * Time.deltaTime * 5);
            }
            else
            {
                parent.transform.Rotate(0, 0, -tmp2);
            }
        }
    }

    void moveTward(in Vector2 touchPosition)
    {
        // Atan2(x, y) gives the angle from +y, clockwise. It is negated because a positive z
        // rotation turns counter-clockwise.
        float tmp = Mathf.Atan2(touchPosition.x, touchPosition.y);
        Debug.Log((tmp * 180 / Mathf.PI).ToString("F5"));
        parent.transform.localEulerAngles = new Vector3(0, 0, -(tmp * 180 / Mathf.PI));
    }
    IEnumerable<Vector2> Return_curr_locations()
    {
        // The mouse is yielded before touches, so it takes priority.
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
