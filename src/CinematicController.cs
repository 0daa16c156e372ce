/*
 * Lets the player skip one of three cinematics after a three-second delay. Start runs a coroutine
 * that then shows the skip label and enables the touch trigger. Each skip method performs its own
 * exit, and the shared isTriggered flag lets only the first call act.
 */
using UnityEngine;
using System.Collections;
using NodeCanvas.Framework;
using DarkTonic.MasterAudio;
using UnityEngine.SceneManagement;

public class CinematicController : MonoBehaviour {

    /// <summary>
    /// The tap to skip label.
    /// </summary>
    [SerializeField]
    UILabel tapToSkipLabel;

    /// <summary>
    /// The easy touch trigger.
    /// </summary>
    [SerializeField]
    EasyTouchTrigger easyTouchTrigger;

    /// <summary>
    /// Set by whichever skip runs first and never cleared, so any later skip call returns at once.
    /// </summary>
    bool isTriggered;

    [SerializeField]
    bool isOnce = true;

    // Use this for initialization
    void Start () {
        // Started by name, so the string must match the coroutine method's name exactly.
        StartCoroutine("IeEnableSKip");
    }

    public void SkipVoltInCinematic()
    {
        if(isTriggered){
            return;
        }
        SceneLoader.Instance.LoadNextGroup();
        // The cinematic playlist is stopped before the menu playlist starts, so the two don't
        // overlap.
        MasterAudio.StopPlaylist("VoltInPlaylistController");
        MasterAudio.StartPlaylist("MenuPlaylistController","MenuPlaylist");
        isTriggered = true;
    }

    public void SkipIntroCinematic()
    {
        if(isTriggered){
            return;
        }
        SceneManager.LoadScene("TitleScene");
        isTriggered = true;
    }

    public void SkipLaserSwordCinematic()
    {
        if(isTriggered){
            return;
        }
        GraphOwner.SendGlobalEvent("SkipCinematic");
        isTriggered = true;
    }            

    void EnableSkip()
    {
        tapToSkipLabel.enabled = true;
        easyTouchTrigger.enabled = true;
    }

    IEnumerator IeEnableSKip()
    {
        yield return new WaitForSeconds(3f);
        EnableSkip();
        yield return null;
    }
}
