/*
 * Shows the main menu and keeps the sound and music buttons and the background music in step with
 * the stored Sound and Music flags. It also opens the rating and store pages. While enabled, it
 * stores MainMenuState as 1, which the level selection panel reads to decide on menu music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
	[SerializeField]
	private GameObject LevelSelectionPanel, RateusPanel;
	[SerializeField]
	private Button ButtonSound, ButtonMusic;
	[SerializeField]
	private Sprite MusicOn, MusicOff;
	[SerializeField]
	private Sprite SoundOn, SoundOff;
	private bool IsMusicOn, IsSoundOn;
	private GameObject AudioManager;

	void Awake ()
	{
		AudioManager = GameObject.FindGameObjectWithTag ("ADM");
	}

	void OnEnable ()
	{
		PlayerPrefs.SetInt ("MainMenuState", 1);
	}

	void OnDisable ()
	{
		PlayerPrefs.SetInt ("MainMenuState", 0);
	}

	void Start ()
	{
		// A missing Sound or Music key reads as 0, so both start off until toggled.
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if (IsSoundOn) {
			ButtonSound.GetComponent<Image> ().overrideSprite = SoundOn;
		} else {
			ButtonSound.GetComponent<Image> ().overrideSprite = SoundOff;
		}

		IsMusicOn = PlayerPrefs.GetInt ("Music") == 1 ? true : false;
		if (IsMusicOn) {
			ButtonMusic.GetComponent<Image> ().overrideSprite = MusicOn;
			AudioManager.GetComponent<AudioSource> ().Play ();
		} else {
			ButtonMusic.GetComponent<Image> ().overrideSprite = MusicOff;
			AudioManager.GetComponent<AudioSource> ().Pause ();
		}
	}

	public void Play ()
	{
		LevelSelectionPanel.SetActive (true);
		gameObject.SetActive (false);
	}

	public void ToggleSound ()
	{
		// Each toggle reads the stored flag, shows the sprite for the opposite state and stores
		// the inverse; with Sound at 1, the button shows SoundOff and 0 is saved.
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if (IsSoundOn) {
			ButtonSound.GetComponent<Image> ().overrideSprite = SoundOff;
		} else {
			ButtonSound.GetComponent<Image> ().overrideSprite = SoundOn;
		}
		IsSoundOn = !IsSoundOn;
		PlayerPrefs.SetInt ("Sound", IsSoundOn ? 1 : 0);
	}

	public void ToggleMusic ()
	{
		IsMusicOn = PlayerPrefs.GetInt ("Music") == 1 ? true : false;
		if (IsMusicOn) {
			ButtonMusic.GetComponent<Image> ().overrideSprite = MusicOff;
			AudioManager.GetComponent<AudioSource> ().Pause ();
		} else {
			ButtonMusic.GetComponent<Image> ().overrideSprite = MusicOn;
			AudioManager.GetComponent<AudioSource> ().Play ();
		}
		IsMusicOn = !IsMusicOn;
		PlayerPrefs.SetInt ("Music", IsMusicOn ? 1 : 0);
	}

	public void ShowRateus ()
	{
		RateusPanel.SetActive (true);
	}

	public void HideRateus ()
	{
		RateusPanel.SetActive (false);
	}

	public void Rateus ()
	{
		// Marking the game as rated stops the level selection panel from raising the rating prompt
		// again.
		PlayerPrefs.SetInt ("HasRated", 1);
		Application.OpenURL ("market://details?id=com.example.bank.simulator&hl=en");
	}

	public void MoreGames ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
	}
}
