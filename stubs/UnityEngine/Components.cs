// Part of the engine stand-in: plain engine components and assets that hold their data
// (Camera, renderers, Material, Texture, Sprite, audio, ParticleSystem, Canvas).
// Nothing is drawn or heard: playing audio prints "[audio] <clip name>".
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
    }

    public class Renderer : Component
    {
        Material mat;
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Material : Object
    {
        internal Material() { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        internal Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Rect and pivot are ignored; this stub's sprite keeps only a name, while Unity's sprite
        /// uses both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { name = texture ? texture.name : "" };
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        float startedAt = float.MinValue;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public void Play()
        {
            startedAt = Time.unscaledTime;
            PlayOneShot(clip);
        }
        public void Stop() => startedAt = float.MinValue;
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        /// <summary>
        /// volumeScale is ignored here, unlike Unity, where it scales the volume.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!mute && clip) Debug.Log("[audio] " + clip.name);
        }
    }

    public class ParticleSystem : Component { }

    public class Canvas : Behaviour { }
}
