// Stands in for Unity's asset types: Texture/Texture2D, TextAsset, AudioClip, Material, Sprite, AnimationCurve/Keyframe.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public partial class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>Keeps the image data it is given as it is: nothing is decoded or drawn, so the size stays as made.</summary>
    public partial class Texture2D : Texture
    {
        byte[] image = new byte[0];

        /// <summary>A blank texture asset.</summary>
        internal Texture2D() : this(8, 8) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// SetPixel and Apply keep nothing in this stub, unlike Unity, which stores the pixels set,
        /// so neither has any effect on what EncodeToPNG returns.
        /// </summary>
        public void SetPixel(int x, int y, Color color) { }

        public void Apply() { }

        public bool LoadImage(byte[] data)
        {
            image = data ?? new byte[0];
            return image.Length > 0;
        }

        /// <summary>
        /// Returns the very array last given to LoadImage, or an empty one before any, whereas
        /// Unity encodes the texture's current pixels as PNG.
        /// </summary>
        public byte[] EncodeToPNG() { return image; }
    }

    public partial class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] data) { this.data = data; }

        public string text { get { return Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    /// <summary>A blank clip: one second of silence.</summary>
    public partial class AudioClip : Object
    {
        public float length { get; internal set; } = 1f;
    }

    public partial class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; }
    }

    public partial class Sprite : Object { }

    public partial struct Keyframe
    {
        public float time, value, inTangent, outTangent;

        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    /// <summary>Keys joined by cubic Hermite segments, held flat outside the first and last key.</summary>
    public partial class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve() : this(new Keyframe[0]) { }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

        public float Evaluate(float t)
        {
            if (keys == null || keys.Length == 0) return 0f;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 0; i + 1 < keys.Length; i++)
            {
                Keyframe a = keys[i], b = keys[i + 1];
                if (t > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0f) return b.value;
                float s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
                return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
                    + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
