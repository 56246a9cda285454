/*
 * On the first run, which is detected by an empty saved PIN, this sets music and sound on and
 * stores a default PIN. It resets LevelsPlayed to zero on every launch and loads scene index 1 one
 * second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreenScript : MonoBehaviour {

	void Start () 
	{
		if (PlayerPrefs.GetString ("ATMPIN") == string.Empty) 
		{
			PlayerPrefs.SetInt ("Music", 1);
			PlayerPrefs.SetInt ("Sound", 1);
			PlayerPrefs.SetString ("ATMPIN", "1111"); //default PIN
		}
		PlayerPrefs.SetInt ("LevelsPlayed", 0);
		Invoke ("LoadGame", 1f);
	}

	void LoadGame ()
	{
		SceneManager.LoadScene (1);
	}

}
