/*
 * NodeCanvas actions that drive a movement component on the agent's GameObject, plus two that read
 * or change path waypoints directly. The movement actions call Unity's SendMessage with a method
 * name and at most one argument, so any MonoBehaviour on that GameObject with a matching method
 * receives the call. Each action ends in the same execution.
 */
namespace NodeCanvas.Tasks.SWS
{
	using UnityEngine;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using SWS;

	[Category("SWS")]
	[Icon("SWS",true)]
	public class StartMovement : ActionTask<Transform>
	{

		protected override void OnExecute(){
			agent.SendMessage("StartMove");
			EndAction();
		}
	}

	[Category("SWS")]
	[Icon("SWS",true)]
	public class StopMovement : ActionTask<Transform>
	{

		protected override void OnExecute(){
			agent.SendMessage("Stop");
			EndAction();
		}
	}

	[Category("SWS")]
	[Icon("SWS",true)]
	public class PauseMovement : ActionTask<Transform>
	{

		protected override void OnExecute(){
			agent.SendMessage("Pause");
			EndAction();
		}

	}

	[Category("SWS")]
	[Icon("SWS",true)]
	public class ResumeMovement : ActionTask<Transform>
	{

		protected override void OnExecute(){
			agent.SendMessage("Resume");
			EndAction();
		}
	}


	[Category("SWS")]
	[Icon("SWS",true)]
	public class ResetMovement : ActionTask<Transform>
	{

		protected override void OnExecute(){
			agent.SendMessage("ResetToStart");
			EndAction();
		}		
	}

	[Category("SWS")]
	[Icon("SWS",true)]
	public class ChangeSpeed : ActionTask<Transform>
	{
		public BBParameter<float> newSpeed;

		protected override void OnExecute(){
			// The new speed is passed as the single SendMessage argument.
			agent.SendMessage("ChangeSpeed",newSpeed.value);
			EndAction();
		}
	}


	[Category("SWS")]
	[Icon("SWS",true)]
	public class SetPath : ActionTask<Transform>
	{
		[RequiredField]
		public BBParameter<PathManager> path;

		protected override void OnExecute(){
			agent.SendMessage("SetPath",path.value);
			EndAction();
		}
	}

	[Category("SWS")]
	[Icon("SWS",true)]
	public class SetWaypointPosition : ActionTask
	{
		[RequiredField]
		public BBParameter<PathManager> path;
		public BBParameter<int> index;
		public BBParameter<Vector3> position;

		protected override void OnExecute(){
			// An index past the end is clamped to the last waypoint, and the clamped value is
			// written back to the parameter. For example, index 7 on a 5-waypoint path becomes 4.
			if (index.value > path.value.waypoints.Length - 1) {
				index.value = path.value.waypoints.Length - 1;
			}
			path.value.waypoints[index.value].position = position.value;
			EndAction();
		}
	
	}

	[Category("SWS")]
	[Icon("SWS",true)]
	public class GetPathWaypointObject : ActionTask
	{
		[RequiredField]
		public BBParameter<PathManager> path;
		public BBParameter<int> index;
		[BlackboardOnly]
		public BBParameter<GameObject> saveAs;

		protected override void OnExecute(){
			if (index.value > path.value.waypoints.Length - 1) {
				index.value = path.value.waypoints.Length - 1;
			}
			// For a BezierPathManager the object is read from bPoints[index].wp. Other paths use
			// waypoints[index]. The index is clamped against waypoints in both cases.
			saveAs.value = path.value is BezierPathManager ? (path.value as BezierPathManager).bPoints[index.value].wp.gameObject : path.value.waypoints[index.value].gameObject ;
			EndAction();
		}
	
	}

}
