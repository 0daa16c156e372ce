/*
 * Serializable shooting-stage values for a level, edited inline in LevelConfig's inspector.
 */
using UnityEngine;

[System.Serializable]
public class ShootingStageSettings {

    public int enemyBonusHealth;

    public int maxCoins;

    public int lastRunScore;
}
