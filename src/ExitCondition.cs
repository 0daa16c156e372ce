/*
 * Base exit rule whose check always allows exit and whose evaluation start does nothing;
 * subclasses override both.
 */
using UnityEngine;

public class ExitCondition : MonoBehaviour {
    public ExitCondition()
    {
    }

    public virtual bool CanExit
    {
        get
        {
            return true;
        }
    }

    public virtual void StartEvaluating()
    {
    }
}
