// Stand-in for ProCamera2D's ProCamera2D: the scene's camera singleton and its list of weighted camera targets.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Targets sit in a plain list; every duration argument is ignored, so targets join or leave at
    /// once, unlike ProCamera2D's eased influence change.
    /// </summary>
    public class CameraTarget
    {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1f;
        public float TargetInfluenceV = 1f;
    }

    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D instance;

        public List<CameraTarget> CameraTargets = new List<CameraTarget>();

        public static ProCamera2D Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<ProCamera2D>();
                }
                return instance;
            }
        }

        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f)
        {
            var target = new CameraTarget { TargetTransform = targetTransform, TargetInfluenceH = targetInfluenceH, TargetInfluenceV = targetInfluenceV };
            CameraTargets.Add(target);
            return target;
        }

        public void RemoveCameraTarget(Transform targetTransform, float duration = 0f)
        {
            CameraTargets.RemoveAll(t => t.TargetTransform == targetTransform);
        }

        public void RemoveAllCameraTargets(float duration = 0f)
        {
            CameraTargets.Clear();
        }
    }
}
