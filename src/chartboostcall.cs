using UnityEngine;
// including this library for the Chartboost the ChartboostSDK plugin will see it
using ChartboostSDK;

public class chartboostcall : MonoBehaviour {

    public bool adBool = true;

    void Start()
    {
        Chartboost.cacheInterstitial(CBLocation.Default);
    }
    void Update()
    {
        if (adBool == true)
        {
            Chartboost.showInterstitial(CBLocation.Default);
            // Cleared so the interstitial is requested once, not every frame.
            adBool = false;
        }
    }
}
