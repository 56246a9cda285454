/*
 * Switches the clip on this object's AudioSource and restarts playback, with one method for menu
 * music and one for gameplay music.
 */
using UnityEngine;

public class AudioManagerScript : MonoBehaviour 
{
	[SerializeField]
	private AudioClip MainMenuClip;
	[SerializeField]
	private AudioClip GamePlayClip;

	void Start () 
	{
		
	}
	public void MainMenuMusic ()
	{
		gameObject.GetComponent<AudioSource> ().clip = MainMenuClip;
		// Play restarts from the beginning, so a repeat call replays the clip from its start.
		gameObject.GetComponent<AudioSource> ().Play ();
	}
	public void GamePlayMusic ()
	{
		gameObject.GetComponent<AudioSource> ().clip = GamePlayClip;
		gameObject.GetComponent<AudioSource> ().Play ();
	}
}
