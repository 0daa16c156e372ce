using UnityEngine;

/// <summary>
/// One square of the grid or of the brush base, with its sprite and, on a child object, its collider.
/// A grid cell holds at most one placed editor object.
/// </summary>
public class Cell : MonoBehaviour
{
    public Vector2 location;
    public SpriteRenderer sprite;
    public Collider2D collider;
    [SerializeField]
    private EditorGameObject child;

    public bool IsOccupied
    {
        get
        {
            return child != null;
        }
    }

    public EditorGameObject GetChild()
    {
        return child;
    }

    public void AddChild(EditorGameObject obj)
    {
        child = obj;
    }

    public EditorGameObject RemoveChild()
    {
        EditorGameObject obj = child;
        child = null;
        return obj;
    }

    /// <summary>
    /// Builds a cell of the given size under parent, at location times size.
    /// </summary>
    public static Cell Create(Transform parent, Vector2 location, Vector2 size)
    {
        Cell cell = new GameObject("Cell " + location.x + "," + location.y).AddComponent<Cell>();
        cell.transform.parent = parent;
        cell.transform.localPosition = new Vector3(location.x * size.x, location.y * size.y, 0);
        cell.location = location;
        cell.sprite = cell.gameObject.AddComponent<SpriteRenderer>();
        GameObject box = new GameObject("Collider");
        box.transform.parent = cell.transform;
        box.transform.localPosition = Vector3.zero;
        BoxCollider2D collider = box.AddComponent<BoxCollider2D>();
        collider.size = size;
        cell.collider = collider;
        return cell;
    }
}
