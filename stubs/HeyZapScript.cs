// Stand-in for the ad manager: there are no ads here. ShowInterstitial prints that an interstitial
// ad would show.
using UnityEngine;

public class HeyZapScript : MonoBehaviour
{
	public void ShowInterstitial ()
	{
		Debug.Log ("Ad: an interstitial ad would show here");
	}
}
