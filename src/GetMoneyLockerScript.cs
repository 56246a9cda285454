/*
 * Runs the locker-withdrawal level. Tapping the key plays its animation, and 2.5 s later
 * OpenLocker shows the open sprite, money, gold bag and a hint hand. Each item tap plays a
 * take-out animation and sets a flag. When both flags are set, LevelComplete counts the level and
 * schedules coins, an ad and GoBack. GoBack puts the key, items, flags and locker sprite back to
 * their starting layout, then returns to level selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetMoneyLockerScript : MonoBehaviour 
{
	[SerializeField]
	private GameObject LevelSelectionPanel;
	[SerializeField]
	private GameObject Locker;
	[SerializeField]
	private GameObject Key;
	[SerializeField]
	private GameObject Money;
	[SerializeField]
	private GameObject GoldBag;
	[SerializeField]
	private GameObject InstHand;
	[SerializeField]
	private Sprite LockerOpenSprite;
	[SerializeField]
	private Sprite LockerClosedSprite;
	[SerializeField]
	private GameObject LevelEndParticles;
	[SerializeField]
	private GameObject AdManager;
	private bool IsMoneyDrawn;
	private bool IsGoldDrawn;
	private bool IsMusicOn;
	private bool IsSoundOn;
	[SerializeField]
	private GameObject RewardCoin;
	[SerializeField]
	private Text CoinUI;

	void Start () 
	{
		
	}
	/// <summary>
	/// Music starts only if "Music" is exactly 1. The balance text is reread on every activation.
	/// </summary>
	void OnEnable ()
	{
		IsMusicOn = PlayerPrefs.GetInt ("Music") == 1 ? true : false;
		if(IsMusicOn)
		{
			GameObject.FindGameObjectWithTag ("ADM").GetComponent<AudioManagerScript> ().GamePlayMusic ();
		}
		CoinUI.text = PlayerPrefs.GetInt ("Balance").ToString ();
	}
	public void OnTapKey ()
	{
		Key.GetComponent<Animator> ().Play ("GetMoneyKeyOpen");
		// The 2.5 s delay leaves room for the key animation to finish before the key is hidden and
		// the locker opens.
		Invoke ("OpenLocker", 2.5f);
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)	
		{
			gameObject.GetComponent<AudioSource>().Play ();
		}
	}
	private void OpenLocker ()
	{
		Key.SetActive (false);
		Money.SetActive (true);
		GoldBag.SetActive (true);
		InstHand.SetActive (true);
		// overrideSprite replaces the displayed image without changing the Image's own sprite, and
		// GoBack sets it back to the closed sprite.
		Locker.GetComponent<Image> ().overrideSprite = LockerOpenSprite;
	}
	public void GoBack ()
	{
		// Cancels a pending OpenLocker, coins, ad or GoBack, so a manual exit does not leave timed
		// steps queued.
		CancelInvoke ();
		Locker.GetComponent<Image> ().overrideSprite = LockerClosedSprite;
		Key.SetActive (false);
		// Restores the key's fixed size and position, which its open animation may have changed.
		// These numbers must match the scene layout.
		Key.GetComponent<RectTransform> ().sizeDelta = new Vector2(450f, 150f);
		Key.GetComponent<RectTransform> ().anchoredPosition = new Vector2(-305f, 212f);
		Key.SetActive (true);
		// Clearing both flags means the next round again needs both items tapped.
		IsMoneyDrawn = false;
		IsGoldDrawn = false;
		// Scale and position go back to the starting values that the take-out animations move away
		// from.
		Money.GetComponent<RectTransform> ().localScale = Vector2.one;
		Money.GetComponent<RectTransform> ().anchoredPosition = new Vector2(-39f, 88f);
		Money.SetActive (false);
		GoldBag.GetComponent<RectTransform> ().localScale = Vector2.one;
		GoldBag.GetComponent<RectTransform> ().anchoredPosition = new Vector2(-39f, 279f);
		GoldBag.SetActive (false);
		InstHand.SetActive (false);
		// This call runs whenever GoBack runs, whether from the back button or from the completion
		// timer.
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();
		LevelSelectionPanel.SetActive (true);
		gameObject.SetActive (false);
	}
	public void OnTapMoney ()
	{
		Money.GetComponent<Animator> ().Play ("GetMoneyOut");
		IsMoneyDrawn = true;
		// Any item tap hides the hint hand.
		InstHand.SetActive (false);
		// The round completes only once both items are taken, in either order, and not again while
		// it goes back.
		if (IsMoneyDrawn && IsGoldDrawn && !IsInvoking ("GoBack"))
		{
			Instantiate (LevelEndParticles, new Vector2 (0f, 4.5f), Quaternion.identity);
			LevelComplete ();
		}
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)	
		{
			gameObject.GetComponent<AudioSource>().Play ();
		}
	}
	public void OnTapGold ()
	{
		GoldBag.GetComponent<Animator> ().Play ("GetGoldOut");
		IsGoldDrawn = true;
		InstHand.SetActive (false);
		// Example: tapping money first leaves the gold flag false, so nothing happens. Tapping
		// gold then makes both true with no GoBack pending, so the level completes. A further tap
		// during the 5 s wait finds GoBack invoking and is skipped.
		if (IsMoneyDrawn && IsGoldDrawn && !IsInvoking ("GoBack"))
		{
			Instantiate (LevelEndParticles, new Vector2 (0f, 4.5f), Quaternion.identity);
			LevelComplete ();
		}
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)	
		{
			gameObject.GetComponent<AudioSource>().Play ();
		}
	}
	private void LevelComplete ()
	{
		// A missing key reads as 0, so the first completion stores 1.
		int GamesPlayed = PlayerPrefs.GetInt ("LevelsPlayed");
		GamesPlayed++;
		PlayerPrefs.SetInt ("LevelsPlayed", GamesPlayed);
		Invoke ("SpawnRewardCoin", 2f);
		Invoke ("SpawnRewardCoin", 2.5f);
		// ShowAd and GoBack are both due at 5 s, after the coins at 2 s and 2.5 s.
		Invoke ("ShowAd", 5f);
		Invoke ("GoBack", 5f);
	}
	private void ShowAd ()
	{
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();
	}
	private void SpawnRewardCoin ()
	{
		GameObject ins = Instantiate (RewardCoin, Vector2.zero, Quaternion.identity);
		// false keeps the zero position local, so coins appear at the panel's origin.
		ins.transform.SetParent (transform, false);
	}
}
