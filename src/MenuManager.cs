/*
 * Runs the main menu. Play shows the loading overlay and loads the Garage scene asynchronously,
 * two buttons open external web pages, and quitting needs two presses, tracked by "aaa".
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public GameObject _Loading;
    void Start()
    {
        // Reset on each menu load, so a quit press from an earlier visit doesn't carry over.
        PlayerPrefs.SetInt("aaa", 0);
    }


    public void Play_Button()
    {
        _Loading.SetActive(true);
        StartCoroutine("Load_Garage");
    }
    IEnumerator Load_Garage()
    {
        yield return SceneManager.LoadSceneAsync("Garage");
    }

    public void More_Games_Button()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
    public void Privacy()
    {
        Application.OpenURL("http://privacy.sample-studio.example/");

    }

    public void Game_Quit()
    {
        // The first press only sets the flag to 1, and a later press quits.
        if (PlayerPrefs.GetInt("aaa") == 0)
        {
            PlayerPrefs.SetInt("aaa", 1);

        }
        else
        {
            Application.Quit();
        }
    }
}
