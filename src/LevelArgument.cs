/*
 * Pair of scene names that make up a level. The backing fields are excluded from JSON, and the
 * properties are written under the short keys "s" and "b".
 */
using Pathfinding.Serialization.JsonFx;

/// <summary>
/// Scenes that make up a level.
/// </summary>
[System.Serializable]
public class LevelArgument
{
    [JsonIgnore]
    string shootingScene;

    [JsonIgnore]
    string bossScene;

    [JsonName("s")]
    public string ShootingScene
    {
        get
        {
            return shootingScene;
        }
        set
        {
            shootingScene = value;
        }
    }

    [JsonName("b")]
    public string BossScene
    {
        get
        {
            return bossScene;
        }
        set
        {
            bossScene = value;
        }
    }
}
