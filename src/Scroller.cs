/*
 * Scrolls a vertical chain of pooled sectors downward. Push takes the next sector prefab from the
 * current run, spawns it above the last active sector and tweens it toward y -50 at a fixed speed.
 * A sector with exit conditions holds the scroll until they pass, after which the next sector is
 * pushed. Pause, SectorPause and Resume freeze or restart every active tween, and the Runs world
 * variable mirrors the current run index.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DarkTonic.CoreGameKit;
using EasyEditor;

public class Scroller : MonoBehaviour {
    public static Scroller instance;

    [SerializeField]
    private float speed;
    [SerializeField]
    public List<SectorRun> runs;
    [SerializeField]
    private int currentRun;
    [SerializeField]
    private bool autoStart;

    [SerializeField]
    private bool isPaused;
    [SerializeField]
    private bool isMain = true;

    [SerializeField]
    private bool isSectorPaused;
    public List<Sector> activeSectors = new List<Sector>();

    public static Scroller Instance
    {
        get
        {
            if( instance == null )
            {
                var scrollers = FindObjectsOfType<Scroller>();
                foreach( var scroller in scrollers)
                {
                    if( scroller.isMain )
                        instance = scroller;
                }
            }

            return instance;
        }
    }

    public int CurrentRun
    {
        get
        {
            return currentRun;
        }
    }

    private void Awake()
    {
    }

    void Start()
    {
        if( autoStart )
        {
            // The first sector is placed at the origin, and the next two stack above it.
            Push( true );
            Push( false );
            Push( false );
        }
    }

    void Update()
    {
    }

    void OnSectorVisible( bool isStop )
    {
        // A sector with exit conditions stops the scroll. Otherwise a hold from a sector ends,
        // unless the whole scroller is paused, and one more sector is pushed.
        if( isStop )
        {
            SectorPause();
        }
        else
        {
            if (isSectorPaused && !isPaused)
            {
                Resume();
            }
            Push(false);
        }
    }

    void OnSectorInvisible( Sector s )
    {
        activeSectors.Remove( s );
    }

    public void NextRun()
    {
        // On the last run the index stays put and the Runs variable is not updated.
        if( currentRun == runs.Count - 1)
        {
            return;
        }

        currentRun++;

        var currentRunWV = WorldVariableTracker.GetWorldVariable( "Runs" );
        currentRunWV.CurrentIntValue = currentRun;
    }

    [Inspector]
    public void ResetRun()
    {
        Clear();
        runs[currentRun].Reset();
        // After Clear no sectors are active, so the first is placed at the scroller's position and
        // the second above it.
        Push( false );
        Push( false );

        var currentRunWV = WorldVariableTracker.GetWorldVariable( "Runs" );
        currentRunWV.CurrentIntValue = currentRun;
    }

    [Inspector]
    public void ResetRun(int index)
    {
        Clear();

        foreach( var run in runs )
        {
            run.Reset();
        }

        currentRun = index;
        Push( false );
        Push( false );

        var currentRunWV = WorldVariableTracker.GetWorldVariable( "Runs" );
        currentRunWV.CurrentIntValue = currentRun;
    }


    [Inspector]
    public void Clear()
    {
        foreach( var sector in activeSectors )
        {
            sector.Despawn();
        }
        isSectorPaused = false;
        activeSectors.Clear();
    }

    [Inspector]
    public void Pause()
    {
        foreach (var sector in activeSectors )
        {
            sector.transform.DOPause();
        }
        isPaused = true;
    }

    public void SectorPause()
    {
        foreach (var sector in activeSectors)
        {
            sector.transform.DOPause();
        }

        isSectorPaused = true;
    }

    [Inspector]
    public void Resume()
    {
        foreach (var sector in activeSectors)
        {
            // DOPlay returns how many tweens it played; zero means the sector was spawned while
            // paused and has no tween yet, so one is created.
            int result = sector.transform.DOPlay();
            if( result == 0 )
            {
                    sector.transform.DOMoveY(-50, speed)
                        .SetSpeedBased()
                        .SetEase(Ease.Linear);
                    sector.transform.DOPlay();
            }
        }
        // Every tween plays again, so both a full pause and a sector hold end.
        isPaused = false;
        isSectorPaused = false;
    }

    [Inspector]
    public void PushCenter()
    {
        runs[currentRun].Pop();
    }

    [Inspector]
    public void Push(bool center = false)
    {
        // A finished run advances to the next one before popping.
        if (runs[currentRun].IsFinished)
        {
            NextRun();
        }

        var t = runs[currentRun].Pop();
        Vector3 position = transform.position;
        if (center)
        {
            position = new Vector3(0, 0);
        }

        // With sectors active, x is reset to 0 and the new sector sits at the last sector's End or
        // the chosen y, whichever is higher; for example, End 12 and scroller y 10 give y 12.
        if( activeSectors.Count !=  0)
        {
            var sector = activeSectors[activeSectors.Count - 1].GetComponent<Sector>();
            position = new Vector3( 0, Mathf.Max( sector.End, position.y ) );
        }

        Transform spawned = PoolBoss.SpawnInPool(t, position, transform.rotation);
        var s = spawned.GetComponent<Sector>();
        activeSectors.Add(s);
        // Removing before adding keeps one handler each when a pooled sector is reused.
        s.OnVisible -= OnSectorVisible;
        s.OnVisible += OnSectorVisible;
        s.OnInvisible -= OnSectorInvisible;
        s.OnInvisible += OnSectorInvisible;

        // While paused, the sector is placed without a tween; Resume creates it later.
        if (!isPaused)
        {
            spawned
                .DOMoveY( -50, speed )
                .SetSpeedBased()
                .SetEase(Ease.Linear);
            spawned.DOPlay();
        }
    }
}
