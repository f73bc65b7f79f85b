// Stand-in for the Unity engine's core (Unity is a host these machines lack): only the members
// that src/ calls, plus what the start needs to play the host's part. It is not Unity.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only null is false here, unlike Unity, where a destroyed object also compares equal to
        /// null.
        /// </summary>
        public static implicit operator bool(Object Thing) => Thing != null;

        // Takes effect at the end of the frame.
        public static void Destroy(GameObject Thing) => Host.Doomed.Add(Thing);

        public static void DontDestroyOnLoad(GameObject Thing) => Thing.Kept = true;

        public static T FindObjectOfType<T>() => Host.Find<T>().FirstOrDefault();

        // Clones the object with its components; the clone is named after its parent.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            // Rotation is ignored and the copy is not made a child of parent, unlike Unity, which
            // applies both and names the copy with a "(Clone)" suffix.
            GameObject Copy = new GameObject(parent.gameObject.name + "/" + original.name);
            Copy.transform.position = position;
            foreach (Component Part in original.Components.Where(Part => Part is not Transform))
            {
                Component Clone = (Component)Part.MemberwiseClone();
                Clone.gameObject = Copy;
                Clone.Awoken = Clone.Started = false;
                Copy.Components.Add(Clone);
            }
            Host.Wake(Copy);
            return Copy;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> Components = new List<Component>();
        internal bool Kept;
        public bool activeSelf { get; private set; } = true;
        public Transform transform;

        // A prefab is an asset, not an object of the scene.
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (!prefab) Host.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T Part = new T { gameObject = this };
            Components.Add(Part);
            return Part;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Host.Show($"[{name}] " + (value ? "shown" : "hidden"));
            Host.Wake(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool Awoken, Started;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// Only position and scale count, unlike Unity, which also applies rotation and the
        /// parents' transforms.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) =>
            new Vector3(position.x + localScale.x * point.x, position.y + localScale.y * point.y, position.z + localScale.z * point.z);
    }

    public record struct Vector3(float x, float y, float z);

    public record struct Vector2(float x, float y)
    {
        public static implicit operator Vector3(Vector2 Flat) => new Vector3(Flat.x, Flat.y, 0);
    }

    public record struct Vector2Int(int x, int y);

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color green => new Color(0, 1, 0, 1);
        public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
        public static Color red => new Color(1, 0, 0, 1);
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
        public static float Round(float f) => System.MathF.Round(f);
        public static int FloorToInt(float f) => (int)System.MathF.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random Source = new System.Random();
        public static float value => (float)Source.NextDouble();
        public static int Range(int minInclusive, int maxExclusive) => Source.Next(minInclusive, maxExclusive);
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Return, Backspace, Space, LeftArrow, RightArrow, Escape }

    public static class Input
    {
        // The key that the host feeds in this frame.
        internal static KeyCode? Down;
        public static Vector3 mousePosition;
        public static bool GetKeyDown(KeyCode key) => Down == key;
        public static bool GetKeyDown(string name) => Down?.ToString().ToLower() == name;
    }

    // Saved in a plain file of "key=value" lines; a file that does not exist yet is a first run.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> Values;
        static string Place;

        public static string path
        {
            get => Place;
            set
            {
                Place = value;
                Values = System.IO.File.Exists(value)
                    ? System.IO.File.ReadAllLines(value).Select(Line => Line.Split('=', 2)).ToDictionary(Pair => Pair[0], Pair => Pair[1])
                    : new Dictionary<string, string>();
            }
        }

        static PlayerPrefs() => path = "PlayerPrefs.txt";

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => HasKey(key) ? int.Parse(Values[key], CultureInfo.InvariantCulture) : 0;
        public static float GetFloat(string key) => HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : 0;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void Save() => System.IO.File.WriteAllLines(Place, Values.Select(Pair => Pair.Key + "=" + Pair.Value));

        /// <summary>
        /// Every set writes the file at once, unlike Unity, which holds changes until Save or quit.
        /// </summary>
        static void Set(string Key, string Value)
        {
            Values[Key] = Value;
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Show(message.ToString());
        public static void LogWarning(object message) => Host.Show("Warning: " + message);
    }

    public static class Application
    {
        public static void Quit() => Host.Running = false;
    }

    public class SerializeField : System.Attribute { }

    public class RequireComponent : System.Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds no required component, unlike Unity.
        /// </summary>
        public RequireComponent(System.Type requiredComponent) { }
    }
}
