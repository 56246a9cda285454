/*
 * Serves as the hub between the main menu and each level panel: every navigation method activates
 * its target panel and deactivates this one. Each time it is shown, it refreshes the stored PIN
 * and coin balance. It restarts menu music unless the main menu is the active panel, and it may
 * raise the rating prompt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{
	[SerializeField]
	private GameObject MainMenuPanel, OpenAccountPanel, ApplyDebitPanel, ApplyCreditPanel, WithdrawPanel, ShoppingPanel, ShoppingLevel, HowToCreditPanel, HowToCheckPanel,
		ApplyLockerPanel, GetMoneyLockerPanel, PutMoneyLockerPanel, RateusPanel, ButtonOpenAccount, ButtonApplyLocker, ButtonGetMoneyLocker, ButtonPlaceMoneyLocker, ButtonApplyDebit, ButtonApplyCredit, Buttons, AdManager;
	[SerializeField]
	private Text CoinsUI, GoldUI, ATMPIN;
	private int CurrentScreen;
	private bool IsMusicOn;

	void Start ()
	{
		// Without a stored ATMPIN, the label shows the default 1111.
		ATMPIN.text = "PIN: " + PlayerPrefs.GetString ("ATMPIN", "1111");
		CoinsUI.text = PlayerPrefs.GetInt ("Balance").ToString ();
	}

	void OnEnable ()
	{
		ATMPIN.text = "PIN: " + PlayerPrefs.GetString ("ATMPIN", "1111");
		CoinsUI.text = PlayerPrefs.GetInt ("Balance").ToString ();
		// The button group is put back at its starting layout position on every return.
		Buttons.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0, -1275);
		// The main menu's Play enables this panel before disabling itself, so MainMenuState is
		// still 1 then and the music is left as it is; returning from a level restarts menu music.
		if (PlayerPrefs.GetInt ("MainMenuState") != 1) {
			IsMusicOn = PlayerPrefs.GetInt ("Music") == 1 ? true : false;
			if (IsMusicOn) {
				GameObject.FindGameObjectWithTag ("ADM").GetComponent<AudioManagerScript> ().MainMenuMusic ();
			}
		}

		// The prompt appears once three levels have been completed and no rating is recorded; the
		// counter resets to 0 so the prompt returns only after three more.
		if (PlayerPrefs.GetInt ("HasRated") != 1 && PlayerPrefs.GetInt ("LevelsPlayed") >= 3) {
			ShowRateus ();
			PlayerPrefs.SetInt ("LevelsPlayed", 0);
		}
	}

	public void ShowRateus ()
	{
		RateusPanel.SetActive (true);
	}

	public void MainMenu ()
	{
		MainMenuPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void OpenAccount ()
	{
		OpenAccountPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void ApplyDebit ()
	{
		ApplyDebitPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void ApplyCredit ()
	{
		ApplyCreditPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void Withdraw ()
	{
		WithdrawPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void Shopping ()
	{
		// Shopping alone switches the screen to landscape before showing both the panel and the
		// shopping level.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		ShoppingPanel.SetActive (true);
		ShoppingLevel.SetActive (true);
		gameObject.SetActive (false);
	}


	public void HowToCredit ()
	{
		HowToCreditPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void HowToCheck ()
	{
		HowToCheckPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void ApplyLocker ()
	{
		ApplyLockerPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void GetMoneyLocker ()
	{
		GetMoneyLockerPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void PutMoneyLocker ()
	{
		PutMoneyLockerPanel.SetActive (true);
		gameObject.SetActive (false);
	}
}
