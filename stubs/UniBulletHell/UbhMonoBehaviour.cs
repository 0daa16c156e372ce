// Stand-in for Uni Bullet Hell's UbhMonoBehaviour: a MonoBehaviour with a cached renderer accessor.
using UnityEngine;

public abstract class UbhMonoBehaviour : MonoBehaviour
{
    Renderer cachedRenderer;

    public Renderer renderer
    {
        get
        {
            if (cachedRenderer == null)
            {
                cachedRenderer = GetComponent<Renderer>();
            }
            return cachedRenderer;
        }
    }
}
