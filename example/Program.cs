// The host's part of the Unity engine: starts the game at "logo", then feeds it the commands read from standard input.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        Start();
        // Frames run only when a wait command asks for them, so every other command acts between
        // frames.
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
    }

    public static void Start()
    {
        // Set before loading, because Engine.LoadScene calls buildScene straight away when no
        // frame is running.
        Engine.buildScene = Scenes.Build;
        SceneManager.LoadScene("logo");
    }

    public static void Execute(string line)
    {
        // Splits off the command word: "click Menu Start game" gives "click" and "Menu Start
        // game", and args then splits that once more into "Menu" and "Start game".
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = words.Length > 1 ? words[1] : "";
        var args = rest.Split(' ', 2);
        try
        {
            switch (words[0])
            {
                case "load":
                    // Unknown names are rejected here, before Engine clears the current scene.
                    if (!Scenes.names.Contains(rest)) throw new ArgumentException("no scene " + rest);
                    SceneManager.LoadScene(rest);
                    break;
                // Frames are 0.02 s, so "wait 1" runs 50 frames; the invariant culture keeps the
                // decimal point a dot.
                case "wait": Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                case "hold": Input.Hold(Enum.Parse<KeyCode>(rest)); break;
                case "release": Input.Release(Enum.Parse<KeyCode>(rest)); break;
                case "touch":
                    // Expects x then y; with fewer numbers the indexing throws and the error is
                    // logged, and extra numbers are ignored.
                    var xy = rest.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    Input.SetTouch(new Vector2(xy[0], xy[1]));
                    break;
                case "untouch": Input.SetTouch(null); break;
                // "click Menu" with no method leaves args one element long, so args[1] throws and
                // the error is logged.
                case "click": Object(args[0]).SendMessage(args[1]); break;
                case "type": Object(args[0]).GetComponent<Text>().text = args.Length > 1 ? args[1] : ""; break;
                case "pref":
                    // A number is stored as an int, so a later GetString on that key gives an
                    // empty string.
                    if (int.TryParse(args[1], out var number)) PlayerPrefs.SetInt(args[0], number);
                    else PlayerPrefs.SetString(args[0], args[1]);
                    break;
                case "show":
                    if (rest.Length == 0) Show();
                    else Show(Object(rest));
                    break;
                default: throw new ArgumentException("unknown command " + words[0]);
            }
        }
        catch (Exception e)
        {
            // Parse errors, missing objects and a SendMessage with no receiver all end up here,
            // and reading goes on with the next line.
            Engine.log("error: " + e.Message);
        }
    }

    /// <summary>
    /// Find searches only active objects still in the scene, so hidden objects and prefabs are not
    /// found.
    /// </summary>
    static GameObject Object(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object " + name);

    static void Show()
    {
        Engine.log("in scene " + Engine.sceneName + ":");
        foreach (var go in Engine.sceneObjects) Engine.log("  " + go.name + " " + go.transform.position);
    }

    static void Show(GameObject go)
    {
        Engine.log(go.name + ": tag " + go.tag + ", " + (go.activeInHierarchy ? "active" : "inactive") + ", at " + go.transform.position);
        // Lists each script's own members: the Transform is skipped, and members declared on
        // Component or Object are filtered out.
        foreach (var c in go.GetComponents().Where(c => !(c is Transform)))
        {
            var type = c.GetType();
            foreach (var f in type.GetFields().Where(f => f.DeclaringType != typeof(Component)))
                Engine.log("  " + type.Name + "." + f.Name + " = " + Format(f.GetValue(c)));
            foreach (var p in type.GetProperties().Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object)))
                Engine.log("  " + type.Name + "." + p.Name + " = " + Format(p.GetValue(c)));
        }
    }

    static string Format(object value)
    {
        if (value == null) return "null";
        // Unity objects print as their name, so references never expand into their own members.
        if (value is UnityEngine.Object o) return o.name;
        // A string is an IEnumerable of char, so it is kept whole; other collections print as [a,
        // b].
        if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
