/*
 * Forwards a text and a duration to the StagePopupAdapter held on the blackboard, which passes
 * them to PopupCore's instruction notification; the stage variable must be bound to a blackboard
 * value.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class ShowInstructionPopup : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<string> instruction;
        public BBParameter<float> duration;

        [BlackboardOnly]
        public BBParameter<StagePopupAdapter> stage;

        protected override void OnExecute()
        {
            stage.value.ShowInstructionPopup(instruction.value, duration.value);
            EndAction();
        }
    }
}
