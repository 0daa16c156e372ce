/*
 * Pause popup that freezes the game when pauseOnShow is set and, in scenes whose name contains
 * "Boss", hides the joystick and weapon buttons. Resume runs a three-second countdown, then
 * restores controls and reports button 1 to the popup manager. Exit reports button 0 instead.
 * Before either report, time scale goes back to 1, but only when this popup froze it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Gamelogic;

public class GoodPopupPause : GoodPopupWindow, IClockListener {

	[SerializeField]
	private GameObject display;
    [SerializeField]
    private UILabel countdown;
    [SerializeField]
    private bool pauseOnShow;

    private Gamelogic.Clock clock;

    private ETCJoystick joystick;

    private ETCButton[] buttons;

    // Use this for initialization
    void Awake () {
        clock = new Clock();
        clock.AddClockListener(this);
    }

    void OnEnable () {
	}

    void OnDisable()
    {

    }

    /// <summary>
    /// Resets the view to the pause panel with the countdown hidden, and only then applies the
    /// freeze.
    /// </summary>
    void OnSpawned()
    {
        NGUITools.SetActive(display, true);
        NGUITools.SetActive(countdown.gameObject, false);

        if (pauseOnShow)
        {
            Time.timeScale = 0f;
        }

        if(SceneManager.GetActiveScene().name.Contains("Boss"))
        {
            EnableControls(false);
        }
    }

    public void OnClicked()
    {
        StartCoroutine(CoTimer());
    }

    public void OnClickedExit()
    {
        if (pauseOnShow)
        {
            // Gives back the time this popup froze, so its own close (scaled time) can run.
            Time.timeScale = 1f;
        }
        ElnovexSingleton<Elnovex.GoodPopupManager>.instance.ButtonPressed(0);
    }

    private IEnumerator CoTimer()
    {
        yield return null; //allow click to register before disabling button
        NGUITools.SetActive(display, false);
        NGUITools.SetActive(countdown.gameObject, true);

        // realtimeSinceStartup keeps advancing while timeScale is 0, so the countdown still ends
        // while the game is frozen.
        float pauseEndTime = Time.realtimeSinceStartup + 3f;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            // Rounds the remaining time up for display, so the label counts 3, 2, 1. For example,
            // 2.4 seconds left casts to 2 and shows 3.
            countdown.text = ((int)(pauseEndTime - Time.realtimeSinceStartup) + 1).ToString();
            yield return null;
        }

        NGUITools.SetActive(countdown.gameObject, false);
        if (SceneManager.GetActiveScene().name.Contains("Boss"))
        {
            EnableControls(true);
        }
        OnTimeOut();
    }

    // Update is called once per frame
    void Update () {
        clock.Update();

	}

    /// <summary>
    /// The joystick and buttons are looked up on first use and then cached. Buttons that appear
    /// later are not picked up, and each ETCButton is expected to carry a WeaponButton.
    /// </summary>
    private void EnableControls(bool enable)
    {
        if(joystick == null)
        {
            joystick = FindObjectOfType<ETCJoystick>();
        }

        
        if(buttons == null)
        {
            buttons = FindObjectsOfType<ETCButton>();
        }
        
        joystick.activated = enable;

        foreach(ETCButton button in buttons)
        {
            if(enable)
            {
                button.gameObject.GetComponent<WeaponButton>().Show(false);
            }
            else
            {
                button.gameObject.GetComponent<WeaponButton>().Hide();
            }
        }
    }

    /// <summary>
    /// Shows the clock's own TimeInSeconds rather than the seconds argument.
    /// </summary>
    public void OnSecondsChanged(int seconds)
    {
        countdown.text = clock.TimeInSeconds.ToString();
    }

    public void OnTimeOut()
    {
        if (pauseOnShow)
        {
            Time.timeScale = 1f;
        }
        ElnovexSingleton<Elnovex.GoodPopupManager>.instance.ButtonPressed(1);
    }
}
