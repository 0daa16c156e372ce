using UnityEngine;

/// <summary>
/// One entry of the level editor's palette: the prefab it places (an enemy, or a path in Paths mode),
/// its type and how many cells it covers (columns by rows).
/// </summary>
[System.Serializable]
public class V5Item
{
    public GameObject prefab;
    public V5ItemTypes type;
    public Vector2 dimensions = Vector2.one;
}

/// <summary>
/// Kinds of palette items. Begin and Path come first; every value above 1 is an enemy.
/// </summary>
public enum V5ItemTypes
{
    Begin,
    Path,
    Fighter,
    Turret
}

/// <summary>
/// What the editor is doing: placing enemies, or giving paths to them in Paths mode.
/// </summary>
public enum V5EditModes
{
    None,
    Enemies,
    Paths
}

/// <summary>
/// The brush's state: Picking up a placed enemy, Painting the selected item, Placing a picked-up enemy.
/// </summary>
public enum V5HookState
{
    Picking,
    Painting,
    Placing
}
