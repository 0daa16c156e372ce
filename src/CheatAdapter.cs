/*
 * Component methods add coins or gems to static player data and save it, or reset the inventory.
 */
using UnityEngine;

public class CheatAdapter : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
	
	}

	public void Add100Coins() {
		PlayerData.Coins = PlayerData.Coins + 100;
		PlayerData.Save();
	}

	public void Add1Gems() {
		PlayerData.Gems = PlayerData.Gems + 1;
		PlayerData.Save();	
	}

	public void ResetInventory() {
		InventoryData.Reset();
	}
}
