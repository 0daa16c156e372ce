using UnityEngine;

/// <summary>
/// The level editor's scene object that V5PrefabHook finds on enable. The hook reads nothing from it.
/// </summary>
public class EditorReference : MonoBehaviour
{
}
