/*
 * Fires the Master Audio custom event named in the inspector, with the world origin as its origin
 * point, and finishes at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;
using UnityEngine;

namespace NodeCanvas.Tasks.V5
{
    [Category("V5")]
    public class FireSoundEvent : ActionTask<Transform>
    {
        [RequiredField]
        public string eventName;

        protected override void OnExecute()
        {
            MasterAudio.FireCustomEvent(eventName, Vector3.zero, true);
            EndAction();
        }
    }
}
