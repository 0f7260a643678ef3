// Plain stand-in for the Unity engine, not the engine itself: the camera's projection, animator
// parameters, sounds that print what they play, and the boxes the immediate-mode GUI draws.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        /// <summary>Perspective projection: pixels from the bottom left, z the depth along the view.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float scale = 1 / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2) / p.z;
            return new Vector3((1 + p.x * scale * pixelHeight / pixelWidth) * pixelWidth / 2, (1 + p.y * scale) * pixelHeight / 2, p.z);
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"{gameObject.name} plays {clip}");
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public static class GUI
    {
        /// <summary>The boxes drawn this frame, on screen, clipped by their groups.</summary>
        public static readonly List<Rect> boxes = new List<Rect>();
        static readonly Stack<Rect> groups = new Stack<Rect>();
        static Rect Group => groups.Count > 0 ? groups.Peek() : new Rect(0, 0, Screen.width, Screen.height);

        internal static void NewFrame()
        {
            boxes.Clear();
            groups.Clear();
        }

        public static void BeginGroup(Rect position) => groups.Push(OnScreen(position));
        public static void EndGroup() => groups.Pop();

        public static void Box(Rect position, Texture image)
        {
            Rect r = OnScreen(position);
            if (r.width > 0 && r.height > 0) boxes.Add(r);
        }

        /// <summary>Offsets the rectangle by the current group and clips it to it.</summary>
        static Rect OnScreen(Rect r)
        {
            Rect g = Group;
            float x = Math.Max(g.x + r.x, g.x), y = Math.Max(g.y + r.y, g.y);
            return new Rect(x, y, Math.Max(0, Math.Min(g.x + r.x + r.width, g.x + g.width) - x), Math.Max(0, Math.Min(g.y + r.y + r.height, g.y + g.height) - y));
        }
    }
}
