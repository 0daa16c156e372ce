using UnityEngine;

/// <summary>
/// An object placed with the level editor. Its item type lets Paths mode inspect one kind at a time.
/// </summary>
public class EditorGameObject : MonoBehaviour
{
    public V5ItemTypes itemType;
}
