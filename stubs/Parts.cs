// A stand-in for the Unity engine, not the engine: the parts that the game's scripts set and read.
// Nothing is drawn or heard: a sound that plays prints its clip's name, and the host's show prints
// what would be drawn.
using System;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Animator : Component
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public void Play() => Console.WriteLine("plays " + clip.name);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Present so that the namespace exists; no script calls it.</summary>
    public class AudioMixer : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite overrideSprite;
    }
}
