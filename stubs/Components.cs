// Stand-in for the Unity 4 engine: renderers and materials, text, sound and particles. Nothing is
// drawn; sounds are written out as `sound: <object name>`.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public readonly int width, height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    // Each renderer has a material of its own; a clone gets a copy.
    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            if (enabled) Console.WriteLine("sound: " + name);
        }

        public void PlayOneShot(AudioClip clip) => Play();
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}
