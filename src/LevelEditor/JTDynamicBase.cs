using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The brush's footprint under the hook: one cell per unit of the item's dimensions, the first at the
/// base's origin and the others cellSize apart to the right and up. cellSize matches the grid's cells.
/// </summary>
public class JTDynamicBase : MonoBehaviour
{
    public Vector2 cellSize = Vector2.one;
    public List<Cell> cellList = new List<Cell>();

    public void Rebuild(Vector2 dimensions)
    {
        foreach (Cell cell in cellList)
        {
            DestroyImmediate(cell.gameObject);
        }
        cellList.Clear();
        for (int x = 0; x < dimensions.x; x++)
        {
            for (int y = 0; y < dimensions.y; y++)
            {
                cellList.Add(Cell.Create(transform, new Vector2(x, y), cellSize));
            }
        }
    }
}
