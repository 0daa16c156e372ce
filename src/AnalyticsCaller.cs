using UnityEngine;

public class AnalyticsCaller : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Tracking starts and advertising ID collection is enabled before the Title view is sent.
		SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();  
		SA_Singleton<AndroidGoogleAnalytics>.instance.EnableAdvertisingIdCollection(true);      
		SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("Title"); 
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
