using UnityEngine;

public class DollarScript : MonoBehaviour 
{
	private GameObject WithdrawPanel;
	private bool IsSoundOn;
	private bool IsTapped;
	private void Start () 
	{
		WithdrawPanel = GameObject.FindGameObjectWithTag ("WithdrawPanel");
	}

	/// <summary>
	/// Destruction is delayed one second so the DollarOff animation and sound can finish.
	/// </summary>
	public void OnMouseDown ()
	{
		gameObject.GetComponent<Animator>().Play("DollarOff");
		IsSoundOn = PlayerPrefs.GetInt ("Sound") == 1 ? true : false;
		if (IsSoundOn)
		{
			gameObject.GetComponent<AudioSource> ().Play();
		}
		// Requires an active object tagged WithdrawPanel at Start, otherwise this call fails. A note
		// is counted once, however often it is tapped before it goes.
		if (!IsTapped)
		{
			WithdrawPanel.GetComponent<WithdrawScript> ().OnCashTap ();
		}
		IsTapped = true;
		Destroy (gameObject, 1f);
	}
	public void SelfDestroy ()
	{
		Destroy (gameObject);	
	}
}
