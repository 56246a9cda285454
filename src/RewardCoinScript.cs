/*
 * Makes a spawned coin play a sound. One second later the coin adds 50 to the saved "Balance" and
 * writes the new total into the Text on the object tagged "CoinUI". It then shows its particles,
 * hides its image and destroys itself two seconds after that.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardCoinScript : MonoBehaviour {

	GameObject CoinUI;
	int Balance;
	[SerializeField] GameObject Particles;

	bool IsSoundOn;

	void Start ()
	{
		// An object tagged "CoinUI" with a Text component must exist when the coin starts, or
		// RewardCoins throws.
		CoinUI = GameObject.FindGameObjectWithTag ("CoinUI");
		Invoke ("RewardCoins", 1f);

		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if(IsSoundOn)
		{
			gameObject.GetComponent<AudioSource> ().Play ();
		}
	}

	void RewardCoins ()
	{
		// The balance is re-read at award time, so two coins awarded close together both count: 0
		// becomes 50, then 100.
		Balance = PlayerPrefs.GetInt ("Balance");
		Balance += 50;
		PlayerPrefs.SetInt ("Balance", Balance);
		CoinUI.GetComponent<Text> ().text = Balance.ToString ();
		Particles.SetActive (true);
		GetComponent<Image> ().enabled = false;
		Destroy (gameObject, 2f);
	}
}
