/*
 * Plays the named Master Audio sound group once, at full volume and pitch 1, after delaySoundTime
 * seconds, and ends without waiting for it.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.MasterAudio;
using UnityEngine;

namespace NodeCanvas.Tasks.V5
{
    [Category("V5")]
    public class PlaySfx : ActionTask<Transform>
    {
        [RequiredField]
        public string soundGroupName;

        public float delaySoundTime;

        protected override void OnExecute()
        {
            MasterAudio.PlaySoundAndForget(soundGroupName, 1f, 1f, delaySoundTime);
            EndAction();
        }
    }
}
