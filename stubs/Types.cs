// Stand-in of the Unity engine's values, services and components that the scripts use. What a run
// needs to read is kept: the triggers an Animator was given, the clips an AudioSource played, the
// URLs opened, the log, PlayerPrefs in memory. No physics, rendering or sound output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1E-05f ? this / magnitude : zero;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        /// <summary>
        /// Only Euler angles are stored, with none of the rotation math of Unity's x, y, z, w
        /// quaternion.
        /// </summary>
        public Vector3 eulerAngles;

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime = 1f / 60f;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
    }

    /// <summary>
    /// The mouse as the host sets it: Press, Move and Release; each edge is true for one frame.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        internal static bool down, up;

        /// <summary>
        /// Only the left button exists here, and any other button always gives false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        public static void Press(float x, float y)
        {
            mousePosition = new Vector3(x, y);
            down = true;
        }

        public static void Move(float x, float y)
        {
            mousePosition = new Vector3(x, y);
        }

        public static void Release(float x, float y)
        {
            mousePosition = new Vector3(x, y);
            up = true;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Debug
    {
        public static readonly List<string> logs = new List<string>();

        public static void Log(object message)
        {
            logs.Add(message.ToString());
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static readonly List<string> openedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public enum PrimitiveType
    {
        Sphere,
        Capsule,
        Cylinder,
        Cube,
        Plane,
        Quad
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // Orthographic: the screen's height spans twice orthographicSize, centred on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            return new Vector3(transform.position.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                transform.position.y + (position.y - Screen.height / 2f) * unitsPerPixel, transform.position.z + position.z);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class Rigidbody2D : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool freezeRotation;

        public void AddForce(Vector3 force)
        {
            // Velocity changes at once by force / mass * fixedDeltaTime. Nothing moves the
            // transform or applies gravity, whereas in Unity the force acts at the next physics
            // step, which also moves the body.
            velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    public class WheelJoint2D : Behaviour
    {
        public bool useMotor;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collider : Behaviour
    {
    }

    /// <summary>
    /// A contact as the host delivers it: the other object and the relative velocity.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;

        public Collision2D(GameObject other, Vector3 relativeVelocity)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
        }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            // volumeScale and mute are ignored and nothing is heard; the clip is only recorded.
            played.Add(clip);
        }
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Shader shader)
        {
            // The shader is ignored. The material only joins Engine.materials so a run can see
            // what was made.
            Engine.materials.Add(this);
        }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        public readonly Vector3[] positions = new Vector3[2];

        /// <summary>
        /// Colours and widths are discarded, unlike Unity's LineRenderer, which keeps them.
        /// </summary>
        public void SetColors(Color start, Color end)
        {
        }

        public void SetWidth(float start, float end)
        {
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }
}
