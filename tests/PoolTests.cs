/*
 * Tests pooling helpers built on PoolManager and PoolBoss. Sector builds a sector prefab with one
 * child per path, and each child carries a WaveTriggeredSpawnerListener pointing at that path
 * prefab. Run wraps sector prefabs in a SectorRun. StageConfig exposes LevelConfig's protected
 * SetupPooling and CreateRun so the test can call them directly.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.CoreGameKit;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class PoolTests : GameTest
{
    class StageConfig : LevelConfig
    {
        public void Pool() => SetupPooling();

        public void Create(int index, SectorRun run) => CreateRun(index, run);
    }

    static SectorRun Run(params Transform[] sectors) => Kit.Add<SectorRun>(new GameObject("Run"), ("sectorPrefabs", sectors.ToList()));

    static Transform Sector(string name, params Transform[] paths)
    {
        var sector = new GameObject(name).AddComponent<Sector>().transform;
        foreach (var path in paths)
        {
            Kit.Add<WaveTriggeredSpawnerListener>(new GameObject("Enemy"), ("pathPrefab", path)).transform.parent = sector;
        }
        return sector;
    }

    [Fact]
    public void LastPathUserDespawnsThePath()
    {
        // The pool is named PathsPool, and the path is spawned through the Paths pool.
        var pool = new GameObject("PathsPool").AddComponent<SpawnPool>();
        var path = PoolManager.Pools["Paths"].Spawn("Path", Vector3.zero, Quaternion.identity);
        var (a, b) = (new GameObject("A").AddComponent<PathUser>(), new GameObject("B").AddComponent<PathUser>());
        path.GetComponent<PathDespawner>().OnUsed(a);
        path.GetComponent<PathDespawner>().OnUsed(b);
        // Turning A off, on and off again does not despawn the path while B is still active. B
        // going inactive is expected to return the path, inactive, under the pool's transform.
        a.gameObject.SetActive(false);
        a.gameObject.SetActive(true);
        a.gameObject.SetActive(false);
        Assert.True(path.gameObject.activeSelf);
        b.gameObject.SetActive(false);
        Assert.Equal((false, pool.transform), (path.gameObject.activeSelf, path.parent));
    }

    [Fact]
    public void PrePoolObjectTakesTheNextCloneName()
    {
        var prefab = Kit.Off("Drone").transform;
        var boss = new GameObject("PoolBoss").AddComponent<PoolBoss>();
        // With two clones preloaded and one more spawned, the PrePoolObject for the pooled Drone
        // prefab is expected to be renamed Drone (Clone 3). Mine has no pool item and keeps its
        // name.
        boss.poolItems.Add(new PoolBossItem { prefabTransform = prefab, instancesToPreload = 2 });
        PoolBoss.SpawnInPool(prefab, Vector3.zero, Quaternion.identity);
        var pooled = Kit.Add<PrePoolObject>(new GameObject("Drone"), ("prefab", prefab));
        var unpooled = Kit.Add<PrePoolObject>(new GameObject("Mine"), ("prefab", Kit.Off("Mine").transform));
        Host.Frame();
        Assert.Equal(("Drone (Clone 3)", "Mine"), (pooled.name, unpooled.name));
    }

    [Fact]
    public void RunTimePoolDemoPoolsItsPrefab()
    {
        var boss = new GameObject("PoolBoss").AddComponent<PoolBoss>();
        // The demo's prefab is expected to be filed under Rocks, the second category, with five
        // despawned clones ready.
        boss._categories = new List<PoolBossCategory> { new() { CatName = "General" }, new() { CatName = "Rocks" } };
        Kit.Add<RunTimePoolDemo>(Kit.Off("Demo"), ("prefab", Kit.Off("Rock").transform));
        Assert.Equal("Rocks", boss.poolItems.Single().categoryName);
        Assert.Equal(5, PoolBoss.PoolItemInfoByName("Rock").DespawnedClones.Count);
    }

    [Fact]
    public void LevelConfigPoolsOnceAndBuildsRuns()
    {
        Scroller.instance = null;
        var path = Kit.Off("PathA").transform;
        var (s1, s2, s3) = (Sector("S1", path, path), Sector("S2", path), Sector("S3"));
        var boss = new GameObject("PoolBoss").AddComponent<PoolBoss>();
        new GameObject("Scroller").AddComponent<Scroller>().runs = new List<SectorRun> { Run(s1, s2), Run(s2) };
        var config = ScriptableObject.CreateInstance<StageConfig>();
        config.Pool();
        // The runs are (S1,S2) and (S2). Each sector is pooled once under sectors, and PathA once
        // under paths even though S1 holds it twice, in order of first appearance. S3 is in no run
        // and is not pooled.
        Assert.Equal(new[] { "S1 sectors", "PathA paths", "S2 sectors" }, boss.poolItems.Select(i => i.prefabTransform.name + " " + i.categoryName));
        var runConfig = ScriptableObject.CreateInstance<RunConfig>();
        runConfig.sectors = new List<SectorConfig> { ScriptableObject.CreateInstance<SectorConfig>() };
        runConfig.sectors[0].prefab = s3.GetComponent<Sector>();
        config.runs = new List<RunConfig> { runConfig };
        var run = Run(s1, s2);
        // CreateRun for index 0 is expected to add the config's sector S3, turning the run (S1,S2)
        // into S1, S3, S2.
        config.Create(0, run);
        Assert.Equal(new[] { s1, s3, s2 }, run.sectorPrefabs);
    }
}
