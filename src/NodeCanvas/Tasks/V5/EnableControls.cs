/*
 * Restores player input that DisableControls turned off: the required joystick is reactivated and
 * each listed button's WeaponButton component re-enables its control, so every button needs one.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class EnableControls : ActionTask<Transform>
    {
        [RequiredField]
        public ETCJoystick joystick;

        public ETCButton[] buttons;
        
        protected override void OnExecute()
        {
            joystick.activated = true;
            foreach (ETCButton but in buttons)
            {
                but.gameObject.GetComponent<WeaponButton>().EnableControl();
            }
            EndAction();
        }
    }
}
