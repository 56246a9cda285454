/*
 * Runs the debit-card level in the same way as the credit-card panel. Confirming saves the name
 * under its own "DebitCardCustomerName" key, shows the debit card, and schedules coins at 2 s and
 * 2.5 s and completion at 5 s. Completion counts the level, calls the ad component and returns to
 * level selection through GoBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class ApplyDebitScript : MonoBehaviour 
{
	[SerializeField]
	private GameObject LevelSelectionPanel;
	[SerializeField]
	private InputField CustomerName;
	[SerializeField]
	private Text TextCustomerName;
	[SerializeField]
	private InputField CustomerAge;
	[SerializeField]
	private InputField CustomerDOB;
	[SerializeField]
	private GameObject InputFields;
	[SerializeField]
	private GameObject DebitCard;
	[SerializeField]
	private GameObject LevelEndParticles;
	[SerializeField]
	private GameObject RewardCoin;
	[SerializeField]
	private GameObject AdManager;
	[SerializeField]
	private Text CoinUI;
	private bool IsMusicOn;
	private bool IsSoundOn;

	void Start () 
	{
		
	}
	/// <summary>
	/// Music starts only when "Music" is exactly 1, and the coin text is reread from "Balance" on
	/// every activation.
	/// </summary>
	void OnEnable ()
	{
		IsMusicOn = PlayerPrefs.GetInt ("Music") == 1 ? true : false;
		if(IsMusicOn)
		{
			// An active object tagged "ADM" with AudioManagerScript must exist, or this lookup
			// returns null.
			GameObject.FindGameObjectWithTag ("ADM").GetComponent<AudioManagerScript> ().GamePlayMusic ();
		}
		CoinUI.text = PlayerPrefs.GetInt ("Balance").ToString ();
	}
	public void OnButtonYesHit ()
	{
		PlayerPrefs.SetString ("DebitCardCustomerName", CustomerName.text);		//	saving customer name
		PlayerPrefs.Save ();
		TextCustomerName.text = CustomerName.text;
		InputFields.SetActive (false);
		DebitCard.SetActive (true);
		// The particles are placed in world space at (0, 4.5) and are not parented to this panel.
		Instantiate (LevelEndParticles, new Vector2 (0f, 4.5f), Quaternion.identity);
		Invoke ("SpawnRewardCoin", 2f);
		Invoke ("SpawnRewardCoin", 2.5f);
		Invoke ("OnLevelCompleted", 5f);
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)	
		{
			gameObject.GetComponent<AudioSource>().Play ();
		}
	}
	private void SpawnRewardCoin()
	{
		GameObject ins = Instantiate (RewardCoin, Vector2.zero, Quaternion.identity);
		// With false, the zero position becomes a local offset, so coins appear at the panel's
		// origin.
		ins.transform.SetParent (transform, false);
	}
	private void OnLevelCompleted()
	{
		// A missing key reads as 0, so the count starts at 1.
		int GamesPlayed = PlayerPrefs.GetInt ("LevelsPlayed");
		GamesPlayed++;
		PlayerPrefs.SetInt ("LevelsPlayed", GamesPlayed);
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();
		GoBack ();
	}
	public void OnButtonNoHit ()
	{
		// Drops any scheduled coins or completion before the fields are cleared.
		CancelInvoke ();
		CustomerName.text = string.Empty;
		CustomerAge.text = string.Empty;
		CustomerDOB.text = string.Empty;
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)	
		{
			gameObject.GetComponent<AudioSource>().Play ();
		}
	}
	public void GoBack ()
	{
		// Cancelling first stops a pending completion from remaining queued after the panel is
		// disabled.
		CancelInvoke ();
		CustomerName.text = string.Empty;
		TextCustomerName.text = string.Empty;
		CustomerName.text = string.Empty;
		CustomerAge.text = string.Empty;
		CustomerDOB.text = string.Empty;
		DebitCard.SetActive (false);
		InputFields.SetActive (true);
		LevelSelectionPanel.SetActive (true);
		gameObject.SetActive (false);
	}
}
