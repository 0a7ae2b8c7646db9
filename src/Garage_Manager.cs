/*
 * Runs the vehicle selection screen. _Container holds one child per vehicle, and index marks the
 * one shown; N and P step through them, and Bought_Or_Not_Check refreshes the price text, the Buy
 * button and the Next button from PlayerPrefs. Ownership is stored as 1 under the child's name
 * plus its index, and the price is stored under "Cost" plus the name. _Buy_Auto pays from
 * "TotalEarning", WatchThis adds 500 after an ad, and Next saves the selection in "Auto" for the
 * episode scene.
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


public class Garage_Manager : MonoBehaviour
{

    private InterstitialAd interstitial;
    public bool adBool;
    public GameObject cameraclose;
    public GameObject _Loading;
    /// <summary>
    /// Child index of the displayed vehicle; N and P keep it between 0 and childCount minus 1.
    /// </summary>
    int index;
    public GameObject _Buy;
    public GameObject _Next;
    public Text _TotalEarning;
    public Text _Curent_Auto_Price;
    public GameObject _Container;
    public GameObject _Specs;
    public Material _BusBodyMat;
    public Material _Mat1;
    public Material _Mat2;
    public Material _Mat3;
    void Start()
    {

        Advertisement.Initialize("UNITY_ADS_GAME_ID");
        this.interstitial = new InterstitialAd("ADMOB_INTERSTITIAL_UNIT_ID");

        AdRequest request = new AdRequest.Builder().Build();
        this.interstitial.LoadAd(request);
        PlayerPrefs.SetInt("AutoMobile00", 1);
        // index is still 0 here, so "Auto" points at the first vehicle until Next saves another
        // choice.
        PlayerPrefs.SetInt("Auto", index);
        _TotalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString();

        // First launch only. Every child except index 0 gets 1000 added to its stored cost, so a
        // vehicle with no cost yet ends at 1000, and child 0 keeps the default of 0.
        if (PlayerPrefs.GetInt("StartedFirstTime") == 0)
        {

            PlayerPrefs.SetInt("StartedFirstTime", 1);

            for (int i = 1; i < _Container.transform.childCount; i++)
            {

                PlayerPrefs.SetInt("Cost" + _Container.transform.GetChild(i).name, PlayerPrefs.GetInt("Cost" + _Container.transform.GetChild(i).name) + 1000);
                Debug.Log(PlayerPrefs.GetInt("Cost" + _Container.transform.GetChild(i).name));
            }
        }
        Bought_Or_Not_Check();
    }
    void OnDestroy()
    {
        this.interstitial.Destroy();
    }
    public void WatchThis()
    {
        adBool = true;
        // A shown ad is the only thing that clears the flag, and that is what the reward check
        // below reads.
        if (adBool == true)
        {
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
        // The 500 reward is granted only when an ad was shown.
        if (adBool == false)
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") + 500);
            _TotalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString();
        }
    }
    public void N()
    {
        // With 4 children, only indexes 0 to 2 can advance, so index never goes past 3.
        if (index < _Container.transform.childCount - 1)
        {

            if (index > -1)
            {
                _Container.transform.GetChild(index).gameObject.SetActive(false);
            }

            index++;
            _Container.transform.GetChild(index).gameObject.SetActive(true);

            Bought_Or_Not_Check();


        }

    }


    public void P()
    {
        // Stops at 0; pressing it on the first vehicle does nothing.
        if (index >= 1)
        {
            
            if (index < _Container.transform.childCount)
            {
                _Container.transform.GetChild(index).gameObject.SetActive(false);
            }
            index--;
            _Container.transform.GetChild(index).gameObject.SetActive(true);
            Bought_Or_Not_Check();


        }
    }

    public void Back()
    {

        _Loading.SetActive(true);
        StartCoroutine("Load_Back_Menu");
    }

    IEnumerator Load_Back_Menu()
    {
        yield return SceneManager.LoadSceneAsync("Menu");
    }

    public void Next()
    {

        _Loading.SetActive(true);
        // Disabled before the scene load, together with showing the loading overlay.
        cameraclose.SetActive(false);
        PlayerPrefs.SetInt("Auto", index);
        StartCoroutine("Load_Next");
    }

    IEnumerator Load_Next()
    {
        yield return SceneManager.LoadSceneAsync("EpisodeSelection");
    }
    public void Bought_Or_Not_Check()
    {
        // The price is written first and cleared below if the vehicle is already owned.
        _Curent_Auto_Price.text = PlayerPrefs.GetInt("Cost" + _Container.transform.GetChild(index).name).ToString();
        // The key joins the child name and the index; for example, a child named "Bus" at index 2
        // reads "Bus2".
        if (PlayerPrefs.GetInt(_Container.transform.GetChild(index).name + index.ToString()) == 1)
        {
            _Next.GetComponent<Button>().interactable = true;
            _Curent_Auto_Price.text = string.Empty;
            _Buy.SetActive(false);
        }
        else
        {
            _Next.GetComponent<Button>().interactable = false;
            _Buy.SetActive(true);
        }

    }

   
    public void _Buy_Auto()
    {
        // Buys only when earnings cover the cost, and otherwise changes nothing. For example, 1500
        // earnings and a cost of 1000 leave 500, and the ownership key is set to 1.
        if (PlayerPrefs.GetInt("TotalEarning") >= PlayerPrefs.GetInt("Cost" + _Container.transform.GetChild(index).name))
        {
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - PlayerPrefs.GetInt("Cost" + _Container.transform.GetChild(index).name));
            _TotalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString();
            // Plays the "Blinko" clip on the earnings text's Animation component to flag the new
            // total.
            _TotalEarning.GetComponent<Animation>().CrossFade("Blinko");

            PlayerPrefs.SetInt(_Container.transform.GetChild(index).name + index.ToString(), 1);
            _Curent_Auto_Price.text = string.Empty;
            _Buy.SetActive(false);
            _Next.GetComponent<Button>().interactable = true;
        }
    }
}
