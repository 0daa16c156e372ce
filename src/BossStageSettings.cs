/*
 * Serializable boss values, health and id, edited inline in LevelConfig's inspector.
 */
using UnityEngine;
using MadLevelManager;

[System.Serializable]
public class BossStageSettings {

    public int bossHealth;

    public int bossId;
}
