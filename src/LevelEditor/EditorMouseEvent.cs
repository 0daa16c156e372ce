using UnityEngine;

/// <summary>
/// Mouse and key events of the level editor's scene view, with world positions (button 0 left, 1 right,
/// 2 middle). The scene view raises them through the Raise methods; V5PrefabHook listens.
/// </summary>
public static class EditorMouseEvent
{
    public delegate void MouseEvent(Vector3 position, int button);
    public delegate void KeyEvent(KeyCode code);
    public static event MouseEvent OnMouseMove;
    public static event MouseEvent OnMouseDown;
    public static event KeyEvent OnKeyDown;
    public static event KeyEvent OnKeyUp;

    public static void RaiseMouseMove(Vector3 position, int button)
    {
        if (OnMouseMove != null)
            OnMouseMove(position, button);
    }

    public static void RaiseMouseDown(Vector3 position, int button)
    {
        if (OnMouseDown != null)
            OnMouseDown(position, button);
    }

    public static void RaiseKeyDown(KeyCode code)
    {
        if (OnKeyDown != null)
            OnKeyDown(code);
    }

    public static void RaiseKeyUp(KeyCode code)
    {
        if (OnKeyUp != null)
            OnKeyUp(code);
    }
}
