/*
 * Each frame, copies the loading screen's progress into the fill value of the sprite on the same
 * object.
 */
using UnityEngine;

using MadLevelManager;

public class MadLevelLoadingBar : MonoBehaviour {
	
	private MadLevelLoadingScreen loadingScreen;
	private MadSprite bar;
	
	void Start() {
		loadingScreen = FindObjectOfType(typeof(MadLevelLoadingScreen)) as MadLevelLoadingScreen;
		bar = GetComponent<MadSprite>();
	}
	
	void Update() {
		bar.fillValue = loadingScreen.progress;
	}
}
