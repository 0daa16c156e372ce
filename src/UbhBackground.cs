/*
 * Scrolls the background texture vertically at _Speed, with the offset wrapping within 0 to 1.
 * When the UbhManager has scale-to-fit set, the object is also sized to the camera view.
 */
using UnityEngine;

public class UbhBackground : UbhMonoBehaviour {

	const string TEX_OFFSET_PROPERTY = "_MainTex";

	[SerializeField]
	float _Speed = 0.1f;

	Vector2 _Offset = Vector2.zero;

	void Start() {
		UbhManager ubhManager = FindObjectOfType<UbhManager>();
		if (ubhManager != null && ubhManager._ScaleToFit) {
			Vector2 scale = Camera.main.ViewportToWorldPoint(
				new Vector2(1.0f, 1.0f));
			Vector2 bgScale = scale * 2.0f;
			transform.localScale = bgScale;
		}
	}

	void Update () {
		// With _Speed at 0.1, the texture scrolls through once every 10 seconds.
		float extraOffset = Mathf.Repeat(Time.time * _Speed, 1.0f);
		_Offset.x = 0.0f;
		_Offset.y = extraOffset;
		renderer.sharedMaterial.SetTextureOffset(TEX_OFFSET_PROPERTY, _Offset);
	}
}
