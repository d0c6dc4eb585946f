// Stand-in for the Unity engine (old Unity 4 API), not the engine itself: only the members that
// CarMovement, Menu and Analytics call, plus what the host (example/) sets for a frame or reads
// back. There is no physics, rendering or audio: values are kept, what is drawn is recorded and
// what is heard is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            Console.WriteLine("destroyed " + obj.name);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
    }

    public class Component : Object
    {
        public Transform transform;
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        // Unity 4's shortcuts to the components beside this one; the host attaches them.
        public Rigidbody rigidbody;
        public AudioSource audio;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 up = new Vector3(0, 1, 0);
        private Vector3 eulerAngles;

        public Transform()
        {
            transform = this;
        }

        // Read back within 0 to 360, as Unity gives them.
        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localEulerAngles = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }
    }

    public class Collider : Component
    {
    }

    public class WheelCollider : Collider
    {
        public float radius, rpm, motorTorque, brakeTorque, steerAngle, suspensionDistance;
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass, velocity;
    }

    public class AudioClip : Object
    {
    }

    public class Texture : Object
    {
    }

    public class GUISkin : Object
    {
    }

    public class GUIText : Component
    {
        public string text = "";
    }

    public class AudioSource : Component
    {
        public float pitch = 1, volume = 1;
        public AudioClip clip;

        public void Play() { Console.WriteLine("sound: play " + (clip == null ? "nothing" : clip.name)); }
        public void Pause() { Console.WriteLine("sound: pause"); }
        public void Stop() { Console.WriteLine("sound: stop"); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Console.WriteLine("sound: " + clip.name); }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    // The host sets the screen size.
    public static class Screen
    {
        public static int width, height;
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static float Round(float f) { return (float)Math.Round(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        // The touches that the host gives for this frame. There is no keyboard or joystick.
        public static Touch[] touches = new Touch[0];

        public static int touchCount { get { return touches.Length; } }
        public static float GetAxis(string axisName) { return 0; }
        public static bool GetButton(string buttonName) { return false; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        // The host's frame time; deltaTime scales it, so a pause or a finish stops the countdown.
        public static float unscaledDeltaTime;

        public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
    }

    // Keeps its values in memory for the process.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum ScaleMode
    {
        StretchToFill
    }

    public static class GUI
    {
        public static GUISkin skin;
        // The host's click for this frame, in GUI coordinates (y from the top). The first button
        // under it takes it.
        public static Vector2? click;
        // What this frame drew, in order, with the angle that RotateAroundPivot set for it.
        public static readonly List<string> drawn = new List<string>();
        public static float angle;

        public static void Box(Rect position, string text) { Draw("'" + text + "'"); }
        public static void Box(Rect position, Texture image) { Draw(image.name); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Draw(image.name); }

        public static bool Button(Rect position, Texture image)
        {
            Draw(image.name);
            if (click == null || !position.Contains(click.Value))
            {
                return false;
            }
            click = null;
            return true;
        }

        static void Draw(string what)
        {
            drawn.Add(angle == 0 ? what : what + "@" + angle);
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { GUI.angle += angle; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        // The only ground is the plane y = 0.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (direction.y >= 0 || origin.y < 0)
            {
                return false;
            }
            float along = -origin.y / direction.y;
            if (along * direction.magnitude > maxDistance)
            {
                return false;
            }
            hitInfo.point = origin + direction * along;
            return true;
        }
    }

    public static class Application
    {
        // The scene that the host built last, and the one asked for, which the host loads at the
        // end of the frame.
        public static string loadedLevelName;
        public static string levelToLoad;

        public static void LoadLevel(string name)
        {
            levelToLoad = name;
            Console.WriteLine("load " + name);
        }
    }
}
