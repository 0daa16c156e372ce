// Stand-in for UniRate: no store page to open; counts and logs the requests to rate the game.
using UnityEngine;

public class UniRate : MonoBehaviour
{
    private static UniRate _instance;

    public int rateRequests;

    public static UniRate Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("UniRateManager").AddComponent<UniRate>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public void RateIfNetworkAvailable()
    {
        rateRequests++;
        Debug.Log("UniRate: asked to rate the game");
    }
}
