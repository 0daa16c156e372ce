/*
 * Returns a path to the "Paths" pool once every user that took it has finished: OnUsed counts a
 * user and listens for its finish event, and each finish lowers the count.
 */
using UnityEngine;
using PathologicalGames;
using System;

public class PathDespawner : MonoBehaviour {
    [SerializeField]
    private int users;

    public PathDespawner()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void OnUsed(PathUser user)
    {
        // Removing before adding keeps one handler per user.
        user.OnFinishedUsingPath -= OnUserFinished;
        user.OnFinishedUsingPath += OnUserFinished;
        users++;
    }

    public void OnUserFinished()
    {
        users = Math.Max(0, users - 1);
        if(users == 0 )
        {
            PoolManager.Pools["Paths"].Despawn(transform);
        }
    }
}
