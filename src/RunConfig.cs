using System;
using System.Collections.Generic;
using UnityEngine;
using EasyEditor;

/// <summary>
/// One run: its scroll mode and its sectors, which CreateRun adds in list order.
/// </summary>
[System.Serializable]
public class RunConfig : ScriptableObject
{
    /// <summary>
    /// The mode.
    /// </summary>
    public SectorRun.Mode mode;

    /// <summary>
    /// The sectors.
    /// </summary>
    public List<SectorConfig> sectors;
}
