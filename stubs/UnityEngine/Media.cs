// Stand-in for the Unity engine: sound, lines, sprites and shaders. Nothing is drawn or heard; the
// sound classes record what was played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip played, one-shot or not, in order: there is no sound device.</summary>
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public bool mute;

        public void Play()
        {
            if (!mute && clip != null) played.Add(clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) played.Add(clip.name);
        }
    }

    public class LineRenderer : Component
    {
        public void SetPosition(int index, Vector3 position)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }
}
