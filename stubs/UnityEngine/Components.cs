// Stands in for Unity's built-in components: colliders, Camera, renderers, audio (state only; nothing is drawn or heard).
using System;

namespace UnityEngine
{
    public partial class Collider : Component { }

    public partial class Collider2D : Behaviour { }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; }
        public Vector2 offset { get; set; }
    }

    public partial struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    /// <summary>An orthographic camera centred on its position, showing orthographicSize world units above and below the centre.</summary>
    public partial class Camera : Behaviour
    {
        /// <summary>
        /// Starts at 1 here, while a Unity camera starts at 5.
        /// </summary>
        public float orthographicSize { get; set; } = 1f;

        /// <summary>
        /// Always maps as an orthographic camera with no rotation and ignores the transform's
        /// rotation, unlike Unity, which also takes rotation and perspective projection into
        /// account.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize / (Screen.height * 0.5f);
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width * 0.5f) * unit, c.y + (p.y - Screen.height * 0.5f) * unit, c.z + p.z);
        }
    }

    public partial class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public partial class MeshRenderer : Renderer { }

    /// <summary>Keeps what it is told to play; a clip that does not loop stops after its length.</summary>
    public partial class AudioSource : Behaviour
    {
        float startedAt, pausedTime;
        bool playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        float length { get { return clip != null ? clip.length : 0f; } }

        public bool isPlaying { get { return playing && (loop || Time.time - startedAt < length); } }

        public float time
        {
            get
            {
                if (!playing) return pausedTime;
                float t = Time.time - startedAt;
                return length > 0f ? (loop ? t % length : Math.Min(t, length)) : 0f;
            }
            set
            {
                pausedTime = value;
                startedAt = Time.time - value;
            }
        }

        public void Play()
        {
            startedAt = Time.time - pausedTime;
            pausedTime = 0f;
            playing = true;
        }

        public void Pause()
        {
            pausedTime = time;
            playing = false;
        }

        public void UnPause()
        {
            if (!playing && pausedTime > 0f) Play();
        }

        public void Stop()
        {
            playing = false;
            pausedTime = 0f;
        }
    }

    public partial class AudioListener : Behaviour { }
}
