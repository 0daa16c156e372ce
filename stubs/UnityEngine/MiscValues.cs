// Stand-in for Unity's value types Color, Rect and Bounds, and the Random class (backed by System.Random).
namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f);
        public static Color red => new Color(1f, 0f, 0f);
        public static Color green => new Color(0f, 1f, 0f);
        public static Color blue => new Color(0f, 0f, 1f);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Bounds
    {
        public Vector3 center, extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 min => center - extents;
        public Vector3 max => center + extents;
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();

        public static int Range(int min, int max)
        {
            return rng.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max is never returned, whereas Unity's float Range can
            // return max.
            return min + (float)rng.NextDouble() * (max - min);
        }
    }
}
