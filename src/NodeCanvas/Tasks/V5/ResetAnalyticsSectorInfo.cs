/*
 * Clears the sector list kept by AnalyticsData, then finishes at once; no other analytics state is
 * touched here.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class ResetAnalyticsSectorInfo : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            AnalyticsData.ClearSectorList();
            EndAction();
        }
    }
}
