/*
 * Drives the ATM level. A first card tap inserts the card and, after two seconds, unlocks the PIN
 * keypad. After that the action panels handle balance, fast cash, mini statement and PIN change.
 * Cash is spawned one note at a time, and collecting every note brings out the receipt. Collecting
 * the receipt ejects the card, and taking the card opens either the shopping dialog or the
 * another-transaction panel. IsPINChange is read by PINInputScript to decide whether Enter checks
 * or saves a PIN. StartNewTransaction puts everything back to the welcome screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WithdrawScript : MonoBehaviour {
  
	[SerializeField] GameObject LevelSelectionPanel;
	[SerializeField] GameObject InstArrowCard;
	[SerializeField] GameObject InstArrowKeypad;
	[SerializeField] GameObject Card;
	[SerializeField] GameObject DummyKeypad;
	[SerializeField] GameObject Keypad;
	[SerializeField] GameObject Receipt;
	[SerializeField] GameObject Dollar;
	[SerializeField] GameObject ATMActions;
	[SerializeField] GameObject BalanceInquiryPanel;
	[SerializeField] GameObject FastCashPanel;
	[SerializeField] GameObject MiniStatementPanel;
	[SerializeField] GameObject AnotherTransactionPanel;

	[SerializeField] GameObject ShoppingDialog;
	[SerializeField] GameObject ShoppingPanel;
	[SerializeField] GameObject ShoppingLevel;

	[SerializeField] GameObject AdManager;

	GameObject[] Cash;

	[SerializeField] Text ScreenInst;
	[SerializeField] Text TextPIN;
	[SerializeField] Text TextBalance;

	/// <summary>
	/// Read by PINInputScript on Enter: false means check the PIN, true means save a new one.
	/// </summary>
	public bool IsPINChange;

	/// <summary>
	/// Set once cash has been paid out; it decides which panel opens when the card is taken.
	/// </summary>
	public bool IsWithdraw;

	/// <summary>
	/// Stays true until StartNewTransaction, so every later card tap counts as taking the card
	/// back.
	/// </summary>
	bool IsCardInserted;
	bool AllowKeypad;
	bool AllowTapOnDollar;

	/// <summary>
	/// Counts notes still waiting to be tapped. DespenceMoney raises it, and OnCashTap lowers it.
	/// </summary>
	int DollarsDespenced;
	int Amount;

	[SerializeField] AudioClip ButtonHit;
	[SerializeField] AudioClip CountCash;

	bool IsMusicOn;
	bool IsSoundOn;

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

	}

	public void StartNewTransaction ()
	{
		// The card goes back to its fixed start position and zero rotation, then its idle
		// animation plays.
		Card.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-100f, -277f);
		Card.GetComponent<RectTransform> ().eulerAngles = Vector3.zero;
		Card.SetActive (true);
		Card.GetComponent<Animator> ().Play ("CardIdle");
		Keypad.SetActive (false);
		ATMActions.SetActive (false);
		InstArrowKeypad.SetActive (false);
		AllowKeypad = false;
		IsCardInserted = false;
		IsWithdraw = false;
		InstArrowCard.SetActive (true);
		DummyKeypad.SetActive (true);
		Receipt.SetActive (false);
		BalanceInquiryPanel.SetActive (false);
		FastCashPanel.SetActive (false);
		MiniStatementPanel.SetActive (false);
		AnotherTransactionPanel.SetActive (false);
		ScreenInst.gameObject.SetActive (true);
		ScreenInst.text = "Welcome to XXXX Bank\nPlease insert your card";
		DestroyCash ();
	}

	void DestroyCash ()
	{
		Cash = GameObject.FindGameObjectsWithTag ("Cash");
		// Every "Cash"-tagged object must have a DollarScript, or this throws.
		foreach (GameObject DollarClone in Cash) 
		{
			DollarClone.GetComponent<DollarScript> ().SelfDestroy ();
		}
	}

	public void OnCardTap ()
	{
		if (!IsCardInserted) 
		{
			IsCardInserted = true;
			Card.GetComponent<Animator> ().Play ("CardInsert");
			InstArrowCard.SetActive (false);
			// The keypad stays locked until OnCardInsert runs two seconds later.
			Invoke ("OnCardInsert", 2f);
		} 
		else 
		{
			Card.SetActive (false);
			ScreenInst.gameObject.SetActive (false);

			BalanceInquiryPanel.SetActive (false);
			FastCashPanel.SetActive (false);
			MiniStatementPanel.SetActive (false);
			if (IsWithdraw) 
			{
				ShoppingDialog.SetActive (true);
			}
			else
			{
				AnotherTransactionPanel.SetActive (true);
			}
		}
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			Card.GetComponent<AudioSource> ().Play ();
		}


	}

	void OnCardInsert ()
	{
		ScreenInst.text = "Enter your PIN";
		// Resets any earlier PIN-change mode so the next Enter checks the PIN.
		IsPINChange = false;
		AllowKeypad = true;
		InstArrowKeypad.SetActive (true);
	}


	public void OnReceiptTap ()
	{
		Receipt.GetComponent<Animator> ().Play ("ReceiptOff");
		Invoke ("ReceiptOff", 0.5f);
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			Receipt.GetComponent<AudioSource> ().Play ();
		}
	}

	void ReceiptOff ()
	{
		ScreenInst.gameObject.SetActive (true);
		ScreenInst.text = "Please collect your Card";
		Card.SetActive (true);
		Card.GetComponent<Animator> ().Play ("CardOut");
		Receipt.SetActive (false);
		// The receipt is moved back to its start position so it appears in place the next time it
		// is shown.
		Receipt.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-109.9f, -94.7f);
	}

	public void OnCashTap ()
	{
		DollarsDespenced--;
		// The receipt appears only on the tap that brings the count to zero. With 500 dispensed,
		// five notes come out and the fifth tap shows it.
		if (DollarsDespenced == 0) 
		{
			ScreenInst.gameObject.SetActive (true);
			ScreenInst.text = "Please collect your Receipt";
			Receipt.SetActive (true);
		}
	}

	public void ShowKeypad ()
	{
		// Taps on the ATM keypad do nothing until a card has been inserted.
		if (AllowKeypad) 
		{
			InstArrowKeypad.SetActive (false);
			TextPIN.gameObject.SetActive (true);
			Keypad.SetActive (true);
			DummyKeypad.SetActive (false);
		}
	}

	public void ShowBalance ()
	{
		BalanceInquiryPanel.SetActive (true);
		TextBalance.text = "Your current balance is\n" + PlayerPrefs.GetInt ("Balance").ToString ();
		ATMActions.SetActive (false);
		TextBalance.gameObject.SetActive (true);
		Card.SetActive (true);
		Card.GetComponent<Animator> ().Play ("CardOut");
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource> ().clip = ButtonHit;
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	public void ShowFastCashOptions ()
	{
		ATMActions.SetActive (false);
		FastCashPanel.SetActive (true);
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource> ().clip = ButtonHit;
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	public void FastCash (int AmountToDespence)
	{
		// Only 100, 500, 1000 and 2000 set Amount; any other value leaves Amount as it is.
		if (AmountToDespence == 100) 
		{
			Amount = 100;
		}
		else if (AmountToDespence == 500) 
		{
			Amount = 500;
		}
		else if (AmountToDespence == 1000) 
		{
			Amount = 1000;
		}
		else if (AmountToDespence == 2000)
		{
			Amount = 2000;
		}

		FastCashPanel.SetActive (false);
		ScreenInst.gameObject.SetActive (true);
		ScreenInst.text = "Please wait for a while";
		// The count must start at zero so OnCashTap's countdown matches this payout alone.
		DollarsDespenced = 0;
		DespenceMoney ();
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource> ().clip = CountCash;
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}


	void DespenceMoney ()
	{
		// Calls itself every 0.3 seconds and takes 100 off each time. For 1000 that makes ten
		// notes over about 2.7 seconds, and then the else branch adds 10 × 100 to the saved
		// balance. If Amount is zero at the start, no note is spawned.
		if (Amount > 0) 
		{
			GameObject DollarClone = Instantiate (Dollar, Dollar.GetComponent<RectTransform> ().anchoredPosition, Quaternion.identity);
			DollarClone.transform.SetParent (gameObject.transform);
			// Each note is placed at a fixed slot position under this panel.
			DollarClone.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-110f, -195f);
			Amount -= 100;
			DollarsDespenced++;
			Invoke ("DespenceMoney", 0.3f);
		}
		else
		{
			int Balance = PlayerPrefs.GetInt ("Balance");
			Balance += DollarsDespenced * 100;
			PlayerPrefs.SetInt ("Balance", Balance);
			ScreenInst.text = "Please collect your Cash";
			AllowTapOnDollar = true;
			IsWithdraw = true;
		}
	}

	public void MiniStatement ()
	{
		ScreenInst.gameObject.SetActive (true);
		ScreenInst.text = "Please collect your Receipt";
		ATMActions.SetActive (false);
		Receipt.SetActive (true);
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource> ().clip = ButtonHit;
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	public void PINChange ()
	{
		// Setting this flag makes PINInputScript save the next four digits rather than check them.
		// The real keypad opens straight away, without the card step.
		IsPINChange = true;
		ScreenInst.gameObject.SetActive (true);
		ScreenInst.text = "Please enter your new PIN";
		ATMActions.SetActive (false);
		DummyKeypad.SetActive (false);
		Keypad.SetActive (true);
	}

	/// <summary>
	/// Called by PINInputScript two seconds after a new PIN is saved.
	/// </summary>
	public void OnPINChange ()
	{
		ScreenInst.gameObject.SetActive (true);
		ScreenInst.text = "Please collect your Card";
		Card.SetActive (true);
		Card.GetComponent<Animator> ().Play ("CardOut");
	}

	public void OpenLevelSelection ()
	{
		int levelsPlayed = PlayerPrefs.GetInt ("LevelsPlayed");
		levelsPlayed++;
		PlayerPrefs.SetInt ("LevelsPlayed", levelsPlayed);
		LevelSelectionPanel.SetActive (true);
		// Resets the ATM for the next visit before this panel is turned off.
		StartNewTransaction ();
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();
		gameObject.SetActive (false);
	}

	public void GoShopping ()
	{
		int levelsPlayed = PlayerPrefs.GetInt ("LevelsPlayed");
		levelsPlayed++;
		PlayerPrefs.SetInt ("LevelsPlayed", levelsPlayed);
		ShoppingDialog.SetActive (false);
		// The shopping level runs in landscape; ShoppingScript switches back to portrait when it
		// exits.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		ShoppingPanel.SetActive (true);
		ShoppingLevel.SetActive (true);
		StartNewTransaction ();
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();
		gameObject.SetActive (false);
	}

	public void NoShopping ()
	{
		// Declining shopping goes to the another-transaction panel, the same one shown when no
		// cash was withdrawn.
		AnotherTransactionPanel.SetActive (true);
		ShoppingDialog.SetActive (false);
	}

}
