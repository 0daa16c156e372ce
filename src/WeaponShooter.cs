/*
 * Starts and stops the bullet pattern of a UbhShotCtrl and records whether it is running. When
 * startOnSpawned is set, spawn and despawn start and stop the pattern, and a time-out also stops
 * it.
 */
using UnityEngine;
using DG.Tweening;

public class WeaponShooter : MonoBehaviour
{
    public UbhShotCtrl ubhCtrl;
    public bool isShooting;
    public bool startOnSpawned;


	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

    void OnSpawned()
    {
        if (startOnSpawned)
        {
            StartShooting();  
        }
    }

    void OnDespawned()
    {
        if (startOnSpawned)
        {
            EndShooting();
        }
    }

    public void StartShooting()
    {
        ubhCtrl.StartShotRoutine();
        // isShooting only reflects the last start or stop made through this class.
        isShooting = true;
    }

    public void EndShooting()
    {
        ubhCtrl.StopShotRoutine();
        isShooting = false;
    }

    public void OnSecondsChanged(int seconds)
    {
    }

    public void OnTimeOut()
    {
        EndShooting();
    }
}
