/*
 * Tutorial task that shows free text for the given duration through the InstructionAdapter
 * singleton; unlike ShowInstruction, it takes the text itself, not an id.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

namespace NodeCanvas.Tasks.V5
{
    [Category("V5Tutorial")]
    public class TriggerInstruction : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<string> text;

        public BBParameter<float> duration;

        protected override void OnExecute()
        {
            InstructionAdapter.Instance.ShowInstruction(text.value, duration.value);
            EndAction();
        }
    }
}
