/*
 * Results popup that fills the score and coins-earned labels from world variables each time it is
 * enabled. When the score beats the stored high score, it records and saves the new one.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;

public class GoodPopupResults : GoodPopupWindow {

    [SerializeField]
    private UILabel score;

    [SerializeField]
    private UILabel coins;

    [SerializeField]
    private UISprite newHighScore;

    [SerializeField]
    private bool isEnd;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable () {
        InGameWorldVariable var = WorldVariableTracker.GetWorldVariable("Score");
        score.text = var.CurrentIntValue.ToString("D0");

        InGameWorldVariable coin = WorldVariableTracker.GetWorldVariable("Coins");
        InGameWorldVariable startingCoins = WorldVariableTracker.GetWorldVariable("StartingCoins");
        // Coins earned this run are the current coins minus the starting coins. For example, 150 -
        // 100 shows 50.
        coins.text = (coin.CurrentIntValue - startingCoins.CurrentIntValue).ToString("D0");

        // Without a high-score sprite, the high score is neither compared, updated nor saved.
        if (newHighScore == null)
        {
            return;
        }
        if (var.CurrentIntValue > PlayerData.HighScore)
        {
            NGUITools.SetActive(newHighScore.gameObject, true);
            PlayerData.HighScore = var.CurrentIntValue;
        }
        else
        {
            NGUITools.SetActive(newHighScore.gameObject, false);
        }
        PlayerData.Save();
    }
}
