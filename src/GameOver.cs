/*
 * Shows the end-of-episode screen chosen by the stored "GameOver" string: "MissionCompleted" shows
 * the completed panel and may unlock the next episode, and "Crashed" shows the failed panel.
 * Either outcome shows a Unity ad when one is ready, or else the Chartboost interstitial cached in
 * Awake. Earnings are read from PlayerPrefs only for display. The buttons load the menu or the
 * Episode1 scene, and _Next_Episode first advances "CurrentEpisode".
 */
using ChartboostSDK;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameOver : MonoBehaviour
{
    public bool adBool;
    public GameObject Loading;
    public Button Next;
    public Text _Total_Earning;
    public Text Earning;

    public GameObject _Episode_Completed;
    public GameObject _Episode_Failed;
    void Awake()
    {

        // Awake runs before Start, so the flag is true when Start checks it, and each outcome
        // shows at most one ad.
        adBool = true;
        Advertisement.Initialize("UNITY_ADS_GAME_ID");
        // Cached early so it has time to load before Start may fall back to it.
        Chartboost.cacheInterstitial(CBLocation.Default);

    }
    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetString("GameOver") == "MissionCompleted")
        {
            _Episode_Completed.SetActive(true);
            if (adBool == true)
            {
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    adBool = false;
                }
                else
                {
                    Chartboost.showInterstitial(CBLocation.Default);
                    adBool = false;
                }

            }
            // Unlocks only when the highest unlocked episode was just finished. For example,
            // Unlocked 3 with Current 3 becomes 4 and enables Next, while replaying episode 2
            // changes nothing here.
            if (PlayerPrefs.GetInt("UnlockedEpisodes") == PlayerPrefs.GetInt("CurrentEpisode"))
            {
                // Caps the unlock count at 20.
                if (PlayerPrefs.GetInt("UnlockedEpisodes") < 20)
                {

                    PlayerPrefs.SetInt("UnlockedEpisodes", PlayerPrefs.GetInt("UnlockedEpisodes") + 1);
                    Next.interactable = true;
                }
            }

        }
        else if (PlayerPrefs.GetString("GameOver") == "Crashed")
        {
            _Episode_Failed.SetActive(true);
            if (adBool == true)
            {
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    adBool = false;
                }
                else
                {
                    Chartboost.showInterstitial(CBLocation.Default);
                    adBool = false;
                }
            }

        }
        // Enables Next after any outcome, including a crash, whenever a later episode is already
        // unlocked. For example, Unlocked 5 with Current 3 enables it.
        if (PlayerPrefs.GetInt("UnlockedEpisodes") > PlayerPrefs.GetInt("CurrentEpisode"))
        {
            Next.interactable = true;
        }
        _Total_Earning.text = PlayerPrefs.GetInt("TotalEarning").ToString();
        Earning.text = PlayerPrefs.GetInt("Earning").ToString();
        // Steps "unityAd" from 1 to 2 and from 2 to 0 on each game-over screen; 0 stays 0.
        if (PlayerPrefs.GetInt("unityAd") == 1)
        {
            PlayerPrefs.SetInt("unityAd", 2);

        }
        else if (PlayerPrefs.GetInt("unityAd") == 2)
        {
            PlayerPrefs.SetInt("unityAd", 0);
        }
    }

    public void Menu()
    {
        Loading.SetActive(true);
        StartCoroutine("Load_Menu");
    }
    public void Restart()
    {
        Loading.SetActive(true);
        StartCoroutine("Load_Episode1");

    }
    public void _Next_Episode()
    {
        Loading.SetActive(true);
        // Incremented before the scene loads so that the next Episode1 reads the new episode
        // number.
        PlayerPrefs.SetInt("CurrentEpisode", PlayerPrefs.GetInt("CurrentEpisode") + 1);
        StartCoroutine("Load_Episode1");

    }
    IEnumerator Load_Episode1()
    {

        // WaitForSeconds uses scaled time, so this delay finishes only while Time.timeScale is
        // above zero.
        yield return new WaitForSeconds(5f);

        SceneManager.LoadScene("Episode1");


    }




    IEnumerator Load_Menu()
    {

        // Starts the load without waiting for it, and the coroutine ends after one frame.
        Application.LoadLevelAsync("Menu");

        yield return true;


    }
}
