/*
 * Drives the shopping level. It shows the saved coin and gold totals. In Update it pans the main
 * camera between x = 0 and x = 26 while the matching flag is set, and holds the camera still while
 * IsItemMoving is true. Both exits count a played level, switch back to portrait, destroy the
 * spawned items and show an ad before handing over to another panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShoppingScript : MonoBehaviour {

	[SerializeField] Text CoinsUI;
	[SerializeField] Text GoldUI;

	[SerializeField] GameObject NoCash;
	[SerializeField] GameObject ShoppingLevel;
	[SerializeField] GameObject WithdrawPanel;
	[SerializeField] GameObject LevelSelectionPanel;

	[SerializeField] GameObject AdManager;

	GameObject[] Items;

	Vector3 Velocity = Vector3.zero;
	bool AllowMoveCamera;
	bool AllowMoveCameraBack;

	bool IsMusicOn;

	public bool IsItemMoving;

	// Use this for initialization
	void Start () 
	{
		ShowUI ();
	}

	void OnEnable ()
	{
		IsMusicOn = PlayerPrefs.GetInt ("Music") == 1 ? true : false;
		if(IsMusicOn)
		{
			GameObject.FindGameObjectWithTag ("ADM").GetComponent<AudioManagerScript> ().GamePlayMusic ();
		}
	}

	public void ShowUI ()
	{
		CoinsUI.text = PlayerPrefs.GetInt ("Balance").ToString ();
		GoldUI.text = PlayerPrefs.GetInt ("Gold").ToString ();
	}

	void Update ()
	{
		if (AllowMoveCamera && !IsItemMoving) 
		{
			// Distance is measured in x and y only, so the camera's z of -10 is ignored. The
			// camera stops within 0.1 units of the target.
			if (Vector2.Distance (Camera.main.transform.position, new Vector2 (26f, 0f)) > 0.1f) 
			{
				// The camera moves at 5 units per second, so the full 26-unit pan takes about 5.2
				// seconds.
				Camera.main.transform.position = Vector3.MoveTowards (Camera.main.transform.position, new Vector3 (26f, 0f, -10f), 5f * Time.deltaTime);
			}
			else
			{
				// Clearing the flag ends the move, so a new move needs another MoveForward(true).
				AllowMoveCamera = false;
			}
		}

		if (AllowMoveCameraBack && !IsItemMoving) 
		{
			if (Vector2.Distance (Camera.main.transform.position, Vector2.zero) > 0.1f) 
			{
				Camera.main.transform.position = Vector3.MoveTowards (Camera.main.transform.position, new Vector3 (0f, 0f, -10f), 5f * Time.deltaTime);
			}
			else
			{
				AllowMoveCameraBack = false;
			}
		}
	
	}

	public void MoveForward (bool State)
	{
		AllowMoveCamera = State;
	}

	public void MoveBack (bool State)
	{
		AllowMoveCameraBack = State;
	}

	public void OnBalanceNil ()
	{
		NoCash.SetActive (true);
		// Shows the NoCash panel in place of the level.
		ShoppingLevel.SetActive (false);
	}

	public void GoToATM ()
	{
		int levelsPlayed = PlayerPrefs.GetInt ("LevelsPlayed");
		levelsPlayed++;
		PlayerPrefs.SetInt ("LevelsPlayed", levelsPlayed);
		Screen.orientation = ScreenOrientation.Portrait;
		DestroyItems ();
		NoCash.SetActive (false);
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();
		WithdrawPanel.SetActive (true);
		ShoppingLevel.SetActive (false);
		gameObject.SetActive (false);
	}

	public void GoToLevelSelection ()
	{
		int levelsPlayed = PlayerPrefs.GetInt ("LevelsPlayed");
		levelsPlayed++;
		PlayerPrefs.SetInt ("LevelsPlayed", levelsPlayed);
		Screen.orientation = ScreenOrientation.Portrait;
		DestroyItems ();
		NoCash.SetActive (false);
		AdManager.GetComponent<HeyZapScript> ().ShowInterstitial ();
		LevelSelectionPanel.SetActive (true);
		ShoppingLevel.SetActive (false);
		gameObject.SetActive (false);

	}

	/// <summary>
	/// Every object tagged "SpawnedItems" must carry an ItemScript, or the loop throws on it.
	/// </summary>
	void DestroyItems ()
	{
		Items = GameObject.FindGameObjectsWithTag ("SpawnedItems");
		foreach (GameObject Item in Items) 
		{
			Item.GetComponent<ItemScript> ().SelfDestroy ();
		}
	}
}
