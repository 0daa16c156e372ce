// The example host: plays Unity's part. It loads the title scene, runs its frames, presses Start,
// and runs the map scene that StartGame loads; the game's log goes to the console.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Host.SceneLoading += Scenes.Build;
        SceneManager.LoadScene("TitleScene");
        Host.Seconds(3f);
        GameObject.Find("StartButton").SendMessage("OnClick");
        Host.Seconds(3f);
        Debug.Log("Scene: " + SceneManager.GetActiveScene().name + ", boss: " + Object.FindObjectOfType<V5MapController>().bossname.text);
    }
}
