/*
 * Loads sceneToLoad when a Gamelogic Clock, reset to the inspector duration and unpaused in Start,
 * times out. Update must tick the clock every frame for OnTimeOut to fire.
 */
using UnityEngine;
using Gamelogic;
using UnityEngine.SceneManagement;

public class CinematicTimer : MonoBehaviour, IClockListener
{
	[SerializeField]
	string sceneToLoad;

	[SerializeField]
	float duration;

	Clock clock;

	void Start()
	{
		clock = new Clock();
		clock.AddClockListener(this);

		clock.Reset(duration);
		clock.Unpause();
	}

	void Update()
	{
		clock.Update();
	}

	public void OnSecondsChanged(int seconds)
	{
	}

	public void OnTimeOut()
	{
		Debug.Log("OnTimeOut");
		SceneManager.LoadScene(sceneToLoad);
	}
}
