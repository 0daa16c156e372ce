/*
 * Hands out sector prefabs in list order through Pop, with index marking the next one; linear mode
 * finishes after the last sector, and infinite mode wraps to the start.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using EasyEditor;

public class SectorRun : MonoBehaviour 
{
    public Mode mode = Mode.linear;
    public List<Transform> sectorPrefabs;

    [SerializeField]
    private int index;

    public bool IsFinished
    {
        get
        {
            // An empty list counts as finished in both modes.
            if (sectorPrefabs.Count == 0)
            {
                return true;
            }

            if (mode == Mode.infinite)
            {
                
                return false;
            }
            return index == sectorPrefabs.Count;
        }
    }
    // Use this for initialization
    void Start() 
    {
        
    }


    // Update is called once per frame
    void Update() 
    {
	
    }

    public void Reset()
    {
        index = 0;
    }

    public void AddSector(Transform prefab)
    {
        // Inserts before the last entry: [A,B,C] plus D gives [A,B,D,C]; an empty list inserts at
        // 0.
        sectorPrefabs.Insert(System.Math.Max(0, sectorPrefabs.Count - 1), prefab);
    }

    [Inspector]
    public Transform Pop()
    {
        // In linear mode, callers must check IsFinished first, because indexing at Count throws.
        if (index == sectorPrefabs.Count && mode == Mode.infinite)
        {
            Reset();
        }

        var r = sectorPrefabs[index];
        index++;
        return r;
    }

    public enum Mode
    {
        linear,
        infinite
    }
}
