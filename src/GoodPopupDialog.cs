/*
 * Shows dialog text on a label, always converted to upper case.
 */
using UnityEngine;
using Elnovex;

public class GoodPopupDialog : MonoBehaviour {
	[SerializeField] private UILabel dialogLabel;
	
	public string Text {set{dialogLabel.text = value.ToUpper();}}
}
