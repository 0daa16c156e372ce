/*
 * Shows a pooled popup window that animates a box opening and then grants a reward picked by
 * BackendController. InitiateMysBoxAnim hides the reward sprite and the continue button,
 * PlayOpenAnim starts the box animation, and PlayRewardAnim reads
 * BackendController.Instance.itemReward. It then sets the texts and sprite, credits PlayerData,
 * saves, and reveals the continue button. GoodPopupManager.MysteryBoxPlayAnim can call these
 * methods by name through Invoke.
 */
using UnityEngine;

using Elnovex;

// Good popup that opens a mystery box and grants its reward
public class GoodPopupMysteryBox : GoodPopupWindow
{
    [SerializeField] private Animator boxAnimator;
    [SerializeField] private Animator rewardAnimator;

    /// <summary>
    /// Index 0 is the coin sprite, 1 the gem sprite and 2 the special-reward sprite, so at least
    /// three entries must be assigned.
    /// </summary>
    [SerializeField] private Sprite[] rewardSprite;

    [SerializeField] private UIButton continueButton;

    /// <summary>
    /// Hides the continue button so the player can only leave once PlayRewardAnim has shown it.
    /// </summary>
    void Start()
    {
        continueButton.gameObject.SetActive(false);
    }

    public void PlayOpenAnim()
    {
        boxAnimator.SetTrigger("playOpenAnim");
    }

    public void PlayRewardAnim()
    {
        rewardAnimator.gameObject.SetActive(true);
        rewardAnimator.SetTrigger("playRewardAnim");

        // A reward value not listed here changes no text or sprite and credits nothing, yet the
        // save and the button reveal below still run.
        switch(BackendController.Instance.itemReward)
        {
            case BackendController.ItemReward.GEMS_CNT1:
                BodyText = "You have won\n [FFFF00]1 Gem![/]";
                TitleText = "Congratulations! Here is your reward!";
                rewardAnimator.gameObject.GetComponent<UI2DSprite>().sprite2D = rewardSprite[1];
                PlayerData.Gems += 1;
                break;

            case BackendController.ItemReward.GEMS_CNT5:
                BodyText = "You have won\n [FFFF00]5 Gems![/]";
                TitleText = "Congratulations! Here is your reward!";
                rewardAnimator.gameObject.GetComponent<UI2DSprite>().sprite2D = rewardSprite[1];
                PlayerData.Gems += 5;
                break;

            case BackendController.ItemReward.COINS_CNT25:
                BodyText = "You have won\n [FFFF00]25 Coins![/]";
                TitleText = "Congratulations! Here is your reward!";
                rewardAnimator.gameObject.GetComponent<UI2DSprite>().sprite2D = rewardSprite[0];
                PlayerData.Coins += 25;
                break;

            case BackendController.ItemReward.COINS_CNT100:
                BodyText = "You have won\n [FFFF00]100 Coins![/]";
                TitleText = "Congratulations! Here is your reward!";
                rewardAnimator.gameObject.GetComponent<UI2DSprite>().sprite2D = rewardSprite[0];
                PlayerData.Coins += 100;
                break;

            case BackendController.ItemReward.REAL_WORLD:
                BodyText = "You will be receiving a text message shortly!";
                TitleText = "Congratulations! You have won a special reward!";
                rewardAnimator.gameObject.GetComponent<UI2DSprite>().sprite2D = rewardSprite[2];
                break;
        }

        // Runs after the credit, so for COINS_CNT25 the 25 added coins are saved.
        PlayerData.Save();
        continueButton.gameObject.SetActive(true);
    }

    public void InitiateMysBoxAnim()
    {
        boxAnimator.SetTrigger("playInitAnim");

        rewardAnimator.gameObject.SetActive(false);
        continueButton.gameObject.SetActive(false);
    }

    public void RestartAnim()
    {
        boxAnimator.Play("playInitAnim", 0, 0);
        boxAnimator.Stop();

        boxAnimator.Play("playOpenAnim", 0, 0);
        boxAnimator.Stop();
    }

    public void OkayButtonPressed()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("ButtonClick");

        StagePopupAdapter popupAdapter = GameObject.FindObjectOfType<StagePopupAdapter>();

        // A value of 0 sends Restart and closes the popup through the manager, 1 unloads all
        // scenes with no delay, and any other value does nothing.
        if (popupAdapter.lastButtonPressed == 0)
        {
            popupAdapter.owner.SendEvent("Restart");
            GoodPopupManager.instance.HidePopup();
        }
        else if (popupAdapter.lastButtonPressed == 1)
        {
            SceneLoader.Instance.UnloadAll(0f);
        }
    }
}
