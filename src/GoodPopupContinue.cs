/*
 * Shows the player's gems and the price of the next continue, then counts down from waitTime and
 * closes itself on timeout. The clock is built in Awake and advanced in Update. It is reset and
 * unpaused on every spawn.
 */
using UnityEngine;
using Gamelogic;
using DarkTonic.CoreGameKit;

public class GoodPopupContinue : GoodPopupWindow, IClockListener {
	[SerializeField] private float waitTime;
	private Clock clock;
	[SerializeField] private UILabel gemsLabel;
	[SerializeField] private UILabel clockLabel;
	[SerializeField] private UILabel continuePriceLabel;
	
	void Awake() {
		clock = new Clock();
		clock.AddClockListener(this); //Use this to get called when time is up
	}
	
	void Start () {
		
	}
	
	void Update () {
		clock.Update();
	}
	
	void OnSpawned() {
		gemsLabel.text = PlayerData.Gems.ToString("000");
		
		if (LevelSettings.Instance != null) {
			InGameWorldVariable worldVar = WorldVariableTracker.GetWorldVariable("Continues");
			
			// The price is continues used plus one, and at least 1: with 2 used, the label shows
			// 03.
			continuePriceLabel.text = Mathf.Max(1, worldVar.CurrentIntValue + 1).ToString("00");
		}
		
		clock.Reset(waitTime);
		clock.Unpause();
	}
	
	public void OnTappedTimer() {
		Debug.Log("OnTappedTimer");
		
		// Each tap removes half a second, clamped at zero, so 0.3 seconds left becomes 0.
		clock.Reset(Mathf.Max(clock.TimeInSeconds - 0.5f, 0));
		
		clock.Unpause();
	}
	
	public void OnSecondsChanged(int seconds) {
		clockLabel.text = clock.TimeInSeconds.ToString();
		
		print(" clock.TimeInSeconds : " + clock.TimeInSeconds);
	}
	
	public void OnTimeOut() {
		Debug.Log("OnTimeOut");
		ExitSelf();
	}
}
