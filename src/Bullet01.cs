/*
 * Scrolls the enclosing NGUI list so this item comes into view when clicked. A UICenterOnChild
 * among the parents takes priority. Otherwise a clipped panel is sprung toward the item, keeping
 * its current position on any axis its scroll view cannot move along.
 */
using UnityEngine;

public class Bullet01 : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void OnClickBullet()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild> (gameObject);
		UIPanel panel = NGUITools.FindInParents<UIPanel> (gameObject);
		if (center != null)
		{
			if (center.enabled) center.CenterOn(transform);
		}
		else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView sv = panel.GetComponent<UIScrollView>();
			Vector3 offset = -panel.cachedTransform.InverseTransformPoint(transform.position);
			if (!sv.canMoveHorizontally) offset.x = panel.cachedTransform.localPosition.x;
			if (!sv.canMoveVertically) offset.y = panel.cachedTransform.localPosition.y;
			SpringPanel.Begin(panel.cachedGameObject, offset, 6f);
		}
	}
}
