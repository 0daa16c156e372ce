/*
 * Drives the level editor's prefab hook with raised mouse events over the grid built in the
 * constructor. The tests cover cell snapping, brush painting, moving placed enemies, right-click
 * clearing, paths for inspected enemies, the sector's end node, exit flags and export. Selected
 * item, hook state, edit mode and inspect type are statics on V5PrefabHook that each test sets
 * before clicking. In every expected value, a point falls in column floor(x / 0.5) and row floor(y
 * / 0.25).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEditorTests : GameTest
{
    V5PrefabHook hook;
    V5Sector sector;
    Transform end;
    JTDynamicBase dynamicBase;

    // A 6 by 12 grid of 0.5 by 0.25 cells (UnitWidth 2, UnitHeight 4), a sector with its end node, and the hook.
    public LevelEditorTests()
    {
        var g = new GameObject("Grid");
        g.SetActive(false);
        var grid = g.AddComponent<Grid>();
        grid.UnitWidth = 2;
        grid.UnitHeight = 4;
        grid.columns = 6;
        grid.rows = 12;
        g.SetActive(true);
        var s = new GameObject("Sector").AddComponent<Sector>();
        s.exitConditions = new List<ExitCondition>();
        s.endNode = end = new GameObject("End").transform;
        end.parent = s.transform;
        sector = s.gameObject.AddComponent<V5Sector>();
        var h = new GameObject("Hook");
        h.SetActive(false);
        hook = h.AddComponent<V5PrefabHook>();
        dynamicBase = new GameObject("Base").AddComponent<JTDynamicBase>();
        dynamicBase.cellSize = new Vector2(0.5f, 0.25f);
        dynamicBase.transform.parent = h.transform;
        Scenes.Set(hook, "dynamicBase", dynamicBase);
        h.SetActive(true);
    }

    static V5Item Item(V5ItemTypes type, float width = 1, float height = 1) =>
        new V5Item { prefab = new GameObject(type.ToString()), type = type, dimensions = new Vector2(width, height) };

    /// <summary>
    /// Click always moves first, so the hook is over the cell before the button goes down.
    /// </summary>
    static void Move(float x, float y) => EditorMouseEvent.RaiseMouseMove(new Vector3(x, y, 0), 0);

    static void Click(float x, float y, int button = 0)
    {
        Move(x, y);
        EditorMouseEvent.RaiseMouseDown(new Vector3(x, y, 0), button);
    }

    /// <summary>
    /// Only enemies under this sector count, so a brush held by the hook is not included.
    /// </summary>
    V5Enemies[] Placed => sector.GetComponentsInChildren<V5Enemies>();

    [Fact]
    public void PaintTwoEnemiesThenMoveOneWithTheBrush()
    {
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Fighter);
        // In painting state each click places a fighter: (2.2, 1.6) lands in cell (4, 6) at (2,
        // 1.5), and (1.2, 0.6) lands in cell (2, 2) at y 0.5.
        Click(2.2f, 1.6f);
        Click(1.2f, 0.6f);
        // The end node sits 3 above the highest placed enemy: 1.5 + 3 = 4.5.
        Assert.Equal(4.5f, end.position.y);
        // Right-click drops the brush. The next click on cell (2, 2) picks that enemy up into
        // Placing state, and the click at (0.2, 2.6) puts it down in cell (0, 10) at y 2.5.
        Click(0, 0, 1);
        Click(1.2f, 0.6f);
        Assert.Equal(V5HookState.Placing, V5PrefabHook.currentHookState);
        Click(0.2f, 2.6f);

        Assert.Equal(new[] { new Vector2(4, 6), new Vector2(0, 10) }, Placed.Select(e => e.gridIndex));
        Assert.Equal(new[] { new Vector3(2, 1.5f, 0), new Vector3(0, 2.5f, 0) }, Placed.Select(e => e.transform.position));
        // The moved enemy is now the highest, so the end node follows it to 2.5 + 3 = 5.5.
        Assert.Equal(5.5f, end.position.y);
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Fighter);
        // Cell (2, 2) is free again after the move, so painting there adds a third enemy.
        Click(1.2f, 0.6f);
        Assert.Equal(3, Placed.Length);
    }

    [Fact]
    public void TheEndNodeFollowsOnlyThisSectorsEnemies()
    {
        var other = V5Enemies.CreateNew(Item(V5ItemTypes.Fighter));
        other.transform.parent = new GameObject("Other").AddComponent<V5Sector>().transform;
        // This enemy belongs to another sector at y 2.75. The end node ignores it and rises only
        // to 0.5 + 3 for this sector's one enemy.
        other.GetComponent<WaveTriggeredSpawnerListener>().gridIndex = new Vector2(0, 11);
        other.transform.position = new Vector3(0, 2.75f, 0);
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Fighter);
        Click(1.2f, 0.6f);
        Assert.Equal(3.5f, end.position.y);
    }

    [Theory]
    [InlineData(1.74f, 0.3f, 1.5f, 0.25f)]
    [InlineData(0.1f, 2.99f, 0f, 2.75f)]
    [InlineData(3.1f, 0.5f, 1f, 0.5f)]
    [InlineData(-0.1f, 0.5f, 1f, 0.5f)]
    public void TheHookSnapsToGridStepsAndStaysWhenOffTheGrid(float x, float y, float snappedX, float snappedY)
    {
        // The first move puts the hook at (1, 0.5), in cell (2, 2). Then 1.74 / 0.5 = 3.48 gives
        // column 3 at x 1.5, and 2.99 / 0.25 = 11.96 gives row 11 at y 2.75. An x of 3.1 or -0.1
        // falls outside the six columns (0 to 3), so the hook stays at (1, 0.5).
        Move(1.2f, 0.6f);
        Move(x, y);
        Assert.Equal(new Vector3(snappedX, snappedY, 0), hook.transform.position);
    }

    [Fact]
    public void AWideBrushAtTheEdgeKeepsItsLastCellsAndPaintsThere()
    {
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Turret, 2);
        Move(2.2f, 0.5f);
        Assert.Equal(2, dynamicBase.cellList.Count);
        // Column 5 cannot hold a two-wide brush, so the hook keeps columns 4 and 5 and sits at
        // 2.25, midway between x 2 and 2.5. Painting then uses cell (4, 2).
        Move(2.7f, 0.5f);
        Assert.Equal(new Vector3(2.25f, 0.5f, 0), hook.transform.position);
        Click(2.7f, 0.5f);
        Assert.Equal(new Vector2(4, 2), Placed.Single().gridIndex);
        Assert.Equal(new Vector3(2.25f, 0.5f, 0), Placed.Single().transform.position);
    }

    [Fact]
    public void ABrushWithTwoCellsEquallyFarFromTheOriginStillMoves()
    {
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Turret, 2, 3);
        Move(0.6f, 0.6f);
        // For a 2 by 3 brush at cell (1, 2), 0.75 is the midpoint of x 0.5 to 1.0 and of y 0.5 to
        // 1.0.
        Assert.Equal(new Vector3(0.75f, 0.75f, 0), hook.transform.position);
    }

    [Fact]
    public void SelectingPaintsRepeatedlyOnFreeCellsAndClearingReturnsToPicking()
    {
        Move(1.2f, 0.6f);
        Assert.Equal(V5HookState.Picking, V5PrefabHook.currentHookState);
        Assert.Null(hook.currentGameObject);
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Turret);
        // The first click both creates the brush, parented to the hook, and paints an enemy in
        // cell (2, 2). A second click on the occupied cell paints nothing, and clearing the
        // selection destroys the brush on the next move.
        Click(1.2f, 0.6f);
        Assert.Equal(V5HookState.Painting, V5PrefabHook.currentHookState);
        var brush = hook.currentGameObject.GetComponent<V5Enemies>();
        Assert.Equal(V5ItemTypes.Turret, brush.itemType);
        Assert.Equal(hook.transform, brush.transform.parent);
        Assert.Equal(new Vector2(2, 2), Placed.Single().gridIndex);
        Click(1.2f, 0.6f);
        Assert.Single(Placed);
        V5PrefabHook.selectedItem = null;
        Move(1.2f, 0.6f);
        Assert.Equal(V5HookState.Picking, V5PrefabHook.currentHookState);
        Assert.Null(hook.currentGameObject);
        Assert.True(brush == null);
    }

    [Fact]
    public void ANonEnemyItemGetsNoBrushAndPaintsNothing()
    {
        // A Path item is not an enemy: the hook still snaps to (2, 0.5) but gets no brush and
        // places nothing.
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Path);
        Click(1.2f, 0.6f);
        Move(2.2f, 0.6f);
        Assert.Equal(new Vector3(2, 0.5f, 0), hook.transform.position);
        Assert.Null(hook.currentGameObject);
        Assert.Empty(Placed);
    }

    [Fact]
    public void RightClickClearsTheBrushAndDestroysACarriedEnemy()
    {
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Fighter);
        Click(1.2f, 0.6f);
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Turret, 2);
        // A right-click with a new two-wide selection clears it, returns to picking and shrinks
        // the cell list to one. The earlier fighter is the only V5Enemies left, and picking it up
        // and right-clicking destroys it.
        Click(2.2f, 0.6f, 1);
        Assert.Null(V5PrefabHook.selectedItem);
        Assert.Equal(V5HookState.Picking, V5PrefabHook.currentHookState);
        Assert.Single(dynamicBase.cellList);
        Assert.Single(Object.FindObjectsOfType<V5Enemies>());
        Click(1.2f, 0.6f);
        Click(1.2f, 0.6f, 1);
        Assert.Empty(Object.FindObjectsOfType<V5Enemies>());
        Assert.Equal(V5HookState.Picking, V5PrefabHook.currentHookState);
    }

    [Fact]
    public void PathsModeGivesTheSelectedPathToInspectedEnemiesOfOneType()
    {
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Fighter);
        // Fighters go to cells (1, 0) and (2, 0), and a turret goes to cell (4, 0).
        Click(0.7f, 0.1f);
        Click(1.2f, 0.1f);
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Turret);
        Click(2.2f, 0.1f);
        V5PrefabHook.selectedEditMode = V5EditModes.Paths;
        V5PrefabHook.ChangeEditMode();
        // In Paths mode, clicks inspect enemies. The first click sets the inspected type to
        // Fighter, the turret is not added, and clicking (0.7, 0.1) again leaves that fighter
        // inspected.
        Click(0.7f, 0.1f);
        Click(2.2f, 0.1f);
        Click(1.2f, 0.1f);
        Click(0.7f, 0.1f);
        Assert.Equal(V5ItemTypes.Fighter, V5PrefabHook.inspectType);
        var path = Item(V5ItemTypes.Path);
        V5PrefabHook.selectedItem = path;
        // Broadcasting the new path gives it to the two inspected fighters and their listeners,
        // and shows one preview clone at the first fighter's x of 0.5. A right-click then ends
        // inspection and removes the preview.
        V5PrefabHook.BroadcastChangedItem();

        var enemies = Placed.OrderBy(e => e.gridIndex.x).ToArray();
        Assert.Equal(new[] { path.prefab, path.prefab, null }, enemies.Select(e => e.path));
        Assert.Equal(path.prefab.transform, enemies[1].GetComponent<WaveTriggeredSpawnerListener>().pathPrefab);
        Assert.Equal(new[] { true, true, false }, enemies.Select(e => e.GetComponentInChildren<PathHandle>().IsInspected));
        Assert.Equal(new Vector3(0.5f, 0, 0), GameObject.Find("Path(Clone)").transform.position);
        Click(0, 0, 1);
        Assert.DoesNotContain(enemies, e => e.GetComponentInChildren<PathHandle>().IsInspected);
        Assert.Null(GameObject.Find("Path(Clone)"));
    }

    [Fact]
    public void APathSelectedBeforeAnyEnemyIsInspectedMakesNoPreview()
    {
        V5PrefabHook.selectedEditMode = V5EditModes.Paths;
        V5PrefabHook.ChangeEditMode();
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Path);
        V5PrefabHook.BroadcastChangedItem();
        Assert.Null(GameObject.Find("Path(Clone)"));
    }

    [Fact]
    public void ExitFlagsAddAndRemoveTheirConditionsOnTheSector()
    {
        var exits = sector.GetComponent<Sector>().exitConditions;
        // Setting the flags adds TimedExit, which takes Time as its seconds, and then
        // EliminationExit to the sector's list. Clearing each flag removes only its own condition.
        sector.IsTimed = true;
        sector.Time = 12;
        sector.IsElimination = true;
        Assert.Equal(12f, sector.GetComponent<TimedExit>().seconds);
        Assert.Equal(new ExitCondition[] { sector.GetComponent<TimedExit>(), sector.GetComponent<EliminationExit>() }, exits);
        sector.IsTimed = false;
        Assert.False(sector.IsTimed);
        Assert.True(sector.IsElimination);
        Assert.IsType<EliminationExit>(exits.Single());
        sector.IsElimination = false;
        Assert.Empty(exits);
    }

    [Fact]
    public void ExportStripsTheEditorPartsFromACopy()
    {
        V5PrefabHook.selectedItem = Item(V5ItemTypes.Fighter);
        Click(1.2f, 0.6f);
        Placed[0].AddPath(new GameObject("Path"));

        // Export returns a copy without V5Sector, V5Enemies or PathHandle that keeps each
        // listener's grid index and path prefab. The edited sector, its enemy and the path handle
        // stay as they were, and the sector remains V5Sector.instance.
        var copy = sector.Export();
        Assert.Same(sector, V5Sector.instance);
        Assert.Null(copy.GetComponent<V5Sector>());
        Assert.Empty(copy.GetComponentsInChildren<V5Enemies>());
        Assert.Empty(copy.GetComponentsInChildren<PathHandle>());
        var listener = copy.GetComponentInChildren<WaveTriggeredSpawnerListener>();
        Assert.Equal(new Vector2(2, 2), listener.gridIndex);
        Assert.Equal("Path", listener.pathPrefab.name);
        Assert.Single(Placed);
        Assert.NotNull(Placed[0].GetComponentInChildren<PathHandle>());
    }
}
