/*
 * Saves PlayerData through its static Save call and ends as soon as that call returns.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
    [Category("V5")]
    public class SaveData : ActionTask<Transform>
    {

        protected override void OnExecute()
        {
            PlayerData.Save();
            EndAction();
        }
    }
}
