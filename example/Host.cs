// The example host, the start: it plays the part of Unity's player. It builds the scene named on the
// command line (MainScene by default), then reads a player's commands from standard input, one a
// line, and prints what the screen shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using ProBuilder2.Common;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Names the file that keeps the progress (PlayerPrefs); PlayerPrefs.txt in the working folder
    /// when unset.
    /// </summary>
    public const string PrefsVariable = "PLAYERPREFS_FILE";
    const string Commands = "click Type.Method [arg], hold S, touch S, wait S";

    static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "MainScene", Environment.GetEnvironmentVariable(PrefsVariable) ?? "PlayerPrefs.txt");
        Console.WriteLine("commands: " + Commands);
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            try
            {
                Console.Write(Execute(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Console.WriteLine(Screen());
        }
    }

    public static void Start(string scene, string prefs)
    {
        PlayerPrefs.Open(prefs);
        Scenes.Register();
        Engine.Start(scene);
        Engine.Frame();
    }

    /// <summary>
    /// Runs a player's command; returns what the host has to say about it, or "".
    /// </summary>
    public static string Execute(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "click":
                return Click(words[1], words.Length > 2 ? words[2] : null);
            case "hold":
            case "touch":
                // The screen just before the release is shown too.
                Input.mouseHeld = words[0] == "hold";
                Input.fingerDown = words[0] == "touch";
                Engine.Run(Seconds(words[1]));
                string held = "while held:\n" + Screen();
                Input.mouseHeld = false;
                Input.fingerDown = false;
                Engine.Frame();
                return held;
            case "wait":
                Engine.Run(Seconds(words[1]));
                return "";
            default:
                return "unknown command: " + words[0] + " (" + Commands + ")\n";
        }
    }

    static float Seconds(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // A UI button's OnClick: the named public method of the first active component of that type.
    static string Click(string button, string argument)
    {
        string[] names = button.Split('.');
        Component target = Engine.Live<Component>().FirstOrDefault(c => c.GetType().Name == names[0]);
        MethodInfo method = names.Length == 2 ? target?.GetType().GetMethod(names[1], BindingFlags.Instance | BindingFlags.Public) : null;
        if (method == null)
        {
            return "no button runs " + button + "\n";
        }
        object[] arguments = method.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        // One frame for the click, one more for the Start of a scene that it loads.
        Engine.Frame();
        Engine.Frame();
        return "";
    }

    /// <summary>
    /// What a player sees: the active labels and images (grouped by the object that holds them),
    /// the car, the camera, the sounds and particles playing, the animations running, and in the
    /// demo scene the highlighted face.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "--- {0}, {1:F2} s ---", Engine.sceneName, Time.time));
        List<(string, string)> shown = new List<(string, string)>();
        foreach (Component ui in Engine.Live<Component>())
        {
            string holder = ui.transform.parent is null ? "" : Path(ui.transform.parent) + ": ";
            if (ui is Text text && text.text != "")
            {
                shown.Add((holder, ui.gameObject.name + " \"" + text.text + "\"" + Colour(text.color)));
            }
            else if (ui is Image image)
            {
                shown.Add((holder, ui.gameObject.name + " [" + image.sprite?.name + "]" + Colour(image.color)));
            }
        }
        foreach (IGrouping<string, (string, string)> group in shown.GroupBy(item => item.Item1))
        {
            screen.AppendLine(group.Key + string.Join("; ", group.Select(item => item.Item2)));
        }

        GameObject car = GameObject.FindGameObjectWithTag("Player");
        if (car != null)
        {
            screen.Append("car: mesh " + car.GetComponent<MeshFilter>().mesh?.name + ", paint " + car.GetComponent<MeshRenderer>().materials[0].mainTexture?.name);
            Rigidbody body = car.GetComponent<Rigidbody>();
            if (body != null)
            {
                Vector3 up = car.transform.rotation * Vector3.up;
                screen.Append(string.Format(CultureInfo.InvariantCulture, ", at {0}, velocity {1}, tilt {2:F0} deg", car.transform.position, body.velocity, Math.Acos(Math.Clamp(up.y, -1f, 1f)) * 180 / Math.PI));
            }
            screen.AppendLine();
        }
        if (Camera.main != null)
        {
            screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "camera: field of view {0:F1}", Camera.main.fieldOfView));
        }
        foreach (AudioSource sound in Engine.Live<AudioSource>().Where(s => s.isPlaying))
        {
            screen.AppendLine("sound: " + sound.gameObject.name + " plays " + sound.clip?.name);
        }
        foreach (ParticleSystem particles in Engine.Live<ParticleSystem>().Where(p => p.isPlaying))
        {
            screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "particles: {0}, {1:F0} a second", particles.gameObject.name, particles.emission.rateOverTime));
        }
        foreach (UIController animation in Engine.Live<UIController>().Where(a => a.isPlaying))
        {
            screen.AppendLine("animation: " + animation.gameObject.name + " playing");
        }
        foreach (HighlightNearestFace demo in Engine.Live<HighlightNearestFace>())
        {
            screen.AppendLine("target at " + demo.transform.position);
        }
        foreach (pb_Object plane in Engine.Live<pb_Object>())
        {
            Color[] colors = plane.GetComponent<MeshFilter>().mesh.colors;
            int[] blue = Enumerable.Range(0, plane.faces.Length).Where(i => colors[plane.faces[i].distinctIndices[0]].Equals(Color.blue)).ToArray();
            screen.AppendLine("plane: " + plane.faces.Length + " faces; blue: " + string.Join(", ", blue.Select(i => "face " + i + " (row " + i / 25 + ", column " + i % 25 + ")")));
        }
        return screen.ToString();
    }

    static string Path(Transform t)
    {
        return t.parent is null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
    }

    static string Colour(Color c)
    {
        string[] names = { "", " black", " red", " green" };
        Color[] colours = { Color.white, new Color(0f, 0f, 0f, 1f), new Color(1f, 0f, 0f, 1f), new Color(0f, 1f, 0f, 1f) };
        int known = Array.IndexOf(colours, c);
        return known >= 0 ? names[known] : " " + c;
    }
}
