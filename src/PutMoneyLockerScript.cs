/*
 * Runs a short locker level. Tapping the key plays its animation, and 2.5 seconds later the locker
 * opens and shows the money and the gold bag. Tapping each item puts it into the locker. Once both
 * are in, LevelComplete schedules reward coins, closes the locker, shows an ad and calls GoBack.
 * GoBack cancels any pending calls, puts every piece back in its starting layout and returns to
 * level selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class PutMoneyLockerScript : MonoBehaviour {

	[SerializeField] GameObject LevelSelectionPanel;
	[SerializeField] GameObject Locker;
	[SerializeField] GameObject Key;
	[SerializeField] GameObject Money;
	[SerializeField] GameObject GoldBag;
	[SerializeField] GameObject InstHand;
	[SerializeField] GameObject LevelEndParticles;
	[SerializeField] Sprite LockerOpenSprite;
	[SerializeField] Sprite LockerClosedSprite;
	bool IsMoneyIn;
	bool IsGoldIn;

	bool IsMusicOn;
	bool IsSoundOn;

	[SerializeField] GameObject AdManager;

	[SerializeField] GameObject RewardCoin;
	[SerializeField] Text CoinUI;

	void Start () 
	{

	
	}

	void OnEnable ()
	{
		IsMusicOn = PlayerPrefs.GetInt ("Music") == 1 ? true : false;
		if(IsMusicOn)
		{
			GameObject.FindGameObjectWithTag ("ADM").GetComponent<AudioManagerScript> ().GamePlayMusic ();
		}
		// The coin display is refreshed from the saved balance each time the panel opens.
		CoinUI.text = PlayerPrefs.GetInt ("Balance").ToString ();
	}

	public void OnTapKey ()
	{
		Key.GetComponent<Animator> ().Play ("GetMoneyKeyOpen");
		// OpenLocker waits 2.5 seconds so the key animation can finish first.
		Invoke ("OpenLocker", 2.5f);
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	
	}

	void OpenLocker ()
	{
		Key.SetActive (false);
		Money.SetActive (true);
		GoldBag.SetActive (true);
		InstHand.SetActive (true);
		Locker.GetComponent<Image> ().overrideSprite = LockerOpenSprite;

	}

	public void GoBack ()
	{
		// This cancels every pending Invoke on this script, so leaving early drops any coins,
		// closing or ad that are still scheduled.
		CancelInvoke ();
		Locker.GetComponent<Image> ().overrideSprite = LockerClosedSprite;
		Key.SetActive (false);
		// The key is turned off and back on so its Animator starts again from its default state,
		// with fixed size and position.
		Key.GetComponent<RectTransform> ().sizeDelta = new Vector2 (450f, 150f);
		Key.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-305f, 212f);
		Key.SetActive (true);
		IsMoneyIn = false;
		IsGoldIn = false;
		Money.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (213f, -495f);
		Money.SetActive (false);
		GoldBag.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-228.5f, -482f);
		GoldBag.SetActive (false);
		InstHand.SetActive (false);
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();
		LevelSelectionPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void OnTapMoney ()
	{
		Money.GetComponent<Animator> ().Play ("PutMoneyIn");
		IsMoneyIn = true;
		InstHand.SetActive (false);
		// Completion fires only on whichever of the two taps comes second, and not again while the
		// round goes back.
		if (IsMoneyIn && IsGoldIn && !IsInvoking ("GoBack")) 
		{
			Instantiate (LevelEndParticles, new Vector2 (0f, 4.5f), Quaternion.identity);
			LevelComplete ();
		}
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource> ().Play ();
		}
		
	}

	public void OnTapGold ()
	{
		GoldBag.GetComponent<Animator> ().Play ("PutGoldIn");
		// Uses the same check as OnTapMoney, so the two items can go in either order.
		IsGoldIn = true;
		InstHand.SetActive (false);
		if (IsMoneyIn && IsGoldIn && !IsInvoking ("GoBack")) 
		{
			Instantiate (LevelEndParticles, new Vector2 (0f, 4.5f), Quaternion.identity);
			LevelComplete ();
		}
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource> ().Play ();
		}
		
	}

	void CloseLocker ()
	{
		Money.SetActive (false);
		GoldBag.SetActive (false);
		Locker.GetComponent<Image> ().overrideSprite = LockerClosedSprite;
	}

	void LevelComplete ()
	{
		// The LevelsPlayed counter is increased once per completed level.
		int LevelsPlayed = PlayerPrefs.GetInt ("LevelsPlayed");
		LevelsPlayed++;
		PlayerPrefs.SetInt ("LevelsPlayed", LevelsPlayed);
		// Spawns two coins, at 0 and 0.5 seconds.
		Invoke ("SpawnRewardCoin", 0f);
		Invoke ("SpawnRewardCoin", 0.5f);
		Invoke ("CloseLocker", 3f);
		// ShowAd and GoBack both fire at five seconds, and GoBack makes its own ShowInterstitial
		// call as well.
		Invoke ("ShowAd", 5f);
		Invoke ("GoBack", 5f);
	}

	void ShowAd ()
	{
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();
	}

	void SpawnRewardCoin ()
	{
		GameObject Coin = Instantiate (RewardCoin, Vector2.zero, Quaternion.identity);
		// The coin was created at the origin, and passing false makes that its local position, so
		// it appears at the centre of this panel.
		Coin.transform.SetParent (transform, false);
	}
}
