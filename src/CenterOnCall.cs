/*
 * Brings this item into view on click. An enabled UICenterOnChild among the parents centers on it.
 * Otherwise a clipping parent panel is sprung, at strength 6, toward the item.
 */
using UnityEngine;

public class CenterOnCall : MonoBehaviour {

    [SerializeField] private UIScrollView scrollview;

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
			// Negating the item's position in panel space gives the panel offset that puts the
			// item at the panel's origin.
			Vector3 offset = -panel.cachedTransform.InverseTransformPoint(transform.position);
			if (!sv.canMoveHorizontally) offset.x = panel.cachedTransform.localPosition.x;
			if (!sv.canMoveVertically) offset.y = panel.cachedTransform.localPosition.y;
			SpringPanel.Begin(panel.cachedGameObject, offset, 6f);
		}
	}

	public void ShowItemArrows()
	{
	}
}
