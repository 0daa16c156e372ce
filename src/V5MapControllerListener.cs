using UnityEngine;
using Gamelogic;
using DarkTonic.MasterAudio;

/// <summary>
/// The boss list that V5MapController.ChangeSprite searches by bossName. Each bossName is also used
/// as the sprite name.
/// </summary>
public class V5MapControllerListener : MonoBehaviour
{
	public Boss[]   boss;
	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	}
}
