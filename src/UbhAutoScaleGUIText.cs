/*
 * Resizes a GUIText font each frame against a 600 by 450 base screen, using the height ratio in
 * landscape and the width ratio otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
public class UbhAutoScaleGUIText : MonoBehaviour {

	GUIText _GuiText;
	float _OrgFontSize;

	void Awake() {
		_GuiText = GetComponent<GUIText>();
		_OrgFontSize = _GuiText.fontSize;
	}

	void Update () {
		float widthRate = Screen.width / 600.0f;
		float heightRate = Screen.height / 450.0f;

		// Example: on a 1200 by 900 screen the height ratio of 2 doubles the original size.
		float fontScale = ( Screen.height < Screen.width) ? heightRate : widthRate;

		_GuiText.fontSize = (int)(_OrgFontSize * fontScale);
	}
}
