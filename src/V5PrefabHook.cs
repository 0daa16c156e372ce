/*
 * An edit-mode brush that moves with the mouse, snaps to grid steps and places, lifts or repaints
 * objects on grid cells. While enabled it listens to EditorMouseEvent mouse and key events and to
 * its own two static events. Each mouse move first syncs the brush with the static selection, then
 * snaps, finds the grid collider under every footprint cell of dynamicBase, tints those cells and
 * keeps the position only if all of them were found. Left clicks go by edit mode and then by hook
 * state: Picking lifts an object out of an occupied cell, Painting stamps the brush and builds
 * another, and Placing drops a lifted object. In Paths mode, clicks instead collect same-type
 * objects, and OnChangedItem gives each of them the selected path. Static fields hold the shared
 * selection, and ChangeEditMode and BroadcastChangedItem raise the events the hook reacts to.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode()]
public class V5PrefabHook : MonoBehaviour
{
    /// <summary>
    /// Item chosen for painting. UpdateHookedPrefab compares it with currentItem on every mouse
    /// move to decide whether to rebuild the brush, and OnEnable and a right click clear it.
    /// </summary>
    public static V5Item selectedItem;
    //Edit Mode
    public delegate void OnChangeEditModeEvent(V5EditModes modes);
    public static event OnChangeEditModeEvent OnChangeEditMode;
    /// <summary>
    /// Passed to subscribers by ChangeEditMode. In Paths mode, left clicks inspect objects instead
    /// of picking, painting or placing.
    /// </summary>
    public static V5EditModes selectedEditMode;
    /// <summary>
    /// Shared state of the brush. Picking becomes Painting once an item is selected, Pickup
    /// switches to Placing, and Place returns to Picking.
    /// </summary>
    public static V5HookState currentHookState;

    //Edit mode Path
    public static V5ItemTypes inspectType;

    /// <summary>
    /// Item the present brush was built from. DeleteBrushObject clears it, so the next mouse move
    /// treats the selection as new.
    /// </summary>
    public V5Item currentItem;
    [SerializeField]
    private Grid grid;
    [SerializeField]
    private V5Sector sector;
    [SerializeField]
    private EditorReference references;
    [SerializeField]
    private JTDynamicBase dynamicBase;
    [SerializeField]
    public V5HookState viewHookState = V5HookState.Picking;
    public GameObject currentGameObject;
    [SerializeField] private GameObject pathSample;
    [SerializeField] private bool isShift = false;
    /// <summary>
    /// Grid colliders under the footprint at the last accepted position. IsAvailable, Inspect,
    /// Pickup and PlaceObject read element 0; OnMouseDownLeftClick returns early when the list is
    /// empty, so those paths never index it empty.
    /// </summary>
    private List<Collider2D> currentBaseColliders = new List<Collider2D>();
    /// <summary>
    /// Last accepted snapped and centred position. A move that fails to cover every footprint cell
    /// puts the hook back here.
    /// </summary>
    private Vector3 previousPosition = Vector3.zero;
    [SerializeField]
    private List<GameObject> inspectingList = new List<GameObject>();

    /// <summary>
    /// True only when a collider is stored and the Cell parenting the first collider is not
    /// occupied. Only that first cell is consulted.
    /// </summary>
    private bool IsAvailable
    {
        get
        {
            if (currentBaseColliders.Count == 0)
            {
                return false;
            }
            return !currentBaseColliders[0].transform.parent.GetComponent<Cell>().IsOccupied; 
        }
    }

    //Broadcast
    public delegate void ChangedItemEvent();
    public static event ChangedItemEvent OnChangedItem;
    
    void Start()
    {
    }

    /// <summary>
    /// Reads the static selectedEditMode, so set that field before calling. With no subscribers
    /// nothing happens.
    /// </summary>
    public static void ChangeEditMode()
    {
        Debug.Log("ChangeEditMode");
        if (OnChangeEditMode != null)
            OnChangeEditMode(selectedEditMode);
    }
    /// <summary>
    /// Set selectedItem before calling, because OnChangedItemCallback instantiates its prefab.
    /// </summary>
    public static void BroadcastChangedItem()
    {
        if (OnChangedItem != null)
            OnChangedItem();
    }
    /// <summary>
    /// A new edit mode drops the path preview and the inspection list, unmarking the inspected enemies.
    /// </summary>
    void OnChangedEditModeCallback(V5EditModes edit)
    {
        if (pathSample != null)
        {
            DestroyImmediate(pathSample);
        }
        pathSample = null;
        foreach (GameObject gameObj in inspectingList)
        {
            gameObj.GetComponentInChildren<PathHandle>().IsInspected = false;
        }
        inspectingList.Clear();
        // Begin is the reset value; a right click in Paths mode restores it the same way.
        inspectType = V5ItemTypes.Begin;
    }    
    void OnChangedItemCallback()
    {
        Debug.Log("on-changed-item");
        // Every inspected enemy gets the newly selected path. The preview is positioned at the
        // first inspected enemy, so nothing happens until one is inspected.
        if (selectedEditMode == V5EditModes.Paths && inspectingList.Count > 0)
        {
            foreach (GameObject gameObj in inspectingList)
            {
                gameObj.GetComponent<V5Enemies>().AddPath(selectedItem.prefab);
            }
            if (pathSample != null)
            {
                DestroyImmediate(pathSample);
            }
            // The old preview was destroyed just above, so at most one preview instance exists at
            // a time.
            pathSample = Instantiate(selectedItem.prefab);
            pathSample.transform.position = inspectingList[0].transform.position;
        }
    }

    /// <summary>
    /// Resets all shared selection state and shrinks the footprint to 1×1, then looks up missing
    /// scene references. dynamicBase is used before any lookup and is never searched for, so it
    /// must already be assigned.
    /// </summary>
    void OnEnable()
    {
        selectedItem = null;
        selectedEditMode = V5EditModes.None;
        currentHookState = V5HookState.Picking;
        currentBaseColliders.Clear();
        dynamicBase.Rebuild(Vector2.one);
        currentItem = null;
        if (sector == null)
        {
            sector = FindObjectOfType<V5Sector>();
        }
        if (references == null)
        {
            references = FindObjectOfType<EditorReference>();
        }
        if (grid == null)
        {
            grid = FindObjectOfType<Grid>();
        }

        // Each handler is removed before it is added, so enabling again without a disable in
        // between does not subscribe twice.
        EditorMouseEvent.OnMouseMove -= OnMouseMove;
        EditorMouseEvent.OnMouseMove += OnMouseMove;
        EditorMouseEvent.OnMouseDown -= OnMouseDown;
        EditorMouseEvent.OnMouseDown += OnMouseDown;
        EditorMouseEvent.OnKeyDown -= OnKeyDown;
        EditorMouseEvent.OnKeyDown += OnKeyDown;
        EditorMouseEvent.OnKeyUp -= OnKeyUp;
        EditorMouseEvent.OnKeyUp += OnKeyUp;

        OnChangedItem -= OnChangedItemCallback;
        OnChangedItem += OnChangedItemCallback;
        
        OnChangeEditMode -= OnChangedEditModeCallback;
        OnChangeEditMode += OnChangedEditModeCallback;
    }

    /// <summary>
    /// Undoes every subscription made in OnEnable and destroys the path preview. The inspection
    /// list and any brush object are left as they are.
    /// </summary>
    void OnDisable()
    {
        EditorMouseEvent.OnMouseMove -= OnMouseMove;
        EditorMouseEvent.OnMouseDown -= OnMouseDown;
        EditorMouseEvent.OnKeyDown -= OnKeyDown;
        EditorMouseEvent.OnKeyUp -= OnKeyUp;

        OnChangedItem -= OnChangedItemCallback;
        OnChangeEditMode -= OnChangedEditModeCallback;

        if (pathSample != null)
        {
            DestroyImmediate(pathSample);
        }
        pathSample = null;
    }

    void Update()
    {
    }

    public void OnKeyDown(KeyCode code)
    {
        if (code == KeyCode.LeftShift)
        {
            isShift = true;
        }
    }

    public void OnKeyUp(KeyCode code)
    {
        if (code == KeyCode.LeftShift)
        {
            isShift = false;
        }
    }

    void UpdateHookState()
    {
        
    }

    void UpdateHookedPrefab()
    {
        // Paths mode never carries a brush, so any brush is dropped on each move.
        if (selectedEditMode == V5EditModes.Paths)
        {
            DeleteBrushObject();
            return;
        }
        if (currentHookState == V5HookState.Picking)
        {
            foreach (Cell cell in dynamicBase.cellList)
            {
                // The footprint tint is reset on every move while Picking. OnMouseMove then
                // recolours hovered occupied cells green.
                cell.sprite.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0.4f);
            }
            if (selectedItem != null)
            {
                // Selecting an item starts painting straight away. The checks below then build the
                // brush during this same call.
                currentHookState = V5HookState.Painting;
            }
        }

        // If the selection is cleared while painting, the hook falls back to Picking.
        if (currentHookState == V5HookState.Painting && selectedItem == null)
        {
            currentHookState = V5HookState.Picking;
        }

        // A lifted object is carried unchanged; selection changes do not replace it until it is
        // placed.
        if (currentHookState == V5HookState.Placing)
        {
            return;
        }
        if (selectedItem == null)
        {
            DeleteBrushObject();
            return;
        }
        // Switching items discards the old brush. DeleteBrushObject also clears currentItem, which
        // is why the assignment comes after it.
        if (selectedItem != currentItem)
        {
            DeleteBrushObject();
            currentItem = selectedItem;
        }
        if (currentGameObject == null)
        {
            CreateBrushObject();
        }
    }

    /// <summary>
    /// The object is parented at the hook's origin, so it follows the snapped and centred hook
    /// position.
    /// </summary>
    void SetAsBrushObject(GameObject obj)
    {
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        currentGameObject = obj;
    }

    /// <summary>
    /// Resizes the footprint to the item's dimensions first, so currentItem must be set. Only types
    /// whose enum value is above 1 get an object; otherwise currentGameObject stays null and
    /// PaintObject does nothing.
    /// </summary>
    void CreateBrushObject()
    {
        dynamicBase.Rebuild(currentItem.dimensions);

        GameObject obj = null;
        if ((int)currentItem.type > 1)
        {
            obj = V5Enemies.CreateNew(currentItem).gameObject;
        }

        if (obj != null)
            SetAsBrushObject(obj);
    }

    /// <summary>
    /// Clears currentItem even when there is no brush. This forces UpdateHookedPrefab to treat the
    /// selection as new on the next move.
    /// </summary>
    void DeleteBrushObject()
    {
        currentItem = null;
        if (currentGameObject == null)
        {
            return;
        }
        DestroyImmediate(currentGameObject);
        currentGameObject = null;
    }

    public void OnMouseDownMiddleClick()
    {
        Debug.Log("OnMouseDownMiddleClick");
    }

    /// <summary>
    /// Lists the object in the first hovered cell when that cell is occupied, the object is not
    /// listed yet, and its type matches the first listed object. Otherwise the click is ignored.
    /// </summary>
    void Inspect()
    {
        if (IsAvailable)
        {
            return;
        }
        EditorGameObject editor = currentBaseColliders[0].transform.parent.GetComponent<Cell>().GetChild();
        if (!inspectingList.Contains(editor.gameObject))
        {
            if (inspectingList.Count > 0)
            {
                if (inspectingList[0].GetComponent<EditorGameObject>().itemType != editor.itemType)
                {
                    return;
                }
            }
            inspectingList.Add(editor.gameObject);
            editor.GetComponentInChildren<PathHandle>().IsInspected = true;
            inspectType = editor.itemType;
            // The preview copies the first listed object's current path, if it has one, and is
            // made only when none exists.
            if (pathSample == null && inspectingList[0].GetComponent<V5Enemies>().path != null)
            {
                pathSample = Instantiate(inspectingList[0].GetComponent<V5Enemies>().path);
                pathSample.transform.position = inspectingList[0].transform.position;
            }
        }
    }

    /// <summary>
    /// Needs at least one hovered collider. Paths mode is checked before the hook state, so it
    /// overrides every state.
    /// </summary>
    public void OnMouseDownLeftClick()
    {
        Debug.Log("OnMouseUpLeftClick: " + selectedEditMode);
        if (currentBaseColliders.Count == 0)
        {
            return;
        }
				// edit path
				if (selectedEditMode == V5EditModes.Paths)
        {
            Inspect();
            return;
        }

        if (currentHookState == V5HookState.Picking)
        {
            Pickup();
            return;
        }
        if (currentHookState == V5HookState.Painting)
        {
            Paint();
            return;
        }
        if (currentHookState == V5HookState.Placing)
        {
            Place();
            return;
        }
    }

    /// <summary>
    /// In Paths mode, clears the inspection the same way an edit-mode change does. Otherwise it
    /// destroys every V5Enemies under the hook, so an object lifted by Pickup is destroyed rather
    /// than returned, and it resets to Picking with a 1×1 footprint.
    /// </summary>
    public void OnMouseDownRightClick()
    {
        Debug.Log("OnMouseUpRightClick");
        if (selectedEditMode == V5EditModes.Paths)
        {
            foreach (GameObject gameObj in inspectingList)
            {
                gameObj.GetComponentInChildren<PathHandle>().IsInspected = false;
            }
            inspectingList.Clear();
            inspectType = V5ItemTypes.Begin;
            if (pathSample != null)
            {
                DestroyImmediate(pathSample);
            }
            pathSample = null;
        }
        else
        {
            V5Enemies[] enemies = GetComponentsInChildren<V5Enemies>();
            foreach (var enemy in enemies)
            {
                DestroyImmediate(enemy.gameObject);
            }
            DeleteBrushObject();
            selectedItem = currentItem = null;
            dynamicBase.Rebuild(Vector2.one);
            currentHookState = V5HookState.Picking;
        }
    }

    public void OnMouseUp(Vector3 position, int button)
    {
        return;
    }

    /// <summary>
    /// Hands the brush object to the first hovered cell and to the sector, and writes the cell
    /// location into its listener's gridIndex. Afterwards the hook no longer holds it. The object
    /// needs EditorGameObject, WaveTriggeredSpawnerListener and V5Enemies components.
    /// </summary>
    protected void PlaceObject()
    {
        Cell cell = currentBaseColliders[0].transform.parent.GetComponent<Cell>();
        cell.AddChild(currentGameObject.GetComponent<EditorGameObject>());

        currentGameObject.GetComponent<WaveTriggeredSpawnerListener>().gridIndex = cell.location;
        sector.AddEnemies(currentGameObject.GetComponent<V5Enemies>());
        currentGameObject = null;
    }

    /// <summary>
    /// Drops a lifted object into a free cell and returns to Picking with a 1×1 footprint. On an
    /// occupied cell the click does nothing and the hook stays in Placing.
    /// </summary>
    protected void Place()
    {
        Debug.Log("Place-Command");
        if (!IsAvailable)
        {
            return;
        }

        PlaceObject();
        dynamicBase.Rebuild(Vector2.one);
        currentHookState = V5HookState.Picking;
    }

    /// <summary>
    /// Lifts the object out of an occupied cell into the hook and switches to Placing. Clicking a
    /// free cell does nothing.
    /// </summary>
    protected void Pickup()
    {
        Debug.Log("Pickup-Command");
        Cell cell = currentBaseColliders[0].GetComponentInParent<Cell>();
        if (IsAvailable)
        {
            return;
        }
        EditorGameObject child = cell.RemoveChild();
        sector.RemoveEnemy();
        SetAsBrushObject(child.gameObject);
        currentHookState = V5HookState.Placing;
    }

    protected void Paint()
    {
        Debug.Log("Paint-Command");
        PaintObject();
    }

    /// <summary>
    /// Each successful paint places the brush and immediately builds a fresh one from the same
    /// item, so repeated clicks stamp copies.
    /// </summary>
    void PaintObject()
    {
        if (!IsAvailable || currentGameObject == null)
        {
            return;
        }

        PlaceObject();
        CreateBrushObject();
    }

    /// <summary>
    /// Buttons 0, 1 and 2 go to left, right and middle handlers; any other button is ignored.
    /// </summary>
    public void OnMouseDown(Vector3 position, int button)
    {
        if (button == 0)
        { OnMouseDownLeftClick(); }
        if (button == 1)
        { OnMouseDownRightClick(); }
        if (button == 2)
        { OnMouseDownMiddleClick(); }
    }

    public void OnMouseMove(Vector3 position, int button)
    {
        viewHookState = currentHookState;
        // Runs before the tinting below, so the white reset made while Picking is overwritten by
        // this move's colours.
        UpdateHookedPrefab();
        transform.position = new Vector3(position.x, position.y, 0);

        Vector3 relativePosition = grid.transform.InverseTransformPoint(transform.position);
        // Floors to steps of 1/UnitWidth in grid space. For example, with UnitWidth 2, a local x
        // of 3.7 becomes floor(7.4)/2 = 3.5.
        relativePosition.x = Mathf.Floor(relativePosition.x * grid.UnitWidth) / grid.UnitWidth;
        relativePosition.y = Mathf.Floor(relativePosition.y * grid.UnitHeight) / grid.UnitHeight;
        transform.position = grid.transform.TransformPoint(relativePosition);

        List<Collider2D> currentColliders = new List<Collider2D>();
        // The colour comes from IsAvailable, which still reads the colliders stored by the last
        // accepted move, so every cell in this pass gets the same colour.
        foreach (Cell cell in dynamicBase.cellList)
        {
            Collider2D collider;
            if (grid.CompareBounds(cell.collider.bounds, out collider))
            {
                if (currentHookState == V5HookState.Painting)
                {
                    if (!IsAvailable)
                    {
                        cell.sprite.color = new Color(Color.red.r, Color.red.g, Color.red.b, 0.4f);
                    }
                    else
                    {
                        cell.sprite.color = new Color(Color.blue.r, Color.blue.g, Color.blue.b, 0.4f);
                    }
                }
                
                if (currentHookState == V5HookState.Placing)
                {
                    if (!IsAvailable)
                    {
                        cell.sprite.color = new Color(Color.red.r, Color.red.g, Color.red.b, 0.4f);
                    }
                    else
                    {
                        cell.sprite.color = new Color(Color.blue.r, Color.blue.g, Color.blue.b, 0.4f);
                    }
                }
                if (currentHookState == V5HookState.Picking && !IsAvailable)
                {
                    cell.sprite.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0.4f);
                }
                currentColliders.Add(collider);
            }
        }

        Vector3 currentPosition = new Vector3(position.x, position.y, 0);
        // A jump of more than one unit from the last accepted position clears the stored
        // colliders. If this move is then rejected, clicks return early until a move succeeds.
        if ((previousPosition - currentPosition).magnitude > 1f)
        {
            currentBaseColliders.Clear();
        }
        // Accepted only if every footprint cell found a grid collider. Otherwise the hook goes
        // back to its last position and keeps the old colliders.
        if (dynamicBase.cellList.Count != currentColliders.Count)
        {
            transform.position = previousPosition;
            return;
        }
        currentBaseColliders = currentColliders;
        // Centres the hook between the covered grid cells, so the brush sits over the footprint.
        transform.position = GetMidPoint();
        previousPosition = transform.position;
    }

    /// <summary>
    /// Keeps each renderer's RGB and replaces only alpha, on the parent's SpriteRenderer and on
    /// every SpriteRenderer beneath it.
    /// </summary>
    void SetAlpha(Transform parent, float alpha)
    {
        var renderer = parent.GetComponent<SpriteRenderer>();
        if (renderer != null)
        {
            renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, alpha);
        }

        var renderers = parent.GetComponentsInChildren<SpriteRenderer>();
        foreach (var spriteRenderer in renderers)
        {
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, alpha);
        }
    }

    /// <summary>
    /// Midpoint of the cells nearest to and farthest from the world origin. Cells at (2,3) and
    /// (3,3) are 3.61 and 4.24 away, giving (2.5,3). Distances are dictionary keys, so of two cells
    /// at an equal distance the later one is kept.
    /// </summary>
    Vector3 GetMidPoint()
    {
        Dictionary<float, Vector3> dict = new Dictionary<float, Vector3>();
        Vector3 center = Vector3.zero;
        foreach (Collider2D collider in currentBaseColliders)
        {
            dict[(center - collider.transform.parent.position).magnitude] = collider.transform.parent.position;
        }
        // With no stored colliders the key list is empty and allKeys[0] throws.
        List<float> allKeys = dict.Keys.ToList<float>();
        allKeys.Sort();
        Vector3 minPos = dict[allKeys[0]];
        Vector3 maxPos = dict[allKeys[allKeys.Count - 1]];
        return (minPos + maxPos) * 0.5f;
    }

}
