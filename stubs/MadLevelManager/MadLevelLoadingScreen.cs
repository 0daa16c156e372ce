// Stand-in for Mad Level Manager's MadLevelLoadingScreen: loads levelToLoad in the background and reports its progress.
using UnityEngine;

namespace MadLevelManager
{
    public class MadLevelLoadingScreen : MonoBehaviour
    {
        public string levelToLoad;
        AsyncOperation operation;

        public float progress
        {
            get { return operation == null ? 0 : operation.progress; }
        }

        void Start()
        {
            operation = MadLevel.LoadLevelByNameAsync(levelToLoad);
        }
    }
}
