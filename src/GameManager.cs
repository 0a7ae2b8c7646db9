/*
 * Runs one driving episode. Start enables the vehicle chosen in the garage, clears the stored
 * result, activates one of the first three pickup stops at random and points the LookTar target at
 * it. Set_Drop_Stop is called later to switch the target to one of the first eleven drop stops.
 * The pause, continue, restart and menu handlers set Time.timeScale and the "pausemenu" flag.
 * Pausing tries a Unity ad first and falls back to the AdMob interstitial loaded in Start.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using ChartboostSDK;

public class GameManager : MonoBehaviour {
    /// <summary>
    /// Created and loaded in Start and released in OnDestroy, so it exists only while this scene is
    /// alive.
    /// </summary>
    private InterstitialAd interstitial;
    public bool adBool;
    public GameObject _Pickup_Stops;
    public GameObject _Drop_Stops;
    /// <summary>
    /// Child indexes of the currently active pickup stop and drop stop.
    /// </summary>
    int _Station_Pickup_Index, _Station_Drop_Index;
    public GameObject _Pause_Screen;
    public GameObject Loading;
    public TimeScript StopTime;
    public GameObject _Limos;
    
    private void Awake()
    {
        // Runs before any Start, so the scene always begins with the pause flag off; _Pause sets
        // it to 1.
        PlayerPrefs.SetInt("pausemenu", 0);
    }
    void Start()
    {
        Advertisement.Initialize("UNITY_ADS_GAME_ID");
        this.interstitial = new InterstitialAd("ADMOB_INTERSTITIAL_UNIT_ID");
        AdRequest request = new AdRequest.Builder().Build();
        this.interstitial.LoadAd(request);
        // The child index comes from "Auto", which Garage_Manager writes, so _Limos needs a child
        // at that index or GetChild throws.
        _Limos.transform.GetChild(PlayerPrefs.GetInt("Auto")).gameObject.SetActive(true);

    

        StopTime = FindObjectOfType<TimeScript>();
        // An empty result matches neither outcome that GameOver checks until something stores one.
        PlayerPrefs.SetString("GameOver", string.Empty);
        // The seed is drawn from the generator itself, in the range 15 to 254, because the int
        // overload of Range excludes its maximum.
        Random.seed = Random.Range(15, 255);
        // Gives 0, 1 or 2, so only the first three pickup children are ever used.
        _Station_Pickup_Index = Random.Range(0, 3);
        _Pickup_Stops.transform.GetChild(_Station_Pickup_Index).gameObject.SetActive(true);
        
        FindObjectOfType<LookTar>()._Tar = _Pickup_Stops.transform.GetChild(_Station_Pickup_Index);

    }
    private void OnDestroy()
    {
        this.interstitial.Destroy();
    }
    public void Set_Drop_Stop()
    {
        Random.seed = Random.Range(15, 255);
        // Gives 0 through 10, so _Drop_Stops needs at least eleven children.
        _Station_Drop_Index = Random.Range(0, 11);
        _Drop_Stops.transform.GetChild(_Station_Drop_Index).gameObject.SetActive(true);
        FindObjectOfType<LookTar>()._Tar = _Drop_Stops.transform.GetChild(_Station_Drop_Index);
    }

    public void _Pause()
    {
        adBool = true;
        // A time scale of 0 freezes physics and scaled time until _Continue, _Restart or _Menu set
        // it back to 1.
        Time.timeScale = 0;
        
        PlayerPrefs.SetInt("pausemenu", 1);
        _Pause_Screen.SetActive(true);
        if (adBool == true)
        {
            // Unity Ads is preferred; the interstitial is shown only when no Unity ad is ready,
            // and if neither is ready no ad is shown.
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
                adBool = false;
            }
            else if (this.interstitial.IsLoaded())
            {
                this.interstitial.Show();
                adBool = false;
            }

        }

    }
    public void _Continue()
    {
        Time.timeScale = 1;
       
        PlayerPrefs.SetInt("pausemenu", 0);
        _Pause_Screen.SetActive(false);
    }

    public void _Restart()
    {
        // Time.timeScale is global and persists across scene loads, so it is restored before
        // leaving a paused scene.
        Time.timeScale = 1;
      
        PlayerPrefs.SetInt("pausemenu", 1);
        Loading.SetActive(true);
        StartCoroutine("Load_Restart");
    }

    public void _Menu()
    {
        Time.timeScale = 1;
        Loading.SetActive(true);
        StartCoroutine("Load_Menu");

      
    }

    IEnumerator Load_Menu()
    {
        yield return SceneManager.LoadSceneAsync("Menu");
    }


    IEnumerator Load_Restart()
    {
        yield return SceneManager.LoadSceneAsync("Episode1");
    }
}
