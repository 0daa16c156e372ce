/*
 * Connects the stage state machine to popups and music. NodeCanvas tasks call its Show methods by
 * SendMessage or through a blackboard reference. The popup button callbacks spend gems, save,
 * start the mystery box or unload scenes, and answer the owner FSM with Continue, NotContinue or
 * Restart. Delayed coroutines later reset the music through NormalizeBgm, which chooses cues by
 * scene name.
 */
using UnityEngine;
using NodeCanvas.StateMachines;
using Elnovex;
using DarkTonic.CoreGameKit;
using System.Collections;
using EasyEditor;
using DarkTonic.MasterAudio;
using System;
using UnityEngine.SceneManagement;

public class StagePopupAdapter : MonoBehaviour
{
    public FSMOwner owner;
    /// <summary>
    /// Boss health at 50% and 30% of the spawner's Health, set in Start; both stay 0 in Shooting
    /// scenes or when there is no boss spawner.
    /// </summary>
    private float bossHealth50, bossHealth30;
    public int lastButtonPressed = 0;

    void Start()
    {
        if (SceneManager.GetActiveScene().name.Contains("Shooting"))
        {
            return;
        }

        CharacterSpawnerAdapter boss = CharacterSpawnerAdapter.GetCharacterWithTag("BossSpawner");
        if (boss == null)
        {
            return;
        }
        // Example: a Health of 200 gives thresholds of 100 and 60.
        bossHealth50 = CharacterSpawnerAdapter.GetCharacterWithTag("BossSpawner").Health * 0.5f;
        bossHealth30 = CharacterSpawnerAdapter.GetCharacterWithTag("BossSpawner").Health * 0.3f;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            BackendController.Instance.StartCoroutine("InitiateMysteryBox");
        }
    }

    /// <summary>
    /// Records the level in analytics with no coins, opens the continue popup bound to
    /// OnDeathButtonCallback, and plays the failure cue that matches the scene.
    /// </summary>
    public void ShowDeathPopup()
    {
        AnalyticsData.LevelComplete(levelId: MadLevelManager.MadLevel.currentLevelName, coinsCollected: 0);
        PopupCore.instance.ShowContinuePopup(OnDeathButtonCallback);
        if (SceneManager.GetActiveScene().name.Contains("Shooting"))
        {
            MasterAudio.FireCustomEvent("MissionFailed", transform.position, true);
        }
        else if(SceneManager.GetActiveScene().name.Contains("Boss"))
        {
            MasterAudio.FireCustomEvent("MissionFailedMech", transform.position, true);
        }
        // Started by name so that the callbacks can cancel it with StopCoroutine(string) before
        // its delayed music change fires.
        StartCoroutine("OnMissionFailedEnd");
    }

    public void ShowResultsPopup()
    {
        AnalyticsData.LevelComplete(levelId: MadLevelManager.MadLevel.currentLevelName, coinsCollected: 0);
        PopupCore.instance.ShowResultsPopup(OnGameFinishedCallback);
        MasterAudio.FireCustomEvent("MissionSuccess", transform.position, true);
        StartCoroutine("OnMissionSuccessEnd");
    }

    public void ShowInstructionPopup(string instruction, float duration)
    {
        PopupCore.instance.ShowInstructionNotification(instruction, duration);
    }

    public void ShowContinuePopup()
    {
        ElnovexSingleton<GoodPopupManager>.instance.ShowGenericPopup("GemContinue-Popup", OnContinueCallback);
    }

    void OnContinueCallback(int idx)
    {
        Debug.Log("OnContinueCallback");
        MasterAudio.PlaySoundAndForget("ButtonClick");
        // A GameObject named FighterDamageEffect must be active, since GameObject.Find returns
        // null otherwise and the chained call would throw.
        if (GameObject.Find("FighterDamageEffect").GetComponent<SpriteRenderer>() != null)
        {
            GameObject.Find("FighterDamageEffect").GetComponent<SpriteRenderer>().enabled = false;
        }
        // Index 0 declines the continue and index 1 buys it; any other index only plays the click
        // and hides the effect.
        if (idx == 0)
        {
            owner.SendEvent("NotContinue");
        }

        if (idx == 1)
        {
            // Cancels the pending failed-state music so the normal track set here is not replaced
            // eight seconds after the death.
            StopCoroutine("OnMissionFailedEnd");
            NormalizeBgm(failed: false);
            var wv = WorldVariableTracker.GetWorldVariable("Continues");

            // The price matches GemsEnough: with 2 continues used, 3 gems are spent and the
            // counter becomes 3.
            PlayerData.Gems -= System.Math.Max(1, wv.CurrentIntValue + 1);
            wv.CurrentIntValue++;
            InGameWorldVariable wvGems = WorldVariableTracker.GetWorldVariable("Gems");
            wvGems.CurrentIntValue = PlayerData.Gems;
            PlayerData.SaveGems();
            owner.SendEvent("Continue");
        }
    }

    /// <summary>
    /// Ignores the button index: marks the level done and saves, then either hands off to the
    /// mystery box or unloads through UnloadAll(2).
    /// </summary>
    void OnGameFinishedCallback(int idx)
    {
        SetLevelCompleted();
        PlayerData.Save();
        int isMysteryBox = WorldVariableTracker.GetWorldVariable("MysteryBox").CurrentIntValue;
        // The mystery box runs only when the MysteryBox world variable is exactly 1 and a
        // BackendController instance exists.
        if (isMysteryBox == 1)
        {
            if (BackendController.Instance != null)
            {
                BackendController.Instance.StartCoroutine("InitiateMysteryBox");
                lastButtonPressed = 1;
            }
            else
            {
                SceneLoader.Instance.UnloadAll(2);
            }
        }
        else
        {
            SceneLoader.Instance.UnloadAll(2);
        }
    }

    [Inspector]
    public void SetLevelCompleted()
    {
        Debug.Log("Current Name:  " + MadLevelManager.MadLevel.currentLevelName);
        MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, done: true);
        MadLevelManager.MadLevelProfile.Save();
    }

    /// <summary>
    /// Button 0 retries the mission and button 1 leaves it; both first hide the damage effect, stop
    /// the MissionBus bus and save the player's data.
    /// </summary>
    void OnDeathButtonCallback(int idx)
    { 
        if (GameObject.Find("FighterDamageEffect").GetComponent<SpriteRenderer>() != null)
        {
            GameObject.Find("FighterDamageEffect").GetComponent<SpriteRenderer>().enabled = false;
        }
        MasterAudio.StopBus("MissionBus");
        MasterAudio.PlaySoundAndForget("ButtonClick");
        int isMysteryBox = WorldVariableTracker.GetWorldVariable("MysteryBox").CurrentIntValue;
        PlayerData.Save();
        if (idx == 0)
        {
            StopCoroutine("OnMissionFailedEnd");
            NormalizeBgm(failed: false);
            // When the mystery box starts, no Restart event is sent from here.
            if (isMysteryBox == 1)
            {
                if (BackendController.Instance != null)
                {
                    BackendController.Instance.StartCoroutine("InitiateMysteryBox");
                    Debug.Log("InitiatedMysteryBox");
                }
                else
                {
                    owner.SendEvent("Restart");
                }
                lastButtonPressed = idx;
            }
            else
            {
                owner.SendEvent("Restart");
            }
        }

        if (idx == 1)
        {
            StopCoroutine("OnMissionFailedEnd");
            MasterAudio.FireCustomEvent("ExitGame", transform.position, true);
            if (isMysteryBox == 1)
            {
                if (BackendController.Instance != null)
                {
                    BackendController.Instance.StartCoroutine("InitiateMysteryBox");
                    lastButtonPressed = idx;
                }
                else
                {
                    SceneLoader.Instance.UnloadAll(0);
                }
            }
            else
            {
                SceneLoader.Instance.UnloadAll(0);
            }
        }
    }

    /// <summary>
    /// Eight seconds after the death popup, applies the failed-state music unless a callback has
    /// already stopped this coroutine.
    /// </summary>
    IEnumerator OnMissionFailedEnd()
    {
        yield return new WaitForSeconds(8f);
        NormalizeBgm(failed: true);
        yield return null;
    }

    IEnumerator OnMissionSuccessEnd()
    {
        yield return new WaitForSeconds(10.615f);
        NormalizeBgm();
        yield return null;
    }

    /// <summary>
    /// Does nothing without a MasterAudio instance or in scenes whose name contains neither
    /// Shooting nor Boss; in Shooting scenes the failed flag is ignored.
    /// </summary>
    void NormalizeBgm(bool failed = false)
    {
        if (MasterAudio.Instance == null)
        {
            return;
        }

        if (SceneManager.GetActiveScene().name.Contains("Shooting"))
        {
            int pilots = WorldVariableTracker.GetWorldVariable("Pilots").CurrentIntValue;
            // Two or fewer pilots fires GameStart; more than two fires the other intro cue.
            if (pilots <= 2)
            {
                MasterAudio.FireCustomEvent("GameStart", transform.position, true);
                
            }
            else
            {
                MasterAudio.FireCustomEvent("LittleJohnJoins", transform.position, true);
            }
        }
        else if(SceneManager.GetActiveScene().name.Contains("Boss"))
        {
            int bossHealth = WorldVariableTracker.GetWorldVariable("BossHealth").CurrentIntValue;
            if (!failed)
            {
                // With thresholds of 100 and 60, a health of 80 picks Boss at 50, 60 or less picks
                // Boss at 25, and above 100 picks BossFightStarts; if the thresholds stayed 0, any
                // positive health gives BossFightStarts.
                if(bossHealth <= bossHealth50 && bossHealth > bossHealth30)
                {
                    MasterAudio.FireCustomEvent("Boss at 50", transform.position, true);
                }
                else if(bossHealth <= bossHealth30)
                {
                    MasterAudio.FireCustomEvent("Boss at 25", transform.position, true);
                }
                else
                {
                    MasterAudio.FireCustomEvent("BossFightStarts", transform.position, true);
                }
                MasterAudio.StopPlaylist("LastLifePlaylistController");
                MasterAudio.FireCustomEvent("StartInstrumentsPlaylists", transform.position, true);
            }
            else
            {
                MasterAudio.FireCustomEvent("LastLifeMech", transform.position, true);
            }
        }
    }
}
