/*
 * Shows the instruction whose id is read from the required blackboard string, through the
 * InstructionAdapter singleton, and ends in the same frame.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
    [Category("V5")]
    public class ShowInstruction : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<string> instructionId;

        protected override void OnExecute()
        {
            InstructionAdapter.Instance.ShowInstructionWithId(instructionId.value);
            EndAction();
        }
    }
}
