/*
 * A popup window type that adds no members to GoodPopupWindow.
 */
using UnityEngine;
using Elnovex;

public class GoodPopupConfirmation : GoodPopupWindow {	
}
