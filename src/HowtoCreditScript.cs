/*
 * Walks the player through a card payment as a timed chain of taps. Each step unlocks the next
 * through its own Allow flag. Tapping the card opens the keypad, and entering the expected four
 * digits arms Enter. The first Enter switches the keypad to a bill amount, and a second Enter
 * prints the receipt and shows the stapler. Stapler, stamp and paper clip taps then schedule the
 * next object with Invoke delays, ending in reward coins and LevelFinished. LevelFinished and
 * GoBack cancel pending invokes and return every moved object to its starting parent, position and
 * state before going back to level selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HowtoCreditScript : MonoBehaviour
{
	[SerializeField]
	private GameObject LevelSelectionPanel, ArrowCard, Card, ButtonEnter, Receipt, CardMachine, Stapler, StaplerPin, Stamp, StampOnReceipt, PaperClip, CardMachineLower, LevelEndParticles, AdManager;
	[SerializeField]
	private Sprite PaperClipSprite;
	[SerializeField]
	private Text ScreenInst, InputScreen;
	/// <summary>
	/// InputDigit holds the card digits, at most four; InputAmount holds the bill digits and is
	/// read only while IsInputAmount is true.
	/// </summary>
	private string InputDigit, InputAmount;
	/// <summary>
	/// The AllowTap flags make a repeated tap do nothing: each tap handler clears its flag before
	/// acting, and a later step or the reset sets the next one.
	/// </summary>
	private bool AllowInput, AllowEnter, IsInputAmount, AllowTapCard, AllowTapStapler, AllowTapStamp, AllowTapClip, IsMusicOn, IsSoundOn;

	[SerializeField]
	private GameObject RewardCoin;

	[SerializeField]
	private Text CoinUI;

	void Start ()
	{
		// Only the card tap is open at start; the keypad and every later tap stay locked until the
		// card has been tapped.
		AllowTapCard = true;
		InputDigit = string.Empty;
	}

	public void OnCardTap ()
	{
		if (AllowTapCard) {
			AllowTapCard = false;
			ArrowCard.SetActive (false);
			Card.GetComponent<Animator> ().Play ("CardInsert");
			ScreenInst.gameObject.SetActive (true);
			AllowInput = true;

			// Sound is re-read from the stored preference here, so a toggle made in the main menu
			// applies without reloading this panel.
			IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
			if (IsSoundOn) {
				Card.GetComponent<AudioSource> ().Play ();
			}
		}
	}

	void OnEnable ()
	{
		IsMusicOn = PlayerPrefs.GetInt ("Music") == 1 ? true : false;
		if (IsMusicOn) {
			GameObject.FindGameObjectWithTag ("ADM").GetComponent<AudioManagerScript> ().GamePlayMusic ();
		}

		//UI update
		CoinUI.text = PlayerPrefs.GetInt ("Balance").ToString ();
	}

	public void AddDigit (int Digit)
	{
		if (!IsInputAmount) {
			// Card digits are taken only while fewer than four are shown and input is open; for
			// example 1, 2, 3, 4 fills the screen and further digits are ignored until Clear
			// empties it.
			if ((InputDigit.Length < 4) && AllowInput) {
				InputDigit += Digit.ToString ();
				InputScreen.text = InputDigit;
			}

			// Only the exact sequence 5, 4, 2, 1 locks the keypad and arms Enter; any other four
			// digits leave Enter disarmed.
			if (InputDigit == "5421") {
				AllowInput = false;
				AllowEnter = true;
				ButtonEnter.GetComponent<Animator> ().Play ("InputButtonZoom");
			}
		} else {
			// Amount digits are appended and shown as whole dollars, so typing 2 then 5 displays $
			// 25.0.
			InputAmount += Digit.ToString ();
			InputScreen.text = "$ " + InputAmount + ".0";
			ButtonEnter.GetComponent<Animator> ().Play ("InputButtonZoom");

		}

		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if (IsSoundOn) {
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	public void Clear ()
	{
		if (!IsInputAmount) {
			InputDigit = string.Empty;
			InputScreen.text = InputDigit;
		} else {
			InputDigit = string.Empty;
			InputAmount = string.Empty;
			InputScreen.text = "$ 0.0";
		}

		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if (IsSoundOn) {
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	/// <summary>
	/// First press, once the right card digits unlock it, switches from card digits to bill amount;
	/// a later press prints the receipt once, after an amount has been typed.
	/// </summary>
	public void Enter ()
	{
		if (!IsInputAmount && AllowEnter) {
			ButtonEnter.GetComponent<Animator> ().Play ("InputButtonIdle");
			ScreenInst.text = "Enter bill amount";
			InputDigit = string.Empty;
			InputScreen.text = "$ 0.0";
			IsInputAmount = true;
			AllowEnter = false;
		} else if (IsInputAmount && InputScreen.text != "$ 0.0" && !Receipt.activeSelf) {
			GenerateReceipt ();
			Stapler.SetActive (true);
			AllowTapStapler = true;
		}

		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if (IsSoundOn) {
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	void GenerateReceipt ()
	{
		Receipt.SetActive (true);
		Invoke ("PlaceReceipt", 1f);
	}

	void PlaceReceipt ()
	{
		Receipt.transform.SetParent (CardMachine.transform);
	}

	public void OnTapStapler ()
	{
		if (AllowTapStapler) {
			AllowTapStapler = false;
			Stapler.GetComponent<Animator> ().Play ("Staple");
			// After the staple animation the pin appears at two seconds, and the stamp, now
			// tappable, appears at three.
			Invoke ("Staple", 2f);
			Invoke ("ShowStamp", 3f);

			if (IsSoundOn) {
				Stapler.GetComponent<AudioSource> ().Play ();
			}

		}
	}

	void Staple ()
	{
		StaplerPin.SetActive (true);
	}

	void ShowStamp ()
	{
		Stamp.SetActive (true);
		AllowTapStamp = true;
	}

	public void OnTapStamp ()
	{
		if (AllowTapStamp) {
			AllowTapStamp = false;
			Stamp.GetComponent<Animator> ().Play ("Stamp");
			// The mark appears on the receipt at 1.3 seconds with the stamp sound, and the clip
			// step opens at three seconds.
			Invoke ("ShowStampOnReceipt", 1.3f);
			Invoke ("ShowPaperClip", 3f);
		}
	}

	void ShowStampOnReceipt ()
	{
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if (IsSoundOn) {
			Stamp.GetComponent<AudioSource> ().Play ();
		}
		StampOnReceipt.SetActive (true);
	}

	void ShowPaperClip ()
	{
		PaperClip.SetActive (true);
		AllowTapClip = true;
		// Reparenting the card under the receipt makes it travel with the receipt from here on;
		// LevelFinished and GoBack move it back under the lower card machine.
		Card.transform.SetParent (Receipt.transform);
		Card.GetComponent<Animator> ().Play ("CardAttach");
	}

	public void OnClipTap ()
	{
		if (AllowTapClip) {
			AllowTapClip = false;
			PaperClip.transform.SetParent (Receipt.transform);
			PaperClip.GetComponent<Animator> ().Play ("Clipped");
			Invoke ("ReceiptOff", 3f);

			IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
			if (IsSoundOn) {
				PaperClip.GetComponent<AudioSource> ().Play ();
			}
		}
	}

	void ReceiptOff ()
	{
		Receipt.GetComponent<Animator> ().Play ("ReceiptOff");
		Instantiate (LevelEndParticles, new Vector2 (0, 4.5f), Quaternion.identity);
		// Two coins spawn half a second apart, and the level closes five seconds after the receipt
		// starts leaving.
		Invoke ("SpawnRewardCoin", 0);
		Invoke ("SpawnRewardCoin", 0.5f);
		Invoke ("LevelFinished", 5f);
	}

	void SpawnRewardCoin ()
	{
		GameObject Coin = Instantiate (RewardCoin, Vector2.zero, Quaternion.identity);
		// Passing false keeps the coin's local layout values instead of its world position when it
		// is parented under this panel.
		Coin.transform.SetParent (transform, false);
	}

	void LevelFinished ()
	{
		// Cancelling pending invokes first keeps a late timer from showing objects again after the
		// reset.
		CancelInvoke ();

		Card.transform.SetParent (CardMachineLower.transform);
		Card.transform.SetAsFirstSibling ();
		Card.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, -130);
		Card.GetComponent<Animator> ().Play ("CardIdle");

		Stapler.SetActive (false);
		Stamp.SetActive (false);
		PaperClip.transform.SetParent (transform);
		PaperClip.GetComponent<Image> ().overrideSprite = PaperClipSprite;
		PaperClip.SetActive (false);

		Stapler.GetComponent<Animator> ().Play ("StaplerZoom");
		// Stapler, clip and stamp go back to fixed layout positions, since their animations and
		// reparenting move them.
		Stapler.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (112.58f, 369.5f);
		PaperClip.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (112.58f, -441);
		Stamp.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-263.84f, 0);

		ArrowCard.SetActive (true);
		Receipt.SetActive (false);
		Receipt.transform.SetParent (transform);
		Receipt.transform.SetAsFirstSibling ();
		Receipt.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
		StampOnReceipt.SetActive (false);
		StaplerPin.SetActive (false);

		AllowTapCard = true;
		IsInputAmount = false;
		InputDigit = string.Empty;
		InputAmount = string.Empty;
		InputScreen.text = InputDigit;
		ScreenInst.text = "Enter last 4 digits";
		ScreenInst.gameObject.SetActive (false);

		// Only a completed level shows the interstitial ad; GoBack resets the same state without
		// it.
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();

		LevelSelectionPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void GoBack ()
	{
		// Same reset as LevelFinished, but it also clears AllowEnter so leaving mid-entry cannot
		// leave Enter armed.
		CancelInvoke ();

		Card.transform.SetParent (CardMachineLower.transform);
		Card.transform.SetAsFirstSibling ();
		Card.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, -130);
		Card.GetComponent<Animator> ().Play ("CardIdle");

		Stapler.SetActive (false);
		Stamp.SetActive (false);
		PaperClip.transform.SetParent (transform);
		PaperClip.GetComponent<Image> ().overrideSprite = PaperClipSprite;
		PaperClip.SetActive (false);

		Stapler.GetComponent<Animator> ().Play ("StaplerZoom");
		Stapler.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (112.58f, 369.5f);
		PaperClip.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (112.58f, -441);
		Stamp.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-263.84f, 0);

		ArrowCard.SetActive (true);
		Receipt.SetActive (false);
		Receipt.transform.SetParent (transform);
		Receipt.transform.SetAsFirstSibling ();
		Receipt.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
		StampOnReceipt.SetActive (false);
		StaplerPin.SetActive (false);

		AllowTapCard = true;
		AllowEnter = false;
		IsInputAmount = false;
		InputDigit = string.Empty;
		InputAmount = string.Empty;
		InputScreen.text = InputDigit;
		ScreenInst.text = "Enter last 4 digits";
		ScreenInst.gameObject.SetActive (false);

		LevelSelectionPanel.SetActive (true);
		gameObject.SetActive (false);
	}
}
