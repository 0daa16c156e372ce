using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The placement grid: columns by rows cells of 1/UnitWidth by 1/UnitHeight, built on Awake with the
/// first centred at the grid's origin. The hook snaps to it and matches its brush cells against it.
/// </summary>
[ExecuteInEditMode()]
public class Grid : MonoBehaviour
{
    public int UnitWidth = 1;
    public int UnitHeight = 1;
    public int columns;
    public int rows;
    private List<Cell> cells = new List<Cell>();

    void Awake()
    {
        for (int x = 0; x < columns; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                cells.Add(Cell.Create(transform, new Vector2(x, y), new Vector2(1f / UnitWidth, 1f / UnitHeight)));
            }
        }
    }

    /// <summary>
    /// Gives the collider of the grid cell that holds the centre of bounds, borders excluded.
    /// </summary>
    public bool CompareBounds(Bounds bounds, out Collider2D collider)
    {
        foreach (Cell cell in cells)
        {
            Bounds cellBounds = cell.collider.bounds;
            if (Mathf.Abs(cellBounds.center.x - bounds.center.x) < cellBounds.extents.x
                && Mathf.Abs(cellBounds.center.y - bounds.center.y) < cellBounds.extents.y)
            {
                collider = cell.collider;
                return true;
            }
        }
        collider = null;
        return false;
    }
}
