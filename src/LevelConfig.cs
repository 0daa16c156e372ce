/*
 * ScriptableObject for one level. It holds shooting and boss settings, the runs with their sector
 * lists, a background run and the boss prefab, plus EasyEditor inspector buttons. SetupPooling
 * walks Scroller.Instance's runs and registers each distinct sector prefab as a PoolBoss item in
 * the "sectors" category. It also registers each distinct path prefab referenced by a sector's
 * WaveTriggeredSpawnerListener children, in the "paths" category. CreateRun copies the sector
 * prefabs of runs[index] into a given SectorRun.
 */
using System.Collections.Generic;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;
using MadLevelManager;
using EasyEditor;
using DarkTonic.CoreGameKit;

[System.Serializable]
public class LevelConfig : ScriptableObject
{
    [Inspector(group = "Shooting Stage Settings", rendererType = "InlineClassRenderer")]
    public ShootingStageSettings shootingSettings;

    public List<RunConfig> runs;

    public RunConfig background;

    public bool isExported;

    [Inspector(group = "Boss Stage Settings", rendererType = "InlineClassRenderer")]
    public BossStageSettings bossSettings;

    [Inspector(rendererType = "SerializedFieldRenderer")]
	public Transform bossPrefab;

    [Inspector(group = "Export Options")]
    public void ExportShooting()
    {
        Debug.Log("export");
    }

    /// <summary>
    /// Setups the pooling.
    /// </summary>
    protected void SetupPooling()
    {
        List<Transform> assignedPrefabs = new List<Transform>();
        List<Transform> assignedMainPrefabs = new List<Transform>();

        foreach (SectorRun run in Scroller.Instance.runs)
        {
            foreach (Transform prefab in run.sectorPrefabs)
            {
                // This check deduplicates across all runs. Because it comes before the path scan,
                // a repeated sector's paths are skipped too.
                if (assignedMainPrefabs.Contains(prefab))
                {
                    continue;
                }

                List<PoolBossItem> poolItems = PoolBoss.Instance.poolItems;
                PoolBossItem sectorItem = new PoolBossItem();

                // Preloads one instance, allows more to be instantiated on demand, and sets the
                // item hard limit to 5.
                sectorItem.instancesToPreload = 1;
                sectorItem.isExpanded = true;
                sectorItem.allowInstantiateMore = true;
                sectorItem.logMessages = false;
                sectorItem.prefabTransform = prefab;
                sectorItem.itemHardLimit = 5;
                sectorItem.categoryName = "sectors";

                poolItems.Add(sectorItem);
                assignedMainPrefabs.Add(prefab);

                // Setup paths
                WaveTriggeredSpawnerListener[] spawnerListeners = prefab.GetComponentsInChildren<WaveTriggeredSpawnerListener>();
                foreach (WaveTriggeredSpawnerListener spawnerListener in spawnerListeners)
                {
                    // Paths have their own list that spans every sector, so a path shared by
                    // several listeners or sectors is pooled once.
                    if (assignedPrefabs.Contains(spawnerListener.pathPrefab))
                    {
                        continue;
                    }

                    PoolBossItem pathItem = new PoolBossItem();

                    pathItem.instancesToPreload = 1;
                    pathItem.isExpanded = true;
                    pathItem.allowInstantiateMore = true;
                    pathItem.logMessages = false;
                    pathItem.prefabTransform = spawnerListener.pathPrefab;
                    pathItem.itemHardLimit = 5;
                    pathItem.categoryName = "paths";

                    poolItems.Add(pathItem);
                    assignedPrefabs.Add(spawnerListener.pathPrefab);
                }
            }
        }
    }

    [Inspector]
    public void ExportBoss()
    {
        Debug.Log("export");
    }

    [Inspector]
    public void Export()
    {
        // Shooting is exported first, then boss.
        ExportShooting();
        ExportBoss();
    }

    /// <summary>
    /// Creates the run.
    /// </summary>
    /// <param name="index">Index.</param>
    /// <param name="run">Run.</param>
    protected void CreateRun(int index, SectorRun run)
    {
        // index must be a valid position in runs. Sectors are added to the run in list order.
        List<SectorConfig> sectors = runs[index].sectors;

        Debug.Log("sectors: " + sectors.Count);

        foreach (SectorConfig config in sectors)
        {
            run.AddSector(config.prefab.transform);
        }
    }
}
