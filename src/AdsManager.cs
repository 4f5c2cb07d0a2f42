using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections;

// this clas works with the ads system and ajust destinations depending on scene


public class AdsManager : MonoBehaviour
{
    // this line is equivalent to mediation directory. (mediated SDK integration)
    public const string ZoneId = "rewardedVideo";

    

    public LevelManager levelManager;
    public Text adsMessage;

    public GameObject continueButton;
    public GameObject AdsErroMessge;

    public int TimeToNextVideo;
    public GameManager gm;

    private WaitForSecondsRealtime wait;
    public bool rewardInSameScene = true;

    public float waitAfterComeback = 1.1f;

    public float errorDisplayTime = 3f;


    // button calls this method,
    public void ShowAdsFromGamePlay()
    {
        FlowSingleton.instance.rewardedVideoDestination = AfterVideoDestination.GamePlay;
        ShowRewardedAd();
    }

    void ShowRewardedAd()
    {
        // pause game before rendering ads
        gm.ToggleRewardVideoPause();

        // set gamePLay to low music
        MusicPlayer.instance.SetNormalLevel();

        // Check if UnityAds ready before calling Show method:
        if (Advertisement.IsReady(ZoneId))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };

            // showAD
            Advertisement.Show(ZoneId, options);
        }
        else
        {
            // no internet
            adsMessage.text = "No Internet connection ??";
            ShowResultFailed();
        }
    }


    // check if ad is showing, if not then start countdown, then continue after countdown


    IEnumerator IsAdShowing()
    {
        // check for fail 5 seconds
        float startTime = Time.timeSinceLevelLoad;

        bool finished = false;


        wait = new WaitForSecondsRealtime(0.2f);

        while (!Advertisement.IsReady(ZoneId) || !Advertisement.isShowing || !finished)
        {
            yield return wait;

            // check for fail 5 sec
            if (Time.timeSinceLevelLoad > startTime + 5)
            {
                // show error message
                AdsErroMessge.SetActive(true);

                finished = true; // exit loop

                // continue game after a delay
                StartCoroutine(ContinueAfterAdsFailed());
            }
        }

    }

    IEnumerator ContinueAfterAdsFailed()
    {

        yield return new WaitForSeconds(2.7f);

        if (!Advertisement.isShowing)
        {
            // if reward in same scene
            if (rewardInSameScene)
            {
                gm.ContinueGameAfterAdsFailedToShow();
            }
            else
            {
                LoadSceneAfterAdsFailed();
            }
        }
    }

    void LoadSceneAfterAdsFailed()
    {
        switch (FlowSingleton.instance.rewardedVideoDestination)
        {
            case (AfterVideoDestination.GamePlay):
                levelManager.LoadLevel("Buff Selection");
                break;
        }

    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                // save last video time
                SaveLoadManager.UpdateLastVideoTime();

                switch (FlowSingleton.instance.rewardedVideoDestination)
                {
                    // main menu
                    case (AfterVideoDestination.GamePlay):
                        // give player the reward (stop show ad from false failures
                        if(DevelopmentControl.instance.adsFail)
                        {
                            ShowResultFailed();
                        }

                        else if (rewardInSameScene)
                        {
                            gm.GivePlayerAReward();
                        }
                        else
                        {
                            levelManager.LoadLevel("TryYourLuck");
                        }
                        break;
                }

                // send data to analytics
                SendVideoData(VideoStatus.Finished);

                break;

            case ShowResult.Skipped:

                // skip ad message
                adsMessage.text = "You need to watch the entire Ad to get a reward :(";

                // action on skipped
                ShowResultFailed();

                SendVideoData(VideoStatus.Skipped);
                break;

            case ShowResult.Failed:
                //error message
                adsMessage.text = "Video failed to Show";

                // action on faliliure
                ShowResultFailed();

                SendVideoData(VideoStatus.Failed);
                break;
        }
    }

    void SendVideoData(VideoStatus status)
    {
        CustomAnalyticsManager.SendVideoData(VideoType.GameScene, status, FlowSingleton.instance.gameState.lives, FlowSingleton.instance.playerData.starCoin, -1,  FlowSingleton.instance.gameState.reachedCheckpoints);

    }

    void ShowResultFailed()
    {
        adsMessage.gameObject.SetActive(true);

        // require no continue buttton for game play
        if (!rewardInSameScene)
        {
            continueButton.SetActive(true);
        }

        // resume game
        gm.ContinueGameAfterAdsFailedToShow();

        StartCoroutine(HideErrorMessages());
    }

    IEnumerator HideErrorMessages()
    {
        yield return new WaitForSeconds(errorDisplayTime);
        adsMessage.gameObject.SetActive(false);
        AdsErroMessge.SetActive(false);
    }

    IEnumerator ContinueAfterFailing()
    {
        yield return new WaitForSecondsRealtime(3);
    }
}
