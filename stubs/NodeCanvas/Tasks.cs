// Stand-in for NodeCanvas's Task, ActionTask and ConditionTask: no graph runs them, so a host runs a task against an agent
// with ExecuteAction (once a frame, or Run over the frame loop) and checks a condition with CheckCondition.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public abstract class Task
    {
        private readonly FieldInfo[] bbFields;
        private bool initialized;

        protected Task()
        {
            // Unset parameters get an empty one, as the graph's serializer gives them.
            bbFields = GetType().GetFields().Where(f => typeof(BBParameter).IsAssignableFrom(f.FieldType)).ToArray();
            foreach (FieldInfo field in bbFields.Where(f => f.GetValue(this) == null))
            {
                field.SetValue(this, Activator.CreateInstance(field.FieldType));
            }
        }

        public Component agent { get; private set; }

        internal virtual Type agentType => null;

        protected virtual string info => GetType().Name;

        protected virtual string OnInit()
        {
            return null;
        }

        // Takes the agent (the component of the task's agent type on the given one's GameObject), binds the parameters
        // to the blackboard and runs OnInit the first time; false when OnInit reports an error.
        internal bool Set(Component newAgent, IBlackboard blackboard)
        {
            agent = newAgent == null || agentType == null || agentType.IsInstanceOfType(newAgent) ? newAgent : newAgent.GetComponent(agentType);
            foreach (FieldInfo field in bbFields)
            {
                ((BBParameter)field.GetValue(this)).bb = blackboard;
            }
            if (!initialized)
            {
                string error = OnInit();
                if (error != null)
                {
                    Debug.LogError(GetType().Name + ": " + error);
                    return false;
                }
                initialized = true;
            }
            return true;
        }

        public override string ToString()
        {
            return info;
        }
    }

    public abstract class ActionTask : Task
    {
        private Status status;

        public bool isRunning { get; private set; }

        public float elapsedTime { get; private set; }

        // First call: OnExecute; while the task has not ended, each later call advances elapsedTime and runs OnUpdate.
        public Status ExecuteAction(Component agent, IBlackboard blackboard)
        {
            if (isRunning)
            {
                elapsedTime += Time.deltaTime;
                OnUpdate();
            }
            else
            {
                if (!Set(agent, blackboard))
                {
                    return Status.Failure;
                }
                isRunning = true;
                elapsedTime = 0;
                OnExecute();
            }
            return isRunning ? Status.Running : status;
        }

        // Runs the task once a frame on the engine's frame loop until it ends.
        public Status Run(Component agent, IBlackboard blackboard)
        {
            Status result = Status.Running;
            Host.RunUntil(() => (result = ExecuteAction(agent, blackboard)) != Status.Running);
            return result;
        }

        public void EndAction(bool success = true)
        {
            status = success ? Status.Success : Status.Failure;
            isRunning = false;
        }

        protected virtual void OnExecute()
        {
        }

        protected virtual void OnUpdate()
        {
        }
    }

    public abstract class ActionTask<T> : ActionTask where T : Component
    {
        internal override Type agentType => typeof(T);

        public new T agent => (T)base.agent;
    }

    public abstract class ConditionTask : Task
    {
        public bool CheckCondition(Component agent, IBlackboard blackboard)
        {
            return Set(agent, blackboard) && OnCheck();
        }

        protected abstract bool OnCheck();
    }
}
