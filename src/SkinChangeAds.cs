/*
 * Offers a rewarded video that pays star coins in proportion to the player's highest stage. Start
 * hides the offer if the remotely configured wait since the last video has not passed or the
 * player is below minStageToWatchVideo. HandleShowResult records the watch time and grants coins
 * for a finished view; for other results it shows a message and the continue panel. Granting
 * starts a number animation, and when that ends the offer hides after diableButtonWait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class SkinChangeAds : MonoBehaviour {

    public const string ZoneId = "rewardedVideo";

    public Text adsMessage;
	public Text plusCoins;

    public GameObject continuePanel;

	public SkinChangeReward rewardPanel;

	public TwoNumberLerper numberLerper;

    public Animator coinCountPosAnim;

    public bool fail;

	public int baseCoins = 1000;
    public float diableButtonWait = 1.0f;

    public int minStageToWatchVideo;

    private void Start()
	{
		plusCoins.text = "+" + GetCoins().ToString();
		// Added here and removed in OnDestroy; removing a new delegate works because C# delegates
		// compare equal by target and method.
		numberLerper.OnFinishedLerp += new TwoNumberLerper.FinishedLerp(LerpEnded);


        var dateTimeNow = DateTime.Now;

        var dateTimeToCompare = FlowSingleton.GetTimeForNextSkinChangeVideo(RemoteSettingsManager.instance.skinChangeVideo);

        if (dateTimeNow < dateTimeToCompare || FlowSingleton.instance.playerData.maxStage < minStageToWatchVideo)
        {
            coinCountPosAnim.SetTrigger("center");
            gameObject.SetActive(false);
        }
    }

	private void OnDestroy()
	{
		numberLerper.OnFinishedLerp -= new TwoNumberLerper.FinishedLerp(LerpEnded);
	}

	public void ShowRewardedAd()
	{
        // Ignores taps while the coin count is still animating from a previous reward.
        if(numberLerper.lerping)
        {
            return;
        }

        if (Advertisement.IsReady(ZoneId))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;

            Advertisement.Show(ZoneId, options);
        }
        else
        {
            adsMessage.text = "No Internet connection ??";
            ShowResultFailed();
        }
    }

    void HandleShowResult(ShowResult result)
    {

        switch (result)
        {
            case ShowResult.Finished:
                {
                    // The watch time is stored for every finished view, even when fail or the
                    // development flag then withholds the reward.
                    SaveLoadManager.UpdateLastSkinChangeVideoTime();

                    if (!fail)
                    {
                        if (DevelopmentControl.instance.adsFail)
                        {
                            ShowResultFailed();
                        }
                        else
                        {
                            GiveReward();
                        }
                    }
                    else
                    {
                        adsMessage.text = "failing";
                        ShowResultFailed();
                    }

                    SendVideoData(VideoStatus.Finished);
                    break;
                }


            case ShowResult.Skipped:
                {
                    adsMessage.text = "You need to watch the entire Ad to get a reward :(";
                    ShowResultFailed();
                    SendVideoData(VideoStatus.Skipped);
                    break;
                }

            case ShowResult.Failed:
                {
                    adsMessage.text = "Video failed to Show";
                    ShowResultFailed();

                    SendVideoData(VideoStatus.Failed);
                    
                    break;
                }
        }

    }

    void SendVideoData(VideoStatus status)
    {
        CustomAnalyticsManager.SendVideoData(VideoType.SkinChange, status, FlowSingleton.instance.gameState.lives, FlowSingleton.instance.playerData.starCoin, GetCoins(), FlowSingleton.instance.gameState.reachedCheckpoints);
    }

    

    void ShowResultFailed()
    {
        adsMessage.gameObject.SetActive(true);

        continuePanel.SetActive(true);
        coinCountPosAnim.SetTrigger("center");
        // Failure ends like success: the offer hides and the coin counter animator is sent to
        // center.
        gameObject.SetActive(false);
    }

    void GiveReward()
    {
        var coins = GetCoins();

        // The animation receives the balance read before the coins are added and saved.
        numberLerper.StartLerp(coins, FlowSingleton.instance.playerData.starCoin);
		FlowSingleton.instance.playerData.starCoin += coins;
		SaveLoadManager.SavePlayerData(FlowSingleton.instance.playerData);
	}

    void LerpEnded()
    {
        StartCoroutine(DisableButton());
        
    }

    IEnumerator DisableButton()
    {
        yield return new WaitForSeconds(diableButtonWait);
        this.gameObject.SetActive(false);
        coinCountPosAnim.SetTrigger("center");
    }

    int GetCoins()
    {
        // Reward is maxStage times the remote base amount clamped to 1..10000: stage 5 with base
        // 200 pays 1000, and a zero base still pays 5.
        return FlowSingleton.instance.playerData.maxStage * Mathf.Clamp(RemoteSettingsManager.instance.baseCoinVideoReward, 1, 10000);
    }
}
