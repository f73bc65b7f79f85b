// Stand-in for the engine's player loop and scene manager (Unity is a host these machines lack):
// the start registers the scenes and drives the frames; this sends the scripts' messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static bool Running = true;
        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<GameObject> Doomed = new List<GameObject>();

        public static void Show(string Line) => Console.WriteLine(Line);

        // The components of the active objects.
        public static List<T> Find<T>() => Objects.Where(Thing => Thing.activeSelf).SelectMany(Thing => Thing.Components.OfType<T>()).ToList();

        // Clears the world, takes the scenes in build order and loads the first.
        public static void Boot(params (string Name, Action Build)[] Scenes)
        {
            Objects.Clear();
            Doomed.Clear();
            Running = true;
            SceneManager.Scenes = Scenes;
            SceneManager.LoadScene(0);
        }

        // One frame: Start, Update, the renderer, then the destroyed objects go and a requested
        // scene is loaded.
        public static void Frame(float Step, KeyCode? Key = null)
        {
            Time.deltaTime = Step;
            Input.Down = Key;
            foreach (Behaviour Part in Find<Behaviour>().Where(Part => Part.enabled && !Part.Started))
            {
                Part.Started = true;
                Send(Part, "Start");
            }
            foreach (Behaviour Part in Find<Behaviour>().Where(Part => Part.Started))
            {
                if (Part.enabled && Part.gameObject.activeSelf) Send(Part, "Update");
            }
            Input.Down = null;
            foreach (TextMeshProUGUI Text in Find<TextMeshProUGUI>()) Text.Render();
            Remove(Doomed);
            SceneManager.Switch();
            Remove(Doomed);
        }

        internal static void Remove(List<GameObject> Going)
        {
            List<GameObject> Gone = Going.Distinct().ToList();
            Going.Clear();
            Objects.RemoveAll(Gone.Contains);
            foreach (Component Part in Gone.SelectMany(Thing => Thing.Components).Where(Part => Part.Awoken)) Send(Part, "OnDestroy");
        }

        // Awake goes to each component of an active object once.
        internal static void Wake(GameObject Thing)
        {
            if (!Thing.activeSelf) return;
            foreach (Component Part in Thing.Components.Where(Part => !Part.Awoken).ToList())
            {
                Part.Awoken = true;
                Send(Part, "Awake");
            }
        }

        // A script's error is printed and the frame goes on, as the engine's console does.
        static void Send(Component Part, string Message)
        {
            try
            {
                Part.GetType().GetMethod(Message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(Part, null);
            }
            catch (TargetInvocationException Error)
            {
                Show("Error: " + Error.InnerException);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static (string Name, Action Build)[] Scenes;
        static int? Requested;
        static Scene Active;

        public static void LoadScene(string sceneName) => Requested = Array.FindIndex(Scenes, Scene => Scene.Name == sceneName);
        public static void LoadScene(int sceneBuildIndex) => Requested = sceneBuildIndex;
        public static Scene GetActiveScene() => Active;

        // All that DontDestroyOnLoad did not keep goes, then the new scene is built and woken.
        internal static void Switch()
        {
            if (Requested is not int Index) return;
            Requested = null;
            Host.Remove(Host.Objects.Where(Thing => !Thing.Kept).ToList());
            Active = new Scene { name = Scenes[Index].Name, buildIndex = Index };
            Host.Show("[scene] " + Active.name);
            Scenes[Index].Build();
            foreach (GameObject Thing in Host.Objects.ToList()) Host.Wake(Thing);
        }
    }
}
