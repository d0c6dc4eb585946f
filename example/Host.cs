using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using MadLevelManager;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game and no more: builds the menu and the scenes as a Unity scene
/// would, sends the scripts their messages, and plays host events, one script line at a time.
/// </summary>
public class Host : IDisposable
{
    public CarMovement car;
    private int frameCount;
    private readonly List<Touch> touches = new List<Touch>();

    public Host()
    {
        Screen.width = 1280;
        Screen.height = 720;
        MadLevel.levels.Clear();
        MadLevel.levels.Add(new KeyValuePair<string, MadLevel.Type>("Level Select Scene", MadLevel.Type.Other));
        foreach (string level in new[] { "Level 1", "Level 2", "Level 3" })
        {
            MadLevel.levels.Add(new KeyValuePair<string, MadLevel.Type>(level, MadLevel.Type.Level));
        }
        MadLevel.levels.Add(new KeyValuePair<string, MadLevel.Type>("Game Finished", MadLevel.Type.Other));
        Application.loadedLevelName = null;
        Application.levelToLoad = null;
        Send(new Menu(), "Start");
    }

    /// <summary>
    /// Plays one line of a script. A bad line throws a FormatException that names what is wrong.
    /// </summary>
    public void Play(string line)
    {
        string[] words = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // The game starts at Level 1 unless the script names another level first.
        if (Application.loadedLevelName == null && words[0] != "level")
        {
            LoadScene("Level 1");
        }
        switch (words[0])
        {
            case "level":
                if (words.Length < 2) { throw new FormatException("missing level name"); }
                LoadScene(string.Join(" ", words, 1, words.Length - 1));
                break;
            case "touch":
                TouchPhase phase;
                if (words.Length < 2 || !Enum.TryParse(words[1], true, out phase)) { throw new FormatException("missing touch phase"); }
                touches.Add(new Touch { phase = phase, position = new Vector2(Number(words, 2), Number(words, 3)) });
                break;
            case "click":
                GUI.click = new Vector2(Number(words, 1), Number(words, 2));
                break;
            case "rpm":
                Car().wheelFL.rpm = Number(words, 1);
                Car().wheelFR.rpm = Number(words, words.Length == 2 ? 1 : 2);
                Car().wheelRL.rpm = Number(words, words.Length == 2 ? 1 : 3);
                Car().wheelRR.rpm = Number(words, words.Length == 2 ? 1 : 4);
                break;
            case "enter":
            case "exit":
                if (words.Length < 2) { throw new FormatException("missing tag"); }
                Collider collider = new Collider { gameObject = new GameObject { name = words[1], tag = words[1] } };
                Send(Car(), words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", collider);
                break;
            case "answer":
                if (words.Length < 2 || Array.IndexOf(new[] { "rate", "decline", "remind" }, words[1]) < 0) { throw new FormatException("answer is rate, decline or remind"); }
                UniRate.Instance.Answer(words[1]);
                break;
            case "frame":
                int count = words.Length > 1 ? (int)Number(words, 1) : 1;
                float deltaTime = words.Length > 2 ? Number(words, 2) : 0.1f;
                for (int i = 0; i < count; i++)
                {
                    Frame(deltaTime);
                }
                break;
            default:
                throw new FormatException("unknown word '" + words[0] + "'");
        }
    }

    /// <summary>
    /// Leaves the scene at the end of the game, as Unity does when it quits.
    /// </summary>
    public void Dispose()
    {
        if (car != null) { Send(car, "OnDestroy"); }
        car = null;
    }

    // One frame: Update, then OnGUI, then the scene load that was asked for, if any.
    void Frame(float deltaTime)
    {
        Time.unscaledDeltaTime = deltaTime;
        Input.touches = touches.ToArray();
        touches.Clear();
        GUI.drawn.Clear();
        GUI.angle = 0;
        frameCount++;
        if (car == null)
        {
            Console.WriteLine("#" + frameCount + " " + Application.loadedLevelName);
        }
        else
        {
            Send(car, "Update");
            Send(car, "OnGUI");
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                "#{0} {1} | time x{2} timer {3} steer {4:0.#} motor {5:0.#} brake {6:0.#} pitch {7:0.00} wheels {8} {9} {10} {11} | {12}",
                frameCount, Application.loadedLevelName, Time.timeScale, car.timerText.text, car.wheelFL.steerAngle,
                car.wheelFL.motorTorque, car.wheelFL.brakeTorque, car.audio.pitch, Mesh(car.wheelFLtrans),
                Mesh(car.wheelFRtrans), Mesh(car.wheelRLtrans), Mesh(car.wheelRRtrans), string.Join(" ", GUI.drawn)));
        }
        GUI.click = null;
        if (Application.levelToLoad != null)
        {
            LoadScene(Application.levelToLoad);
        }
    }

    // Leaves the old scene (the car's OnDestroy runs, if it has one) and builds the new one. Only
    // the levels have a car.
    void LoadScene(string name)
    {
        Dispose();
        Application.levelToLoad = null;
        Application.loadedLevelName = name;
        Console.WriteLine("scene " + name);
        if (MadLevel.levels.Exists(level => level.Key == name && level.Value == MadLevel.Type.Level))
        {
            BuildLevel();
        }
    }

    void BuildLevel()
    {
        car = new CarMovement();
        car.rigidbody = new Rigidbody();
        car.audio = new AudioSource { clip = new AudioClip { name = "engine" } };
        car.wheelFL = Wheel(-0.8f, 1.3f);
        car.wheelFR = Wheel(0.8f, 1.3f);
        car.wheelRL = Wheel(-0.8f, -1.3f);
        car.wheelRR = Wheel(0.8f, -1.3f);
        car.wheelFLtrans = new Transform();
        car.wheelFRtrans = new Transform();
        car.wheelRLtrans = new Transform();
        car.wheelRRtrans = new Transform();
        // Every texture, clip and skin gets a blank placeholder named after its field.
        foreach (FieldInfo field in typeof(CarMovement).GetFields())
        {
            if (field.FieldType == typeof(Texture) || field.FieldType == typeof(AudioClip) || field.FieldType == typeof(GUISkin))
            {
                UnityEngine.Object placeholder = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
                placeholder.name = field.Name;
                field.SetValue(car, placeholder);
            }
        }
        car.timerText = new GUIText();
        car.timer = 30;
        car.maxStar = 30;
        car.midStar = 20;
        car.minStar = 10;
        // The engine loop plays from the start.
        car.audio.Play();
        Send(car, "Start");
    }

    static WheelCollider Wheel(float x, float z)
    {
        WheelCollider wheel = new WheelCollider { radius = 0.3f, suspensionDistance = 0.2f, transform = new Transform() };
        wheel.transform.position = new Vector3(x, 0.5f, z);
        return wheel;
    }

    CarMovement Car()
    {
        if (car == null) { throw new FormatException("no car in scene " + Application.loadedLevelName); }
        return car;
    }

    static float Number(string[] words, int index)
    {
        float number;
        if (index >= words.Length) { throw new FormatException("missing number"); }
        if (!float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) { throw new FormatException("'" + words[index] + "' is not a number"); }
        return number;
    }

    static string Mesh(Transform mesh)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0:0.00}/{1:0}", mesh.position.y, mesh.localEulerAngles.x);
    }

    // Calls a script's message if it has one, as Unity does.
    static void Send(MonoBehaviour script, string message, params object[] args)
    {
        MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null)
        {
            method.Invoke(script, args);
        }
    }
}
