/*
 * Loads one interstitial ad when the component starts, shows it from the per-frame loop once it
 * has loaded, and destroys it along with the component.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobCall: MonoBehaviour {

    private InterstitialAd interstitial;

	// Use this for initialization
	private void Start () {
        interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
	}

	private void OnDestroy () {
        interstitial.Destroy();
	}
	
	// Update is called once per frame
	private void Update () {
        // Checked every frame because the load begun in Start finishes later.
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
	}
}
