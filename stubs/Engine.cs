// Plain stand-in for the Unity engine, not the engine itself: the frame loop, scene loading,
// time, keys and the console. Engine is the host's side: the program that plays the engine's part
// registers its scenes, makes prefabs and runs frames through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static bool building;
        internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static int? sceneDue;
        internal static Scene activeScene;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Set by Application.Quit; the host's loop ends on it.</summary>
        public static bool quit;

        /// <summary>A fresh world, as a new start of the program has.</summary>
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            scenes.Clear();
            touching.Clear();
            sceneDue = null;
            activeScene = default;
            quit = false;
            Time.time = 0;
            SceneManager.activeSceneChanged = null;
        }

        public static void AddScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        /// <summary>Takes the object and its children out of every scene: never found, updated or hit.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var g in Subtree(go)) objects.Remove(g);
            return go;
        }

        public static void Frame()
        {
            Input.NextFrame();
            if (sceneDue is int index) Load(index);
            Each(c => !c.started, c => { c.started = true; Call(c, "Start"); });
            Each(c => c.started, c => Call(c, "FixedUpdate"));
            Physics();
            Each(c => c.started, c => Call(c, "Update"));
            GUI.NewFrame();
            Each(c => c.started, c => Call(c, "OnGUI"));
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToArray())
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
            Time.time += Time.deltaTime;
        }

        /// <summary>Calls each enabled behaviour of the active objects that the test lets through.</summary>
        static void Each(Func<Behaviour, bool> when, Action<Behaviour> call)
        {
            foreach (var c in objects.SelectMany(g => g.components.OfType<Behaviour>()).ToArray())
                if (!c.destroyed && c.gameObject.activeInHierarchy && c.enabled && when(c)) call(c);
        }

        static void Load(int index)
        {
            sceneDue = null;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) DestroyNow(g);
            var previous = activeScene;
            activeScene = new Scene(scenes[index].name, index);
            building = true;
            scenes[index].build();
            building = false;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToArray()) Wake(g);
            SceneManager.activeSceneChanged?.Invoke(previous, activeScene);
        }

        /// <summary>Moves rigid bodies by their velocity, then tells both objects of each new overlap.</summary>
        static void Physics()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody>())
                body.transform.position += body.velocity * Time.deltaTime;
            var colliders = Object.FindObjectsOfType<Collider>();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (!colliders[i].Overlaps(colliders[j])) continue;
                    now.Add(pair);
                    if (touching.Contains(pair)) continue;
                    colliders[i].gameObject.SendMessage("OnTriggerEnter", colliders[j]);
                    colliders[j].gameObject.SendMessage("OnTriggerEnter", colliders[i]);
                }
            touching = now;
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go) => new[] { go }.Concat(go.transform.children.ToArray().SelectMany(c => Subtree(c.gameObject)));

        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var go = new GameObject(original.name) { tag = original.tag };
            go.SetActive(original.activeSelf);
            go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components.Where(c => !(c is Transform))) c.CopyTo(go);
            foreach (var child in original.transform.children) Copy(child.gameObject, go.transform);
            return go;
        }

        /// <summary>Calls Awake on the components not yet awake in the active part of the subtree.</summary>
        internal static GameObject Wake(GameObject go)
        {
            foreach (var c in Subtree(go).Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.awoken).ToArray())
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            return go;
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go && !go.destroyed)
            {
                go.transform.parent?.children.Remove(go.transform);
                foreach (var g in Subtree(go))
                {
                    objects.Remove(g);
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                }
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
        }

        /// <summary>Calls a script's method by name; an exception is printed and the loop goes on.</summary>
        internal static void Call(Component c, string name, object arg = null)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>One fixed step a frame, so this is the fixed step everywhere.</summary>
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { F, JoystickButton5 }

    public static class Input
    {
        static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>();

        /// <summary>The host presses a key; it is down in the next frame.</summary>
        public static void Press(string name) => pressed.Add(name);

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        public static UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>The scene loads at the start of the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneDue = sceneBuildIndex;

        public static Scene GetActiveScene() => Engine.activeScene;
    }
}
