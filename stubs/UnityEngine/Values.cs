// Stands in for the Unity engine's value types and assets: vectors, colours, sprites, textures
// and WWW. Nothing is rendered and no image is decoded.
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Vector2 v && this == v;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ (y.GetHashCode() << 2);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return System.Math.Abs(f);
        }
    }

    public enum CursorMode
    {
        Auto
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class Texture2D : Object
    {
    }

    /// <summary>
    /// Reads the local file of a file:/// address (the prefix cut off); its texture carries the
    /// file's name, and is empty when the file is missing.
    /// </summary>
    public class WWW : System.IDisposable
    {
        private readonly string path;

        public WWW(string url)
        {
            path = url.StartsWith("file:///") ? url.Substring("file:///".Length) : url;
        }

        public Texture2D texture
        {
            get { return new Texture2D { name = File.Exists(path) ? Path.GetFileName(path) : "" }; }
        }

        /// <summary>Nothing is held open: the file is read when the texture is asked for.</summary>
        public void Dispose()
        {
        }
    }
}
