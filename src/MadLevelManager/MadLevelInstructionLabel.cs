/*
 * Two small behaviours: one shows its text in an immediate-mode GUI box; the other, when clicked,
 * logs a loss and loads "Level Select", and draws a "Lose" label near its screen position.
 */
using UnityEngine;

namespace MadLevelManager
{
	
	public class Instruction : MonoBehaviour {
		
		public string text;

		void OnGUI() {
			GUILayout.Box(text);
		}
	}
	
	
	public class LoseScript : MonoBehaviour {
		
		void OnMouseDown() {
			Debug.Log("Level lost", this);
			
			MadLevel.LoadLevelByName("Level Select");
		}
		
		void OnGUI() {
			Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);
			
			GUI.Label(new Rect(pos.x - 50, pos.y + 100, 100, 50), "Lose");
		}
	}
}
