using UnityEngine;

public class CinematicsAnalytics : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Records one screen view each time this component starts.
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Cinematics (Laser Sword)"); 
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
