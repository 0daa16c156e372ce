/*
 * Turns off player input: the required joystick is deactivated and each listed button's
 * WeaponButton component disables its control, so every button needs one; EnableControls reverses
 * both.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class DisableControls : ActionTask<Transform>
    {
        [RequiredField]
        public ETCJoystick joystick;

        public ETCButton[] buttons;
        protected override void OnExecute()
        {
            joystick.activated = false;

            foreach (ETCButton but in buttons)
            {
                but.gameObject.GetComponent<WeaponButton>().DisableControl();
            }
            EndAction();
        }
    }
}
