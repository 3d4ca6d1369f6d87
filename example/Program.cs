// Does the engine's part for the scripts in src/: builds the scene that they expect, then runs one
// frame for each line of standard input and prints one line of what the screen would show.
// A line holds the keys held (q, LeftShift, ...), "mouse,X,Y" while the left button is held at
// screen pixel X,Y, and "touch,X,Y" for each touch; an empty line holds nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

var scene = new Scene();
for (string line; (line = Console.ReadLine()) != null;)
    Console.WriteLine(scene.Step(line));

public class Scene
{
    public readonly health health;
    public readonly power power;
    public readonly controller controller;
    public readonly MyjoyStick knob;
    public readonly Transform stick, head;

    public Scene()
    {
        Engine.Reset();
        var api = new GameObject();
        new GameObject().AddComponent<tester>().api = api;
        controller = api.AddComponent<controller>();
        controller.hp = new GameObject();
        health = controller.hp.AddComponent<health>();
        health.background_gobj = Rect();
        health.cur_gobj = Rect();
        controller.po = new GameObject();
        power = controller.po.AddComponent<power>();
        power.background_gobj = Rect();
        power.cur_gobj = Rect();
        // The stick area holds the stick, which holds the knob; all three at screen pixel (160, 120).
        var area = new GameObject().transform;
        stick = new GameObject().transform;
        var knobObject = new GameObject();
        area.position = stick.position = knobObject.transform.position = new Vector3(-4, -3, 0);
        stick.parent = area;
        knobObject.transform.parent = stick;
        knob = knobObject.AddComponent<MyjoyStick>();
        var headObject = new GameObject();
        headObject.AddComponent<testerHead>().g = knobObject;
        head = headObject.transform;
    }

    static GameObject Rect()
    {
        var g = new GameObject();
        g.AddComponent<RectTransform>();
        return g;
    }

    static string Bar(float curr, float max, GameObject fill, GameObject background) => FormattableString.Invariant(
        $"{curr:F2}/{max:F2} fill {fill.GetComponent<RectTransform>().sizeDelta.x:F2} bg {background.GetComponent<RectTransform>().sizeDelta.x:F2}");

    /// <summary>Runs one frame on one input line and returns what the screen shows after it.</summary>
    public string Step(string line)
    {
        var keys = new List<string>();
        var touches = new List<Vector2>();
        Vector3? mouse = null;
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            var p = word.Split(',');
            if (p.Length != 3)
            {
                keys.Add(word);
                continue;
            }
            var at = new Vector2(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
            if (p[0] == "mouse") mouse = at; else touches.Add(at);
        }
        Input.Feed(keys, mouse, touches);
        Engine.Frame();
        var i = knob.input;
        return FormattableString.Invariant($"health {Bar(controller.getHealth(), controller.getHealth_max(), health.cur_gobj, health.background_gobj)} | power {Bar(controller.getPower(), power.getPower_max(), power.cur_gobj, power.background_gobj)} | stick {i.x:F2} {i.y:F2} {i.z:F2} tilt {stick.localEulerAngles.z:F1} | head {head.position.x:F3} {head.position.y:F3}");
    }
}
