// Stand-in for NGUI's NGUITools: SetActive (NGUI's way: activating an object whose children are all off turns them on too) and FindInParents.
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (state)
        {
            Activate(go.transform);
        }
        else
        {
            go.SetActive(false);
        }
    }

    private static void Activate(Transform t)
    {
        t.gameObject.SetActive(true);
        for (int i = 0; i < t.childCount; i++)
        {
            if (t.GetChild(i).gameObject.activeSelf)
            {
                return;
            }
        }
        for (int i = 0; i < t.childCount; i++)
        {
            Activate(t.GetChild(i));
        }
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null)
            {
                return comp;
            }
        }
        return null;
    }
}
