/*
 * Edit-time companion to a Sector component on the same object. It tracks a static instance, turns
 * timed and elimination exits on or off, and moves the Sector's end node. The exit flags add or
 * remove TimedExit and EliminationExit components and keep Sector.exitConditions in step with
 * them. Adding or removing enemies calls AdjustEnd, and Export produces a clone stripped of its
 * editor parts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;



[ExecuteInEditMode()]
public class V5Sector : MonoBehaviour {

    /// <summary>
    /// Holds the most recently enabled sector; Export sets it again.
    /// </summary>
    public static V5Sector instance;

    void Start()
    {
    }
    /// <summary>
    /// The enemies under this sector, searched on every call.
    /// </summary>
    public List<V5Enemies> Enemies
    {
        get
        {
            return GetComponentsInChildren<V5Enemies>().ToList();
        }

    }

    /// <summary>
    /// Setting true adds a TimedExit and registers it with the Sector; setting false unregisters it
    /// and destroys it. Setting the value it already has changes nothing. Needs a Sector on the
    /// same object.
    /// </summary>
    public bool IsTimed
    {
        get
        {
            return GetComponent<TimedExit>() != null;
        }
        set
        {
            if (GetComponent<TimedExit>() == null && value == true)
            {
                Sector sector = GetComponent<Sector>();
                gameObject.AddComponent<TimedExit>();
                sector.exitConditions.Add(GetComponent<TimedExit>());
            }
            if (GetComponent<TimedExit>() != null && value == false)
            {
                Sector sector = GetComponent<Sector>();
                sector.exitConditions.Remove(GetComponent<TimedExit>());
                DestroyImmediate(GetComponent<TimedExit>());
            }
        }
    }
    /// <summary>
    /// Follows the same add-and-register, unregister-and-destroy pairing as IsTimed, for
    /// EliminationExit.
    /// </summary>
    public bool IsElimination
    {
        get
        {
            return GetComponent<EliminationExit>() != null;
        }
        set
        {
            if (GetComponent<EliminationExit>() == null && value == true)
            {
                Sector sector = GetComponent<Sector>();
                gameObject.AddComponent<EliminationExit>();
                sector.exitConditions.Add(GetComponent<EliminationExit>());
            }
            if (GetComponent<EliminationExit>() != null && value == false)
            {
                Sector sector = GetComponent<Sector>();
                sector.exitConditions.Remove(GetComponent<EliminationExit>());
                DestroyImmediate(GetComponent<EliminationExit>());
            }
        }
    }

    //IsTimed
    public int Time
    {
        // Casts seconds to int on read. Both accessors need a TimedExit, so use them only while
        // IsTimed is true.
        get
        {
            return (int)GetComponent<TimedExit>().seconds;
        }
        set
        {
            GetComponent<TimedExit>().seconds = value;
        }
    }

    void Update()
    {
    }


    void OnEnable()
    {
        instance = this;

    }

    void OnDisable()
    {
    }


    /// <summary>
    /// Reparenting under the sector is what puts the enemy into Enemies, so it is done before
    /// AdjustEnd.
    /// </summary>
    public void AddEnemies(V5Enemies enemy)
    {
        enemy.transform.parent = transform;
        AdjustEnd();
    }

    public void RemoveEnemy()
    {
        AdjustEnd();
    }

    /// <summary>
    /// Moves the end node to 3 above the enemy with the largest gridIndex.y, keeping its x and z.
    /// For example, if row 4 is highest and that enemy is at world y 10, the node goes to y 13.
    /// OrderBy is stable, so on a tie the later child wins. With no enemies the node stays where it
    /// is.
    /// </summary>
    protected void AdjustEnd()
    {
        List<V5Enemies> list = Enemies;
        if (list.Count == 0)
        {
            return;
        }

        List<V5Enemies> sortedList = list.OrderBy(x => x.gridIndex.y).ToList<V5Enemies>();
        V5Enemies lastEnemy = sortedList[sortedList.Count - 1];
        GameObject endNode = GetComponent<Sector>().endNode.gameObject;
        endNode.transform.position = new Vector3(endNode.transform.position.x, lastEnemy.transform.position.y + 3, endNode.transform.position.z);
    }

    public GameObject Export()
    {
        GameObject tempObj = Instantiate(gameObject);

        // Instantiate enables the clone, which sets instance to the clone, so instance is pointed
        // back at this sector.
        instance = this;
        List<V5Enemies> childs = tempObj.GetComponentsInChildren<V5Enemies>().ToList();
        foreach (var item in childs)
        {
            // The PathHandle is found through the V5Enemies component, so it must be destroyed
            // before the component itself.
            DestroyImmediate(item.GetComponentInChildren<PathHandle>().gameObject);
            DestroyImmediate(item);
        }
        DestroyImmediate(tempObj.GetComponent<V5Sector>());
        DestroyImmediate(tempObj.GetComponent<DOTweenAnimation>());
        // The clone is unparented and is left for the caller to own; the original sector is not
        // modified.
        return tempObj;
    }
}
