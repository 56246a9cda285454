/*
 * Collects a customer's name, age and date of birth, saves them to PlayerPrefs and shows them as
 * text, then completes the level on a timer. Completion adds to LevelsPlayed, which feeds the
 * rating prompt, and spawns particles and two coins. After five seconds it shows an ad and returns
 * to level selection through GoBack, which also restores the empty form.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OpenAccountScript : MonoBehaviour
{
	[SerializeField]
	private InputField CustomerName, CustomerAge, CustomerDOB;
	[SerializeField]
	private Text TextCustomerName, TextCustomerAge, TextCustomerDOB;
	[SerializeField]
	private GameObject InputFields, TextData, LevelSelectionPanel, LevelEndParticles, RewardCoin, AdManager;
	[SerializeField]
	private Text CoinUI;
	private bool IsMusicOn, IsSoundOn;

	void Start ()
	{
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

	public void OnButtonYesHit ()
	{
		PlayerPrefs.SetString ("CustomerName", CustomerName.text);
		PlayerPrefs.SetString ("CustomerAge", CustomerAge.text);
		PlayerPrefs.SetString ("CustomerDOB", CustomerDOB.text);
		// Saving right away writes the details to disk rather than waiting for the next automatic
		// save.
		PlayerPrefs.Save ();
		TextCustomerName.text = CustomerName.text;
		TextCustomerAge.text = CustomerAge.text;
		TextCustomerDOB.text = CustomerDOB.text;
		TextData.SetActive (true);
		InputFields.SetActive (false);
		OnLevelCompleted ();

		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if (IsSoundOn) {
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	void OnLevelCompleted ()
	{
		// LevelsPlayed is the counter the level selection panel checks; for example, a third
		// completion raises it to 3, which shows the rating prompt on return unless a rating is
		// recorded.
		int LevelsPlayed = PlayerPrefs.GetInt ("LevelsPlayed");
		LevelsPlayed = LevelsPlayed + 1;
		PlayerPrefs.SetInt ("LevelsPlayed", LevelsPlayed);
		Instantiate (LevelEndParticles, new Vector2 (0, 4.5f), Quaternion.identity);
		Invoke ("SpawnRewardCoin", 0);
		Invoke ("SpawnRewardCoin", 0.5f);
		Invoke ("ShowAd", 5f);
		Invoke ("GoBack", 5f);
	}

	void SpawnRewardCoin ()
	{
		GameObject Coin = Instantiate (RewardCoin, Vector2.zero, Quaternion.identity);
		Coin.transform.SetParent (transform, false);
	}

	public void OnButtonNoHit ()
	{
		// Cancelling pending invokes stops the coins, ad and return from running; the saved
		// details and shown text stay as they are.
		CancelInvoke ();
		CustomerName.text = string.Empty;
		CustomerAge.text = string.Empty;
		CustomerDOB.text = string.Empty;

		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if (IsSoundOn) {
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	void ShowAd ()
	{
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();
	}

	public void GoBack ()
	{
		// Cancelling first means a manual call removes any pending ad and the timed GoBack.
		CancelInvoke ();
		CustomerName.text = string.Empty;
		CustomerAge.text = string.Empty;
		CustomerDOB.text = string.Empty;
		TextCustomerName.text = string.Empty;
		TextCustomerAge.text = string.Empty;
		TextCustomerDOB.text = string.Empty;
		TextData.SetActive (false);
		InputFields.SetActive (true);
		LevelSelectionPanel.SetActive (true);
		gameObject.SetActive (false);
	}
}
