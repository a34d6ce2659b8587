/*
 * Keeps a Google Mobile Ads interstitial across scenes. Start makes the object persistent and
 * requests an ad after 0.5 s, and Show loads scene vee, then shows the ad if it has finished
 * loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class QCfull : MonoBehaviour
{
    InterstitialAd inte;
    public string vee;
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        StartCoroutine(LoadAD());
    }

    IEnumerator LoadAD()
    {
        yield return new WaitForSeconds(0.5f);
       
            RequestAD();
       
    }

    void RequestAD()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";
        inte = new InterstitialAd(adUnitId);
        AdRequest req = new AdRequest.Builder().Build();
        inte.LoadAd(req);
    }

    public void Show()
    {
        SceneManager.LoadScene(vee);

        if (inte.IsLoaded())
        {
            inte.Show();
        }
    }
}
