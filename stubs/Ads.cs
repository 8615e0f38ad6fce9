// Stand-in for the ad plug-in that the menu finds as the object "ads": it shows no ads and sets no
// prefs, it only prints what it is asked to do.
using UnityEngine;

public class Ads : MonoBehaviour
{
    public void HideBanner() => Debug.Log("ads: hide banner");
    public void ShowInterstitial() => Debug.Log("ads: show interstitial");
}
