/*
 * One scrolling segment of a level. When it becomes visible it starts its exit conditions and
 * tells listeners, through OnVisible, whether to stop. If it has conditions, it polls them each
 * frame and raises OnVisible(false) once any allows exit. When it becomes invisible it notifies
 * OnInvisible and returns itself to the pool.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using DG.Tweening;
using System.Collections.Generic;
using DarkTonic.CoreGameKit;

public class Sector : MonoBehaviour {
    public delegate void Visible(bool isStop);
    public delegate void Invisible(Sector sector);
    public event Visible OnVisible;
    public event Invisible OnInvisible;

    [SerializeField]
    private Transform beginNode;
    [SerializeField]
    public Transform endNode;

    public List<ExitCondition> exitConditions;

    public float End
    {
        get
        {
            // One unit above the end node, the y where the next sector is placed.
            return endNode.transform.position.y + 1;
        }
    }

    void Awake()
    {
    }

    void Start()
    {
        AnalyticsData.Instance().AddSector(gameObject.name);
    }

    void Update()
    {
    }

    public void OnBegin()
    {
        Debug.Log("sector-begin");
    }

    private void ResetState()
    {
    }

    public void Despawn()
    {
        // Killing tweens and dropping subscribers first keeps a reused pooled instance from moving
        // or reporting to old listeners.
        transform.DOKill();
        OnVisible = null;
        OnInvisible = null;

        PoolBoss.Despawn( transform );
    }

    public void OnCollisionVisible()
    {
        foreach (var exitCondition in exitConditions)
        {
            exitCondition.StartEvaluating();
        }

        if (exitConditions.Count > 0)
            StartCoroutine(ExitCoroutine());

        if (OnVisible != null)
        {
            OnVisible(exitConditions.Count > 0);
        }
    }

    public void OnCollisionInvisible()
    {
        if (OnInvisible != null)
        {
            OnInvisible(this);
        }

        Despawn();
    }

    private System.Collections.IEnumerator ExitCoroutine()
    {
        bool exit = exitConditions.Count > 0 ? false : true;

        while (!exit)
        {
            // A frame is waited before any check, so the stopping OnVisible(true) is always raised
            // before this release, even when a condition already allows exit.
            yield return null;
            foreach ( var e in exitConditions )
            {
                exit = exit || e.CanExit;
            }
        }

        if( OnVisible != null )
        {
            OnVisible( false );
        }

        AnalyticsData.Instance().RemoveSector(gameObject.name);
        yield return null;
    }
}
