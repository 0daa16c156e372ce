/*
 * On start, spawns the backend controller prefab. On Android only, it also sets up AppsFlyer,
 * registers the callback object and method names for in-app billing checks and conversion data,
 * and reports the app launch. StartGame loads the map scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TempTitleScreenCode : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        CreateStaticClass.InstanstiatePrefab("BackendController");

        if (Application.platform == RuntimePlatform.Android)
        {
            AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
            AppsFlyer.setAppID("YOUR_APP_ID");
            AppsFlyer.setIsDebug(true);

            AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");

            AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
            AppsFlyer.trackAppLaunch();
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void StartGame()
    {
        SceneManager.LoadScene("MapScene");
    }
}
