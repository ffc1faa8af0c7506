// Stand-in for the Unity engine's built-in components and assets (not to be had here): they hold
// their values; audio writes each clip that plays unmuted, and each mute, to the log; colliders
// are boxes for the trigger physics.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask = -1;
    }

    public class AudioClip : Object { }

    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        bool mbMute;
        public AudioClip clip;
        public bool loop;

        public bool mute
        {
            get => mbMute;
            set
            {
                if (value) Debug.Log("[audio] " + name + " muted");
                mbMute = value;
            }
        }

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) Debug.Log("[audio] " + name + " plays " + clip);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) =>
            Debug.Log("[audio] " + clip + " plays at " + position);
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            Vector3 e = Vector3.Scale(size, transform.lossyScale) * 0.5f + Vector3.Scale(other.size, other.transform.lossyScale) * 0.5f;
            return System.Math.Abs(d.x) < e.x && System.Math.Abs(d.y) < e.y && System.Math.Abs(d.z) < e.z;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 position => transform.position;
    }

    public class GUIText : Behaviour { }

    public class GUITexture : Behaviour
    {
        public Color color = Color.white;
    }
}
