/*
 * Runs a repeating cheque-cashing level. A random index from 0 to 2 picks the customer sprite,
 * size, cheque image and amount from parallel arrays, and 3 s later the cheque and stamp appear.
 * Stamping shows approval at 1.1 s and allows payment at 3 s. Each banknote tap spawns a note and
 * subtracts its value until Total reaches zero. Then the notes are cleared, the customer walks
 * away, coins spawn, and StartNew brings a fresh customer. LevelSelection resets everything,
 * counts a level and returns to the selection panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowToCheckScript : MonoBehaviour 
{
	[SerializeField]
	private GameObject LevelSelectionPanel;
	[SerializeField]
	private GameObject Customer;
	/// <summary>
	/// CharSprites, CharWidth, CharHeight, cheques and Amounts are all indexed by RandomChoice, so
	/// each needs at least three entries.
	/// </summary>
	[SerializeField]
	private Sprite[] CharSprites;
	[SerializeField]
	private int[] CharWidth;
	[SerializeField]
	private int[] CharHeight;
	[SerializeField]
	private GameObject Check;
	[SerializeField]
	private GameObject Stamp;
	[SerializeField]
	private GameObject Approved;
	[SerializeField]
	private GameObject TextTotal;
	[SerializeField]
	private GameObject TextGiven;
	/// <summary>
	/// Holds six note prefabs in the order 1, 5, 10, 20, 50 and 100, which matches the switch in
	/// OnTapCash.
	/// </summary>
	[SerializeField]
	private GameObject[] Dollars;
	[SerializeField]
	private GameObject DollorParent;
	[SerializeField]
	private GameObject AdManager;
	private GameObject[] Cash;
	[SerializeField]
	private Text TextInst;
	[SerializeField]
	private int[] Amounts;
	private int RandomChoice;
	private int Total;
	private int AmountGiven;
	private	bool AllowTapStamp;
	private bool AllowTapCash;
	private bool IsMusicOn;
	private bool IsSoundOn;
	[SerializeField]
	private GameObject RewardCoin;
	[SerializeField]
	private Text CoinUI;
	[SerializeField]
	private Sprite[] cheques;

	void Start () 
	{
		// The integer overload of Random.Range excludes its upper bound, so this gives 0, 1 or 2.
		RandomChoice = Random.Range(0, 3);
		Customer.GetComponent<Image> ().overrideSprite = CharSprites [RandomChoice];
		Customer.GetComponent<RectTransform>().sizeDelta = new Vector2(CharWidth[RandomChoice], CharHeight[RandomChoice]);
		Invoke ("EnableCheck", 3f);
	}
	/// <summary>
	/// Repeats the customer pick and the delayed check every time the panel is shown, then
	/// refreshes music and the balance.
	/// </summary>
	void OnEnable ()
	{
		RandomChoice = Random.Range(0, 3);
		Customer.GetComponent<Image> ().overrideSprite = CharSprites [RandomChoice];
		Customer.GetComponent<RectTransform>().sizeDelta = new Vector2(CharWidth[RandomChoice], CharHeight[RandomChoice]);
		Invoke ("EnableCheck", 3f);
		IsMusicOn = PlayerPrefs.GetInt ("Music") == 1 ? true : false;
		if(IsMusicOn)
		{
			GameObject.FindGameObjectWithTag ("ADM").GetComponent<AudioManagerScript> ().GamePlayMusic ();
		}
		CoinUI.text = PlayerPrefs.GetInt ("Balance").ToString ();
	}
	private void EnableCheck ()
	{
		Check.SetActive (true);
		Check.GetComponent<Image> ().overrideSprite = cheques [RandomChoice];
		Stamp.SetActive (true);
		AllowTapStamp = true;
		TextInst.gameObject.SetActive (true);
		// Total is taken from Amounts here, when the cheque appears, so it always matches the
		// cheque image chosen by the same index.
		Total = Amounts [RandomChoice];
	}
	public void StampOnCheck ()
	{
		// AllowTapStamp is set only by EnableCheck and is cleared at once, so the stamp works once
		// per customer.
		if(AllowTapStamp)
		{
			AllowTapStamp = false;
			Stamp.GetComponent<Animator> ().Play ("StampOnCheck");
			Invoke ("EnableApproved", 1.1f);
			Invoke ("SetCashDespence", 3f);
		}
	}
	private void EnableApproved ()
	{
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			Stamp.GetComponent<AudioSource>().Play ();
		}
		Approved.SetActive (true);
	}
	private void SetCashDespence ()
	{
		Stamp.SetActive (false);
		Check.GetComponent<Animator> ().Play ("CheckMoveUp");
		// The "\n" splits the instruction over two lines.
		TextInst.text =  "Give money\nTo Customer";
		AllowTapCash = true;
		TextTotal.SetActive (true);
		TextGiven.SetActive (true);
		TextTotal.GetComponent<Text> ().text = "Total: " + Total.ToString();
	}
	public void OnTapCash (int Amount)
	{
		// Notes larger than what remains are rejected, so payment never overshoots. For example,
		// with Total 35, a 20 is accepted (15 left), a second 20 is refused, then 10 and 5 bring
		// it to 0. An Amount other than the six cases spawns nothing but is still subtracted.
		if(AllowTapCash && Total >= Amount)
		{
			switch (Amount)
			{
			case 1:
				// Each denomination has its own prefab and a fixed x slot under DollorParent,
				// stepping by 100 from -250 to 250 at y -370.
				GameObject ins = Instantiate (Dollars [0], transform.position, Quaternion.identity);
				ins.transform.SetParent(DollorParent.transform, false);
				ins.GetComponent<RectTransform>().anchoredPosition = new Vector2 (-250f, -370f);
				break;
			case 5:
				ins = Instantiate (Dollars [1], transform.position, Quaternion.identity);
				ins.transform.SetParent(DollorParent.transform, false);
				ins.GetComponent<RectTransform>().anchoredPosition = new Vector2 (-150f, -370f);
				break;
			case 10:
				ins = Instantiate (Dollars [2], transform.position, Quaternion.identity);
				ins.transform.SetParent(DollorParent.transform, false);
				ins.GetComponent<RectTransform>().anchoredPosition = new Vector2 (-50f, -370f);
				break;
			case 20:
				ins = Instantiate (Dollars [3], transform.position, Quaternion.identity);
				ins.transform.SetParent(DollorParent.transform, false);
				ins.GetComponent<RectTransform>().anchoredPosition = new Vector2 (50f, -370f);
				break;
			case 50:
				ins = Instantiate (Dollars [4], transform.position, Quaternion.identity);
				ins.transform.SetParent(DollorParent.transform, false);
				ins.GetComponent<RectTransform>().anchoredPosition = new Vector2 (150f, -370f);
				break;
			case 100:
				ins = Instantiate (Dollars [5], transform.position, Quaternion.identity);
				ins.transform.SetParent(DollorParent.transform, false);
				ins.GetComponent<RectTransform>().anchoredPosition = new Vector2 (250f, -370f);
				break;
			}
			IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
			if(IsSoundOn)	
			{
				gameObject.GetComponent<AudioSource>().Play ();
			}
			Total -= Amount;
			AmountGiven += Amount;
			TextTotal.GetComponent<Text> ().text = "Total: " + Total.ToString();
			TextGiven.GetComponent<Text> ().text = "Given: " + AmountGiven.ToString();
			// Once Total is 0, no positive Amount passes the guard, so the clean-up is scheduled
			// only once per customer.
			if(Total == 0)
			{
				Invoke ("DestroyCash", 2f);
				Invoke ("EndCustomer", 3f);
			}
		}
	}
	private void EndCustomer ()
	{
		Check.SetActive (false);
		TextInst.gameObject.SetActive (false);
		TextTotal.SetActive (false);
		TextGiven.SetActive (false);
		Customer.GetComponent<Animator> ().Play ("CustomerWalkAway");
		// Coins are due at once and at 0.5 s, and the next customer comes at 4 s, leaving time for
		// the walk-away animation.
		Invoke ("SpawnRewardCoin", 0f);
		Invoke ("SpawnRewardCoin", 0.5f);
		Invoke ("StartNew", 4f);
	}
	private void SpawnRewardCoin()
	{
		GameObject ins = Instantiate (RewardCoin, Vector2.zero, Quaternion.identity);
		ins.transform.SetParent (transform, false);
	}
	private void DestroyCash ()
	{
		// Collects every object currently tagged "CashierMoney"; each one must carry
		// CashierMoneyScript.
		Cash = GameObject.FindGameObjectsWithTag ("CashierMoney");
		foreach(GameObject g in Cash)
		{
			g.GetComponent<CashierMoneyScript>().SelfDestroy();
		}
	}
	private void StartNew ()
	{
		Customer.SetActive (false);
		TextInst.text = "Tap on the Stamp";
		Approved.SetActive (false);
		Stamp.SetActive (false);
		AmountGiven = 0;
		TextGiven.GetComponent<Text> ().text = "Given: " + AmountGiven.ToString();
		// Moves the cheque back to its starting spot, undoing the position change from
		// CheckMoveUp.
		Check.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, -80f);
		Check.SetActive (false);
		TextInst.gameObject.SetActive (false);
		TextTotal.SetActive (false);
		TextGiven.SetActive (false);
		// Both tap gates are closed until EnableCheck opens the stamp again for the new customer.
		AllowTapCash = false;
		AllowTapStamp = false;
		Customer.SetActive (true);
		RandomChoice = Random.Range(0, 3);
		Customer.GetComponent<Image> ().overrideSprite = CharSprites [RandomChoice];
		Customer.GetComponent<RectTransform>().sizeDelta = new Vector2(CharWidth[RandomChoice], CharHeight[RandomChoice]);
		Invoke ("EnableCheck", 3f);
	}
	public void LevelSelection ()
	{
		DestroyCash ();
		StartNew ();
		// Runs after StartNew, so it also drops the EnableCheck that StartNew just queued. The
		// next OnEnable then schedules its own.
		CancelInvoke ();
		int GamesPlayed = PlayerPrefs.GetInt ("LevelsPlayed");
		GamesPlayed++;
		// A missing key reads as 0, so the first exit stores 1.
		PlayerPrefs.SetInt ("LevelsPlayed", GamesPlayed);
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();
		LevelSelectionPanel.SetActive (true);
		gameObject.SetActive (false);
	}
}
