/*
 * Shows an ad on Awake, but only if the ads service reports one ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Adsscript : MonoBehaviour
{

    void Awake()
    {
        ShowAd();
    }

    public void ShowAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

}
