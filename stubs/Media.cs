// Stand-in for the engine's sound, animation, particles, cameras and canvases (Unity is a host these
// machines lack). Its "speakers" and "renderer" print to the console what a player would hear and see.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // A named placeholder: there are no sound files.
    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play() => Host.Show($"[sound] {clip.name} {Mathf.Round(volume * 100)}%");
        public void Stop() => Host.Show($"[sound] {clip.name} stops");
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        // The animation events of a trigger's clip.
        public Dictionary<string, Action> animationEvents = new Dictionary<string, Action>();

        public bool GetBool(string name) => Values.TryGetValue(name, out object Value) && (bool)Value;
        public void SetBool(string name, bool value) => Set(name, value);
        public void SetInteger(string name, int value) => Set(name, value);

        public void SetTrigger(string name)
        {
            Host.Show($"[{gameObject.name}] {name}");
            // Animation events fire as soon as the trigger is set, unlike Unity, which fires them
            // when the playing clip reaches each event's time.
            if (animationEvents.TryGetValue(name, out Action Event)) Event();
        }

        void Set(string Name, object Value)
        {
            Values[Name] = Value;
            Host.Show($"[{gameObject.name}] {Name} {Value}");
        }
    }

    public class ParticleSystem : Component
    {
        Color StartColor;
        public MainModule main => new MainModule { System = this };

        public struct MainModule
        {
            internal ParticleSystem System;

            public MinMaxGradient startColor
            {
                get => new MinMaxGradient(System.StartColor);
                set
                {
                    System.StartColor = value.color;
                    Host.Show($"[{System.gameObject.name}] {value.color}");
                }
            }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) => this.color = color;
        }
    }

    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        public int width, height, depth;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
    }

    public class Canvas : Behaviour
    {
        public new bool enabled
        {
            get => base.enabled;
            set
            {
                base.enabled = value;
                Host.Show($"[{gameObject.name}] " + (value ? "shown" : "hidden"));
            }
        }
    }
}
