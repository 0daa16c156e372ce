// Stand-in for Mad Level Manager's MadLevel: the active configuration, the current level and level loading by name.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MadLevelManager
{
    public static class MadLevel
    {
        public enum Type
        {
            Other,
            Level,
            Extra
        }

        static string loadedLevelName;

        public static string arguments { get; private set; }

        static MadLevel()
        {
            Host.Resetting += () =>
            {
                loadedLevelName = null;
                arguments = null;
            };
        }

        public static MadLevelConfiguration activeConfiguration
        {
            get { return MadLevelConfiguration.GetActive(); }
        }

        // A scene opened without MadLevel gives the level whose scene it is, as the package guesses it.
        public static string currentLevelName
        {
            get
            {
                if (loadedLevelName != null)
                {
                    return loadedLevelName;
                }
                string scene = SceneManager.GetActiveScene().name;
                return activeConfiguration.levels.Find(l => l.sceneName == scene)?.name;
            }
        }

        public static void LoadLevelByName(string levelName)
        {
            SceneManager.LoadScene(Select(levelName));
        }

        public static AsyncOperation LoadLevelByNameAsync(string levelName)
        {
            return SceneManager.LoadSceneAsync(Select(levelName));
        }

        public static void ReloadCurrent()
        {
            LoadLevelByName(currentLevelName);
        }

        static string Select(string levelName)
        {
            MadLevelConfiguration.Level level = activeConfiguration.FindLevelByName(levelName);
            loadedLevelName = level.name;
            arguments = level.arguments;
            return level.sceneName;
        }
    }
}
