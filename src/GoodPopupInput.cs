/*
 * A popup window that exposes its typed input text and a settable status label.
 */
using UnityEngine;
using Elnovex;

public class GoodPopupInput : GoodPopupWindow {
	[SerializeField] public UIInput input;
	[SerializeField] public UILabel status;
	
	public string Value { get { return input.value; } }
	public string Status { set { status.text = value; } }
}
