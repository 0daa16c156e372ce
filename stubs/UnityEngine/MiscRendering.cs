// Stand-in for Unity's rendering classes (Renderer, SpriteRenderer, TrailRenderer, Material, Sprite, Camera):
// nothing is drawn; they keep their settings, and Camera converts points with a plain orthographic projection.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material sharedMaterial = new Material(null);

        // Like Unity, the first read of material gives this renderer its own copy of the shared one.
        public Material material
        {
            get
            {
                if (sharedMaterial?.owner != this)
                {
                    sharedMaterial = new Material(sharedMaterial) { owner = this };
                }
                return sharedMaterial;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        internal Renderer owner;

        public Material(Material source)
        {
            if (source != null)
            {
                name = source.name;
                colors = new Dictionary<string, Color>(source.colors);
                offsets = new Dictionary<string, Vector2>(source.offsets);
            }
        }

        public Color GetColor(string propertyName)
        {
            return colors.GetValueOrDefault(propertyName);
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            return offsets.GetValueOrDefault(propertyName);
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            offsets[propertyName] = offset;
        }
    }

    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (!camera.enabled)
                    {
                        continue;
                    }
                    if (camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                    // Unity's Camera.main is null when no enabled camera has the MainCamera tag,
                    // but this stub falls back to the first enabled camera.
                    first ??= camera;
                }
                return first;
            }
        }

        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            // Unlike Unity, which uses the camera's transform and projection mode, this ignores
            // the camera's rotation and always projects orthographically along world z. With the
            // eye at the origin, size 5 and aspect 2, viewport (1, 0.5) gives x = 10 and y = 0.
            return new Vector3(eye.x + (2f * position.x - 1f) * orthographicSize * aspect, eye.y + (2f * position.y - 1f) * orthographicSize, eye.z + position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(((position.x - eye.x) / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
                ((position.y - eye.y) / orthographicSize + 1f) * 0.5f * Screen.height, position.z - eye.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
        }
    }
}
