// Stand-in for NGUI's scrolling parts: UIPanel (clipping), UIDrawCall.Clipping, UIScrollView (movement),
// UICenterOnChild and SpringPanel, which moves a panel to a spot over frames (real time).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public UIDrawCall.Clipping clipping;

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }
}

public class UIDrawCall : MonoBehaviour
{
    /// <summary>
    /// NGUI's Clipping also has TextureMask and other members, with other numbers.
    /// </summary>
    public enum Clipping
    {
        None,
        SoftClip,
    }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// NGUI also has Custom, moving along customMovement; without it, Unrestricted is the only
    /// value allowing both axes.
    /// </summary>
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public Movement movement;

    public bool canMoveHorizontally
    {
        get { return movement != Movement.Vertical; }
    }

    public bool canMoveVertically
    {
        get { return movement != Movement.Horizontal; }
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public float springStrength = 8f;

    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        Vector3 offset = panel.cachedTransform.InverseTransformPoint(target.position);
        offset.z = 0f;
        SpringPanel.Begin(panel.cachedGameObject, panel.cachedTransform.localPosition - offset, springStrength);
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 pos = Vector3.Lerp(transform.localPosition, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
        if ((pos - target).sqrMagnitude < 0.0001f)
        {
            pos = target;
            enabled = false;
        }
        transform.localPosition = pos;
    }
}
